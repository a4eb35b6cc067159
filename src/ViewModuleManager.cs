/*
 * Manages UI views registered by name. Each view is listed on one layer; opening it builds its
 * panel through onCreate under that layer's root, and closing calls onClose and destroys the
 * panel. A name present in m_panelRoots means the view is open, and the panel's active flag means
 * it is visible. Opening a view first closes the other members of any mutex group it belongs to,
 * and the set of open views can be saved and later restored. setUICanvas must run first, since it
 * sets the canvas that views are added to and builds the layer roots.
 */
using System.Collections.Generic;
using UnityEngine;

public class ViewModuleManager : RegisterAble<string, ViewModule>
{
    public GameObject m_UICanvas;
    public bool IsRecoveringViewModules;
    /// <summary>
    /// Null means there is no saved state; otherwise it holds the view names saved by cacheState,
    /// in layer order.
    /// </summary>
    protected List<string> m_cachedViewsOpened;
    /// <summary>
    /// Holds a panel only while its view is open; hidden panels stay here.
    /// </summary>
    private Dictionary<string, GameObject> m_panelRoots = new Dictionary<string, GameObject>();
    private Dictionary<ViewLayer, List<string>> m_viewLayers = new Dictionary<ViewLayer, List<string>>();
    private Dictionary<ViewLayer, GameObject> m_layerRoots = new Dictionary<ViewLayer, GameObject>();

    private List<List<string>> m_allMutextGroups = new List<List<string>>();

    public ViewModuleManager()
    {
    }

    public List<string> getAllViewsOnLayer(ViewLayer layer)
    {
        if (m_viewLayers.ContainsKey(layer))
        {
            // The live list is returned, so changes made by the caller alter the layer itself; an
            // unknown layer gives a new empty list.
            return m_viewLayers[layer];
        }
        return new List<string>();
    }

    public void setUICanvas(GameObject UICanvas)
    {
        m_UICanvas = UICanvas;
        // Dictionary.Add throws on a repeated layer, so this may run only once, and both named
        // objects must exist in the scene.
        m_layerRoots.Add(ViewLayer.VL_BOTTOM, GameObject.Find("BottomLayer"));
        m_layerRoots.Add(ViewLayer.VL_TOP, GameObject.Find("TopLayer"));
        // The scene has no root for VL_NORMAL1, so one is made beside the top layer, just under it.
        Transform topLayer = m_layerRoots[ViewLayer.VL_TOP].transform;
        RectTransform normalLayer = new GameObject("NormalLayer").AddComponent<RectTransform>();
        normalLayer.SetParent(topLayer.parent, false);
        normalLayer.SetSiblingIndex(topLayer.GetSiblingIndex());
        // Anchors from 0 to 1 with a zero sizeDelta stretch the new layer over its whole parent.
        normalLayer.anchorMin = Vector2.zero;
        normalLayer.anchorMax = Vector2.one;
        normalLayer.sizeDelta = Vector2.zero;
        m_layerRoots.Add(ViewLayer.VL_NORMAL1, normalLayer.gameObject);
    }

    /// <summary>
    /// Views default to layer VL_NORMAL1, between the bottom and top layers.
    /// </summary>
    public void registerViewModule(ViewModule view, ViewLayer viewLayer = ViewLayer.VL_NORMAL1)
    {
        // The view's name is the key for the registry, its layer list and its panel.
        register(view.getName(), view);
        view.subscribeEvents(Singleton<EventSystem>.getSingleton());
        if (!m_viewLayers.ContainsKey(viewLayer))
        {
            m_viewLayers.Add(viewLayer, new List<string>());
        }
        m_viewLayers[viewLayer].Add(view.getName());

    }

    public override void unregisterAll()
    {
        Dictionary<string, ViewModule>.KeyCollection keyColl = getAllKeys();
        foreach (string strKey in keyColl)
        {
            ViewModule viewModule = getViewModule<ViewModule>(strKey);
            MonoBehaviour monoBehaviour = viewModule as MonoBehaviour;
            if (monoBehaviour != null)
            {
                // Destroy is deferred to the end of the frame, and the view is still registered
                // here, so the closeView call below can still find it and run onClose.
                Object.Destroy(monoBehaviour);
            }
            closeView(strKey);

            Singleton<EventSystem>.getSingleton().unregisterByEventObserver(viewModule);
        }

        base.unregisterAll(); 
        m_viewLayers.Clear();
    }

