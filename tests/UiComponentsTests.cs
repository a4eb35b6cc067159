/*
 * Tests the custom UI input components in-process by calling their OnPointerDown and OnPointerUp
 * handlers directly and advancing time with SceneRunner frames. Listeners are attached through the
 * ViewTools subscribe helpers and write what fires into a list, so each test compares one ordered
 * sequence. control() makes a RectTransform object carrying the component under test, and at()
 * makes a pointer event at a screen point. The last test checks that ScrollGrid instantiates only
 * the cells near its visible window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiComponentsTests
{
    static GameObject control<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.AddComponent<T>();
        return go;
    }

    static PointerEventData at(float x, float y)
    {
        return new PointerEventData { position = new Vector2(x, y) };
    }

    [Fact]
    public void ScrollButtonReportsASwipeByItsLongerAxisAndATapAsAClick()
    {
        SceneRunner.clear();
        GameObject go = control<ScrollButton>("Swipe");
        List<string> got = new List<string>();
        ViewTools.subscribeScrollButtonEvent(go, d => got.Add(d.ToString()));
        ViewTools.subscribeScrollButtonClickedEvent(go, e => got.Add("click " + e.position.x));
        ScrollButton button = go.GetComponent<ScrollButton>();
        // Every gesture starts at (100, 100). A move of (5, −2) counts as a tap and reports a
        // click at x 105. The others go by the larger axis: (100, 10) is Right, (−90, −10) is
        // Left, (10, 200) is Up and (−10, −95) is Down.
        foreach (Vector2 to in new[] { new Vector2(105, 98), new Vector2(200, 110), new Vector2(10, 90), new Vector2(110, 300), new Vector2(90, 5) })
        {
            button.OnPointerDown(at(100, 100));
            SceneRunner.runFrames(3);
            button.OnPointerUp(at(to.x, to.y));
        }
        Assert.Equal(new[] { "click 105", "Right", "Left", "Up", "Down" }, got);
    }

    [Fact]
    public void LongPressedButtonClicksWhenReleasedBeforeItsHoldTimeAndFiresOnceAfter()
    {
        SceneRunner.clear();
        GameObject go = control<LongPressedButton>("Hold");
        LongPressedButton button = go.GetComponent<LongPressedButton>();
        // A 0.5 s hold time is 25 frames at 0.02 s. Releasing after 20 frames is a click, while
        // holding for 60 frames fires long once and gives no click on release.
        button.LongPressTime = 0.5f;
        List<string> got = new List<string>();
        ViewTools.subscribeLongPressedButtonClickedEvent(go, () => got.Add("click"));
        ViewTools.subscribeLongPressedButtonLongPressedEvent(go, () => got.Add("long"));
        SceneRunner.runFrame();
        button.OnPointerDown(at(0, 0));
        SceneRunner.runFrames(20);
        button.OnPointerUp(at(0, 0));
        button.OnPointerDown(at(0, 0));
        SceneRunner.runFrames(60);
        button.OnPointerUp(at(0, 0));
        Assert.Equal(new[] { "click", "long" }, got);
    }

    [Fact]
    public void RepeatButtonCountsAtItsIntervalWhileHeld()
    {
        SceneRunner.clear();
        GameObject go = control<RepeatButton>("Repeat");
        List<int> counts = new List<int>();
        // The callback records −1 for any other sender, so the expected 1 to 10 also shows that
        // the sender is this button.
        ViewTools.subscribeRepeatButtonEvent(go, (count, sender) => counts.Add(sender == go.GetComponent<RepeatButton>() ? count : -1));
        SceneRunner.runFrame();
        go.GetComponent<RepeatButton>().OnPointerDown(at(0, 0));
        SceneRunner.runFrames(48);
        go.GetComponent<RepeatButton>().OnPointerUp(at(0, 0));
        // Holding for 48 frames (0.96 s) is expected to give exactly ten counts, and the 20 frames
        // after release add none.
        SceneRunner.runFrames(20);
        Assert.Equal(Enumerable.Range(1, 10), counts);
    }

    [Fact]
    public void ScrollGridShowsOnlyTheCellsInItsWindow()
    {
        SceneRunner.clear();
        GameObject view = control<ScrollRect>("Grid");
        ((RectTransform)view.transform).sizeDelta = new Vector2(320, 300);
        RectTransform content = control<RectTransform>("Content").GetComponent<RectTransform>();
        content.SetParent(view.transform, false);
        content.pivot = new Vector2(0, 1);
        content.localPosition = new Vector3(0, 150, 0);
        GameObject cell = control<LayoutElement>("Cell");
        // Cells are 100 by 100, so three fit in a row of the 320-wide view. The 30 items therefore
        // make 10 rows and a content height of 1000.
        cell.GetComponent<LayoutElement>().preferredWidth = cell.GetComponent<LayoutElement>().preferredHeight = 100;
        cell.SetActive(false);
        ScrollGrid grid = view.AddComponent<ScrollGrid>();
        grid.ListItemTemplate = cell;
        grid.ScrollRect = view.GetComponent<ScrollRect>();
        grid.ScrollRect.content = grid.ScrollContent = content;
        // Off in the scroll rect's own settings: no position set by code turns it on.
        grid.ScrollRect.inertia = false;
        grid.OnCreateListItem = (GameObject root, out object data) => { data = null; };
        grid.OnRefreshListItem = item => item.RootGameObject.name = item.Index.ToString();
        grid.ItemCount = 30;

        List<int> shown()
        {
            SceneRunner.runFrame();
            return content.GetComponentsInChildren<LayoutElement>().Select(e => int.Parse(e.name)).OrderBy(i => i).ToList();
        }
        // At first, twelve cells (four rows of three) exist. Moving the content up 250 shifts the
        // first shown row to row 2, so indices 6 to 17 are shown.
        Assert.Equal(Enumerable.Range(0, 12), shown());
        Assert.Equal(1000, content.rect.height);
        content.localPosition += new Vector3(0, 250, 0);
        Assert.Equal(Enumerable.Range(6, 12), shown());
        // Item 7 is row 2, column 1, placed by its center from the top-left pivot: x = 1 × 100 +
        // 50 and y = −(2 × 100 + 50).
        Assert.Equal(new Vector3(150, -250, 0), grid.getListItemByIndex(7).RootGameObject.transform.localPosition);
        // Positions set from code are expected to leave inertia off.
        Assert.False(grid.ScrollRect.inertia);
    }
}
