/*
 * Shows a long vertical list with a small pool of item objects that are rebound as the content
 * scrolls. Changing ItemCount marks the layout dirty, and the next Update sizes the content and
 * resizes the pool to the rows that fit plus one. Each Update then frees items outside the visible
 * range and hands them to the uncovered rows through OnRefreshListItem.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// a list that generate items dynamically
public class ScrollList : MonoBehaviour {
    public delegate void CreateListItemFunc(GameObject rootGameObject, out object userData);
    /// <summary>
    /// Called when an item gets a new row, or for every shown item after forceRefreshAll;
    /// listItem.Index names the data row to show.
    /// </summary>
    public delegate void RefreshListItemFunc(ListItem listItem);

    // the wrapped list item
    public class ListItem {
        public GameObject RootGameObject;
        public object UserData; // user's data container, UI items usually

        /// <summary>
        /// -1 marks a free item, and the setter hides its object; any other value is the row it
        /// shows.
        /// </summary>
        protected int _Index = -1;
        public int Index
        {
            get { return _Index; }
            set {
                _Index = value;
                RootGameObject.SetActive(_Index != -1);
            }
        }

        public void destory() {
            if (RootGameObject) {
                GameObject.Destroy(RootGameObject);
                RootGameObject = null;
            }
        }
    }

    // necessary, callback to create a list item
    public GameObject ListItemTemplate; // item's root node, there should be only one root node in list item
    public ScrollRect ScrollRect; // scrollrect use to roll list
    public RectTransform ScrollContent; // will set size delta, so the scroll will behave as a infinite list
    public CreateListItemFunc OnCreateListItem;


    // necessary, callback to refresh list item for now
    protected bool m_dirty = false;
    protected int _ItemCount = 0;
    /// <summary>
    /// Only a changed value marks the layout dirty, and the work waits for the next Update; setting
    /// the same count redraws nothing.
    /// </summary>
    public int ItemCount {
        get { return _ItemCount; }
        set {
            if (value != _ItemCount) {
                _ItemCount = value;
                m_dirty = true;
            }
        }
    }


    public RefreshListItemFunc OnRefreshListItem;

    /// <summary>
    /// Takes effect on the next Update, which refreshes every item already showing a visible row
    /// and then clears the flag.
    /// </summary>
    public void forceRefreshAll() {
        m_forceRefreshAll = true;
    }

    // necesssary, item can find by it's opsition
    public float ListItemHeight = 100; // item height
    protected float m_scroolRectHeight;
    protected List<ListItem> m_allListItems = new List<ListItem>();
    protected int m_maxItemCount;
    protected float m_itemWidth;
    protected float m_itemHeight;

    protected bool m_forceRefreshAll = false;
    /// <summary>
    /// Returns null when no pooled item currently shows that row.
    /// </summary>
    public ListItem getListItemByIndex(int index) {
        ListItem retItem = m_allListItems.Find(p=>p.Index == index);
        return retItem;
    }


    void Start ()
    {
        var scrollRectTrans = this.GetComponent<RectTransform>();
        m_scroolRectHeight = scrollRectTrans.rect.height;


        // Without a LayoutElement on the template both sizes stay 0, so items sit at the left edge
        // and the top of their row.
        var layoutEle = ListItemTemplate.GetComponent<LayoutElement>();
        if (layoutEle) {
            m_itemWidth = layoutEle.preferredWidth;
            m_itemHeight = layoutEle.preferredHeight;
        }

    }

    public float getScrollContentPosition() {
        return ScrollRect.content.transform.localPosition.y;
    }

    bool m_hasSetScrollContentPosition = false;
    float m_wantedPos = 0;
    /// <summary>
    /// Turns inertia off so leftover scroll velocity cannot carry the content away; the next Update
    /// schedules resumeInertia, which restores it and reapplies pos.
    /// </summary>
    public void setScrollContentPosition(float pos) {
        var newLocalPos = new Vector3(ScrollRect.content.transform.localPosition.x, pos, ScrollRect.content.transform.localPosition.z);
        ScrollRect.content.transform.localPosition = newLocalPos;

        //disable inertia of scroll
        ScrollRect.inertia = false;
        m_hasSetScrollContentPosition = true;
        m_wantedPos = pos;

        forceRefreshAll();

    }
	
    void Update () {
	    // Layout must run before the visible range is computed, because it sets m_maxItemCount and
	    // frees every pooled item.
	    if (m_dirty) {
            recalcScrollContentLayout();
            m_dirty = false;
        }

        var scrollRectTrans = ScrollRect.GetComponent<RectTransform>();
        var topOfContentTransLocalY = ScrollContent.transform.localPosition.y - scrollRectTrans.rect.height * (1 - scrollRectTrans.pivot.y);
        // An offset of 250 with 100-high rows gives index 2.
        int firstVisibleItemIndex = ((int)(topOfContentTransLocalY/ ListItemHeight));
        int lastVisibleItemIndex = firstVisibleItemIndex + m_maxItemCount - 1;

        // Clamping keeps overscroll at the top from giving negative rows; with ItemCount 0 the
        // last index is -1 and the fill loop runs zero times.
        firstVisibleItemIndex = Mathf.Max(firstVisibleItemIndex, 0);
        lastVisibleItemIndex = Mathf.Min(lastVisibleItemIndex, ItemCount - 1);

        var cachedItemIndexes = new List<int>();
        var cachedItems = new Stack<ListItem>();

        foreach (var item in m_allListItems) {
            // Items already in range keep their row, so scrolling by one row rebinds only the row
            // that came into view.
            if (item.Index >= firstVisibleItemIndex && item.Index <= lastVisibleItemIndex) {
                if (m_forceRefreshAll) {
                    OnRefreshListItem(item);
                }

                cachedItemIndexes.Add(item.Index);

            } else {
                item.Index = -1;
                cachedItems.Push(item);
            
            }
        }

        m_forceRefreshAll = false;

        // For each visible row no kept item shows, a freed item takes the index, moves to its slot
        // and is refreshed.
        for (int itemIndex = firstVisibleItemIndex; itemIndex <= lastVisibleItemIndex; ++itemIndex) {
            if (!cachedItemIndexes.Contains(itemIndex)) {
                ListItem item = cachedItems.Pop();
                if (item != null) {
                    item.Index = itemIndex;
                    item.RootGameObject.transform.localPosition = getListItemPositionByIndex(itemIndex);

                    OnRefreshListItem(item);
                } else {
                    throw new Exception("item pool have not enough items, caused by bug");
                }
            }
        }

        if (m_hasSetScrollContentPosition) {
            StartCoroutine("resumeInertia");
            m_hasSetScrollContentPosition = false;
        }
    }

    /// <summary>
    /// Waits one frame, then turns inertia back on and writes m_wantedPos again; does nothing if
    /// inertia is already on.
    /// </summary>
    IEnumerator resumeInertia() {
        //resume inertia of scroll rect
        yield return null;
        {
            if (!ScrollRect.inertia) {
                ScrollRect.inertia = true;
                var vPos = new Vector3(ScrollRect.content.transform.localPosition.x, m_wantedPos,
                    ScrollRect.content.transform.localPosition.z);
                ScrollRect.content.transform.localPosition = vPos;
            }
        }
    }

    /// <summary>
    /// Places item centres from the content's local origin: with ListItemHeight 100 and an item 80
    /// high, index 3 lands at y = -300 - 40 = -340.
    /// </summary>
    Vector3 getListItemPositionByIndex(int itemIndex) {
        float fIndex = itemIndex;
        float y = fIndex * ListItemHeight;

        return new Vector3(0 + m_itemWidth/2, -y - m_itemHeight/2, 0);
    }

    void recalcScrollContentLayout() {
        float height = ListItemHeight * ItemCount;

        ScrollContent.anchorMin = new Vector2(0, 1);
        ScrollContent.anchorMax = new Vector2(0, 1);

        //important, make sure scrollrect has the same left side as parent
        var scrollViewRectTrans = ScrollContent.transform.parent.transform as RectTransform;
        // x is the parent's left edge in its local space, e.g. -200 for width 400 and pivot 0.5; y
        // is kept so the scroll offset survives a recount.
        var newPos = Vector3.zero + new Vector3(-scrollViewRectTrans.pivot.x*scrollViewRectTrans.rect.width, ScrollContent.transform.localPosition.y, 0);
        ScrollContent.transform.localPosition = newPos;

        ScrollContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        // Rows that fit in the view plus one for partly shown rows at both edges: a 450-high view
        // with 100-high rows needs 5 + 1 = 6 items.
        m_maxItemCount = Mathf.CeilToInt(m_scroolRectHeight / ListItemHeight) + 1;

        resizeListItemCount(m_maxItemCount);
    }

    void resizeListItemCount(int itemCount) {
        if (itemCount > m_allListItems.Count) {
            for (int i = m_allListItems.Count; i < itemCount; ++i) {
                //create a new item and add to end
                var listItemObj = GameObject.Instantiate(ListItemTemplate);
                listItemObj.transform.SetParent(ScrollContent.transform);
                listItemObj.transform.localScale = Vector3.one;

                var item = new ListItem();
                item.RootGameObject = listItemObj;
                // Both callbacks are invoked without a null check, so they must be assigned before
                // ItemCount becomes nonzero.
                OnCreateListItem(item.RootGameObject, out item.UserData);
                m_allListItems.Add(item);
            }
        } else {
            for (int i = m_allListItems.Count; i > itemCount; --i) {
                //remove first item;
                var item = m_allListItems[0];
                item.destory();
                m_allListItems.Remove(item);
            }
        }

        //reset index, and be ready to display item
        foreach (var p in m_allListItems) {
            p.Index = -1;
        }
    }
}