    public void registerViewModule<T>(ViewLayer viewLayer) where T : MonoBehaviour,ViewModule
    {
        // Needs setUICanvas first; the view becomes a component on the canvas.
        T component = m_UICanvas.AddComponent<T>();
        component.enabled = true;
        registerViewModule(component, viewLayer);
    }

    public void registerMutexGroup(List<string> mutexGroup)
    {
        // The list is kept by reference, so later edits to it change the group.
        m_allMutextGroups.Add(mutexGroup);
    }

    public void closeMutextViewsByViewName(string viewName)
    {
        foreach(List<string> group in m_allMutextGroups)
        {
            if (group.Contains(viewName))
            {
                // A view in several groups closes the other members of each; closing a view that
                // is not open does nothing.
                foreach(string tempViewName in group)
                {
                    if (tempViewName != viewName)
                        closeView(tempViewName);
                }
            }
        }

        
    }

    public void unregisterViewModule(ViewModule view)
    {
        // Closed while still registered, then taken off its layer list and the events.
        closeView(view.getName());
        foreach (List<string> viewNames in m_viewLayers.Values)
        {
            viewNames.Remove(view.getName());
        }
        Singleton<EventSystem>.getSingleton().unregisterByEventObserver(view);
        unregister(view.getName());
    }

    public void cacheState()
    {
        // Open panels count whether they are shown or hidden.
        m_cachedViewsOpened = new List<string>();
        foreach (var pair in m_viewLayers)
        {
            foreach (string viewName in pair.Value)
            {
                if (isOpened(viewName))
                    m_cachedViewsOpened.Add(viewName);
            }
        }
    }

    public void addCachedView(string viewName)
    {
        if (m_cachedViewsOpened == null)
            return;
        ViewModule viewModule = getByKey(viewName);
        if (viewModule == null)
            return;

        // Added only while a snapshot exists and only for a registered view; a name that is
        // already saved is added again.
        m_cachedViewsOpened.Add(viewName);
    }

    public bool getCachedViewIsNull()
    {
        if (m_cachedViewsOpened == null || m_cachedViewsOpened.Count == 0)
            return true;

        return false;
    }

    public bool checkCachedView(string viewName)
    {
        if (m_cachedViewsOpened != null)
        {
            foreach (string temp in m_cachedViewsOpened)
            {
                if (viewName == temp)
                    return true;
            }
        }
        return false;
    }

    public void recoverWithCachedState()
    {
        if (m_cachedViewsOpened == null)
            return;
        // The flag is true only while the current views are closed and the saved ones reopened.
        // Because openView closes mutex peers, a later saved view wins over an earlier one from
        // the same group, and views saved while hidden come back visible.
        IsRecoveringViewModules = true;
        closeAllView();
        foreach (string viewName in m_cachedViewsOpened)
        {
            openView(viewName);
        }
        // The snapshot is used once; cacheState must run again before the next recovery.
        m_cachedViewsOpened = null;
        IsRecoveringViewModules = false;
    }

    public void clearCachedViews()
    {
        if (m_cachedViewsOpened != null)
        {
            m_cachedViewsOpened.Clear();
            m_cachedViewsOpened = null;
        }
    }

    public void toggleView(string viewName)
    {
        ViewModule viewModule = getByKey(viewName);
        if (viewModule == null)
            return;
        // A view that is open but hidden is shown through openView, which calls onOpen again on
        // the existing panel.
        if (m_panelRoots.ContainsKey(viewName) && m_panelRoots[viewName].activeSelf)
        {
            closeView(viewName);
        }
        else
        {
            openView(viewName);
        }
    }

    public void openView(string viewName)
    {
        ViewModule viewModule = getByKey(viewName);
        if (viewModule == null)
            return;
        closeMutextViewsByViewName(viewName);
        // The panel is built only when none exists since the last close, and the object onCreate
        // returns must carry a RectTransform. Passing false to SetParent keeps the panel's local
        // layout rather than its world position.
        if (!m_panelRoots.ContainsKey(viewName))
        {
            m_panelRoots[viewName] = viewModule.onCreate();
            RectTransform panelTransform = m_panelRoots[viewName].transform as RectTransform;
            panelTransform.SetParent(getLayerRoot(getViewLayer(viewModule)).transform, false);
        }
        // These steps run on every call, so opening a view that is already open calls onOpen
        // again.
        m_panelRoots[viewName].SetActive(true);
        MonoBehaviour monoBehaviour = viewModule as MonoBehaviour;
        if (monoBehaviour != null)
        {
            monoBehaviour.enabled = true;
        }
        viewModule.onOpen();
    }

    public ViewLayer getViewLayer(ViewModule view)
    {
        foreach (var pair in m_viewLayers)
        {
            if (pair.Value.Contains(view.getName()))
            {
                return pair.Key;
            }
        }
        // A view that is on no layer list falls back to the default layer.
        return ViewLayer.VL_NORMAL1;
    }

    public GameObject getLayerRoot(ViewLayer layer)
    {
        // Throws KeyNotFoundException for a layer that setUICanvas did not add.
        return m_layerRoots[layer];
    }

    public void setVisible(string viewName, bool bShow)
    {
        ViewModule viewModule = getByKey(viewName);
        if (viewModule == null)
        {
            Debug.LogError("ViewModule must be open before. viewName = " + viewName);
            return;
        }
        if (m_panelRoots.ContainsKey(viewName))
        {
            // Only the panel's active flag changes: onOpen and onClose are not called, and the
            // view still counts as opened.
            m_panelRoots[viewName].SetActive(bShow);
        }
    }

    public void closeView(string viewName)
    {
        ViewModule viewModule = getByKey(viewName);
        if (viewModule == null)
            return;
        if (m_panelRoots.ContainsKey(viewName))
        {
            // onClose runs while the panel is still active, and SetActive(false) hides it at once
            // because Destroy waits for the end of the frame. Removing the entry makes the next
            // openView build a fresh panel.
            viewModule.onClose();
            m_panelRoots[viewName].SetActive(false);
            Object.Destroy(m_panelRoots[viewName]);
            m_panelRoots.Remove(viewName);
        }
    }

    public T getViewModule<T>(string viewName) where T : class
    {
        // Returns null when the stored view is not a T.
        return getByKey(viewName) as T;
    }

    public bool isOpened(string viewName)
    {
        ViewModule viewModule = getByKey(viewName);
        if (viewModule == null)
        {
            return false;
        }
        if (m_panelRoots.ContainsKey(viewName))
        {
            return true;
        }
        return false;
    }

    public bool isVisible(string viewName)
    {
        ViewModule viewModule = getByKey(viewName);
        if (viewModule == null)
        {
            return false;
        }
        // activeSelf ignores the layer root, so a panel under a hidden layer still counts as
        // visible.
        return m_panelRoots.ContainsKey(viewName) && m_panelRoots[viewName].activeSelf;
    }

    public void closeAllView()
    {
        Dictionary<string, ViewModule>.KeyCollection keyColl = getAllKeys();
        foreach (string strKey in keyColl)
        {
            closeView(strKey);
        }
    }

    public void setVisible(bool visible, ViewLayer[] exceptLayers = null)
    {
        foreach (var pair in m_layerRoots)
        {
            // exceptLayer stays true only for layers that are not listed, and only those layers
            // change: setVisible(false, { VL_TOP }) hides the bottom and normal layers and leaves
            // the top one as it is.
            bool exceptLayer = true;
            if (exceptLayers != null)
            {
                foreach (ViewLayer layer in exceptLayers)
                {
                    if (layer == pair.Key)
                    {
                        exceptLayer = false;
                        break;
                    }
                }
            }
            if (exceptLayer)
            {
                pair.Value.SetActive(visible);
            }
        }
    }

}
