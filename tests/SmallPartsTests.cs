/*
 * Unit tests for smaller game parts, run in-process on SceneRunner's frame loop. They cover view
 * layers, mutex groups and saved view state, a countdown, a score popup, the FPS meter, camera and
 * background scrolling, weighted random picks, the timer, event dispatch and the state container.
 * The nested View, Observer and NamedState classes record what the code under test calls on them,
 * either as panel names or in a shared log list, so assertions can check the order of calls. Tests
 * that use scene objects call SceneRunner.clear first, so GameObject.Find cannot match objects
 * left by earlier tests.
 */
using System.Collections.Generic;
using BehaviourTree;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallPartsTests
{
    /// <summary>
    /// A minimal view whose panel is a RectTransform object named after the view plus "Panel", so
    /// tests can locate it with GameObject.Find.
    /// </summary>
    class View : ViewModule
    {
        string m_name;
        public View(string name) { m_name = name; }
        public string getName() { return m_name; }
        public void subscribeEvents(EventSystem eventSystem) { }
        public void handleEvent(EventObject eventObject) { }
        public void onOpen() { }
        public void onClose() { }

        public GameObject onCreate()
        {
            GameObject panel = new GameObject(m_name + "Panel");
            panel.AddComponent<RectTransform>();
            return panel;
        }
    }

    class Observer : EventObserver
    {
        public List<string> Log;
        public string Name;
        public System.Action Then;
        /// <summary>
        /// Logs the name plus the event id, for example "first1", then runs Then, which lets an
        /// observer change subscriptions in the middle of a dispatch.
        /// </summary>
        public void handleEvent(EventObject e) { Log.Add(Name + e.m_eventId); Then?.Invoke(); }
    }

    class NamedState : State
    {
        public List<string> Log;
        public string Name;
        public void onEnter() { Log.Add("enter " + Name); }
        public void onExit() { Log.Add("exit " + Name); }
        public string getName() { return Name; }
    }

    class States : StateContainer
    {
    }

    /// <summary>
    /// Makes a RectTransform child of the canvas; the test checks that views are parented to
    /// objects with these names.
    /// </summary>
    static GameObject layer(string name, GameObject canvas)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(canvas.transform, false);
        return go;
    }

    [Fact]
    public void ViewsSitOnTheirLayersCloseTheirMutexGroupAndRestoreTheSavedState()
    {
        SceneRunner.clear();
        GameObject canvas = new GameObject("Canvas");
        GameObject bottom = layer("BottomLayer", canvas), top = layer("TopLayer", canvas);
        ViewModuleManager views = new ViewModuleManager();
        views.setUICanvas(canvas);
        views.registerViewModule(new View("Menu"), ViewLayer.VL_BOTTOM);
        views.registerViewModule(new View("Playing"), ViewLayer.VL_BOTTOM);
        views.registerViewModule(new View("Rank"), ViewLayer.VL_TOP);
        // Menu and Playing exclude each other, so opening Playing later is expected to close Menu,
        // while Rank stays open.
        views.registerMutexGroup(new List<string> { "Menu", "Playing" });

        views.openView("Menu");
        views.openView("Rank");
        Assert.Equal("BottomLayer", GameObject.Find("MenuPanel").transform.parent.name);
        Assert.Equal("TopLayer", GameObject.Find("RankPanel").transform.parent.name);
        views.openView("Playing");
        Assert.False(views.isOpened("Menu"));

        // Without a layer, a view goes on VL_NORMAL1, between the bottom and top layers.
        View tip = new View("Tip");
        views.registerViewModule(tip);
        views.openView("Tip");
        GameObject tipPanel = GameObject.Find("TipPanel");
        // Sibling index 1 puts the Tip panel's parent right after BottomLayer, the canvas's first
        // child.
        Assert.Equal(1, tipPanel.transform.parent.GetSiblingIndex());
        // Unregistered, it closes and leaves its layer.
        views.unregisterViewModule(tip);
        Assert.False(tipPanel.activeSelf);
        Assert.Empty(views.getAllViewsOnLayer(ViewLayer.VL_NORMAL1));

        // A toggle closes an open view and the next one reopens it. A toggle on a view that is
        // open but hidden makes it visible instead of closing it.
        views.toggleView("Rank");
        Assert.False(views.isOpened("Rank"));
        views.toggleView("Rank");
        views.setVisible("Rank", false);
        Assert.True(views.isOpened("Rank") && !views.isVisible("Rank"));
        views.toggleView("Rank");
        Assert.True(views.isVisible("Rank"));

        // The array lists layers to leave alone, so only TopLayer stays active; setVisible(true)
        // with no list reactivates the other layers.
        views.setVisible(false, new[] { ViewLayer.VL_TOP });
        Assert.True(!bottom.activeSelf && top.activeSelf);
        views.setVisible(true);
        Assert.True(bottom.activeSelf);

        // The snapshot has Playing and Rank open. After closing everything and opening Menu,
        // recovery reopens both and leaves Menu closed. The cached state is expected to be applied
        // only once, so closing Rank afterwards sticks.
        views.cacheState();
        views.closeAllView();
        views.openView("Menu");
        views.recoverWithCachedState();
        Assert.Equal((false, true, true), (views.isOpened("Menu"), views.isOpened("Playing"), views.isOpened("Rank")));
        views.closeView("Rank");
        views.recoverWithCachedState();
        Assert.False(views.isOpened("Rank"));
    }

    [Fact]
    public void CountdownShowsWholeSecondsThenEnablesAndHides()
    {
        SceneRunner.clear();
        EnabledAfterTime countdown = new GameObject("EnabledAfterTime").AddComponent<EnabledAfterTime>();
        FPSmeter held = new GameObject("Held").AddComponent<FPSmeter>();
        GameObject hidden = new GameObject("Hidden");
        Text text = new GameObject("Text").AddComponent<Text>();
        // Until it finishes, the countdown keeps these components disabled, these objects shown
        // and the text enabled; then it flips all three.
        countdown.allComponents = new MonoBehaviour[] { held };
        countdown.disabledAfterTime = new[] { hidden };
        countdown.startWork(text);

        List<string> shown = new List<string>();
        // 149 frames at 0.02 s add up to 2.98 s, just under three seconds, so 3, 2 and 1 have been
        // shown and the countdown has not finished. The two further frames pass the three-second
        // mark.
        for (int i = 0; i < 149; i++)
        {
            SceneRunner.runFrame();
            if (!shown.Contains(text.text)) shown.Add(text.text);
        }
        Assert.Equal(new[] { "3", "2", "1" }, shown);
        Assert.True(!held.enabled && hidden.activeSelf && text.enabled);
        SceneRunner.runFrames(2);
        Assert.True(held.enabled && !hidden.activeSelf && !text.enabled);
    }

    [Fact]
    public void ScorePopupShowsPlusAmountAndAutoDestoryRemovesItAfterItsLifetime()
    {
        SceneRunner.clear();
        GameObject popup = new GameObject("Score");
        Score score = popup.AddComponent<Score>();
        score.TextScore = popup.AddComponent<Text>();
        score.play(new Vector3(1, 2, 0), 25);
        // play sets the text to "+" plus the amount and moves the popup to the given point.
        Assert.Equal("+25", score.TextScore.text);
        Assert.Equal(2f, popup.transform.position.y);

        popup.AddComponent<AutoDestory>().LifeTime = 0.05f;
        // With a 0.05 s lifetime at 0.02 s a frame, the object still exists after three frames
        // (0.06 s) and is expected to be gone only after the fourth.
        SceneRunner.runFrames(3);
        // Assert.True(popup) relies on UnityEngine.Object's bool conversion, which turns false
        // once the object is destroyed.
        Assert.True(popup);
        SceneRunner.runFrame();
        Assert.False(popup);
    }

    [Fact]
    public void FpsMeterAveragesFramesOverItsIntervalAndDrawsOnlyWhenShown()
    {
        SceneRunner.clear();
        FPSmeter meter = new GameObject("FPSmeter").AddComponent<FPSmeter>();
        SceneRunner.runFrames(30);
        // GUI.lastFrame holds what the last frame drew, and it stays empty while showFPS is off.
        Assert.Empty(GUI.lastFrame);
        meter.showFPS = true;
        // Thirty frames at 0.02 s span 0.6 s, which the test expects to cover at least one full
        // averaging interval.
        SceneRunner.runFrames(30);
        // The stand-in's clock runs 50 frames a second.
        Assert.Equal(50f, FPSmeter.fps, 1);
        Assert.Equal(new[] { "Label: 50" }, GUI.lastFrame);
    }

    [Fact]
    public void CameraFitsTheScreenFollowsTheCarAndTheBackgroundTileLeapfrogs()
    {
        SceneRunner.clear();
        Transform car = new GameObject("Car").transform;
        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.transform.position = new Vector3(0, 3, -10);
        Camera camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<CameraAutoSize>();
        cameraObject.AddComponent<FollowYPosition>().Target = car;
        BackGround background = new GameObject("BackGround").AddComponent<BackGround>();
        background.Camera = camera;
        background.BackGroundSprite = Resources.Load<Sprite>("Sprites/BackGround");
        background.TotalSpriteCount = 3;
        SceneRunner.runFrame();
        // The expected size is 5.12 × 1920 / 1080 ≈ 9.1022, checked to four decimal places.
        Assert.Equal(5.12f * 1920 / 1080, camera.orthographicSize, 4);

        // Tiles 10.24 high from -5; the lowest goes to the top once the camera's bottom edge
        // passes its top edge (0.12).
        car.position = new Vector3(2, 6, 0);
        SceneRunner.runFrame();
        // The camera follows only y and keeps its starting offset of 3 above the car, so the car
        // at 6 gives 9, while x stays 0 and z stays -10.
        Assert.Equal(new Vector3(0, 9, -10), cameraObject.transform.position);
        // At camera y 9 the bottom edge is 9 − 9.1022 ≈ −0.10, still below the lowest tile's top
        // edge at 0.12, so tile 0 stays at −5.
        Assert.Equal(-5f, background.transform.GetChild(0).position.y, 4);

        car.position = new Vector3(0, 6.5f, 0);
        SceneRunner.runFrame();
        // Camera y 9.5 puts the bottom edge near 0.40, past 0.12, so tile 0 jumps three tiles up:
        // −5 + 3 × 10.24 = 25.72.
        Assert.Equal(25.72f, background.transform.GetChild(0).position.y, 4);
        car.position = new Vector3(0, 16.8f, 0);
        SceneRunner.runFrame();
        // Camera y 19.8 gives a bottom edge near 10.70, past tile 1's top at 5.24 + 5.12 = 10.36,
        // so tile 1 moves to 5.24 + 30.72 = 35.96.
        Assert.Equal(35.96f, background.transform.GetChild(1).position.y, 4);
    }

    [Fact]
    public void WeightedPickFollowsTheWeights()
    {
        // An empty dictionary is expected to give null rather than throw.
        Assert.Null(FMath.GetRandomByWeightedFrequencyList(new Dictionary<string, float>()));
        // The fixed seed makes the 2000 draws repeatable. Weight 1 out of a total of 4 expects
        // about 500 picks of "a", and a zero weight should never be chosen.
        Random.InitState(7);
        Dictionary<string, float> weights = new Dictionary<string, float> { { "a", 1 }, { "b", 3 }, { "never", 0 } };
        Dictionary<string, int> picks = new Dictionary<string, int> { { "a", 0 }, { "b", 0 }, { "never", 0 } };
        for (int i = 0; i < 2000; i++) picks[FMath.GetRandomByWeightedFrequencyList(weights)]++;
        Assert.InRange(picks["a"], 400, 600);
        Assert.Equal(0, picks["never"]);
    }

    [Fact]
    public void GameTimerGivesTheTimeSinceThePreviousUpdate()
    {
        GameTimer.Start();
        GameTimer.Update();
        System.Threading.Thread.Sleep(30);
        GameTimer.Update();
        // The range treats DeltaTime as milliseconds: a 30 ms sleep must show at least 25, and the
        // high bound only allows for a slow machine.
        Assert.InRange(GameTimer.DeltaTime, 25f, 5000f);
    }

    [Fact]
    public void DispatchUsesACopyAndAnObserverCanBeRemovedEverywhere()
    {
        EventSystem events = new EventSystem();
        List<string> log = new List<string>();
        Observer first = new Observer { Log = log, Name = "first" };
        Observer twice = new Observer { Log = log, Name = "twice" };
        Observer late = new Observer { Log = log, Name = "late" };
        // On its first call, first removes twice from event 1 and subscribes late. It then clears
        // Then so the change happens only once.
        first.Then = () => { events.unsubscribeEvent(1, twice); events.subscribeEvent(1, late); first.Then = null; };
        events.subscribeEvent(1, first);
        events.subscribeEvent(1, twice);
        events.subscribeEvent(1, twice);
        events.subscribeEvent(2, twice);

        events.dispatchEvent(new EventObject(1, null));
        // twice still runs for both of its registrations, and late does not run. So the dispatch
        // iterates the observer list as it was when the dispatch began, and duplicate
        // subscriptions are kept.
        Assert.Equal(new[] { "first1", "twice1", "twice1" }, log);
        log.Clear();
        events.unregisterByEventObserver(twice);
        events.dispatchEvent(new EventObject(1, null));
        events.dispatchEvent(new EventObject(2, null));
        // After unregisterByEventObserver, twice hears neither event 1 nor event 2, and late now
        // receives event 1.
        Assert.Equal(new[] { "first1", "late1" }, log);
    }

    [Fact]
    public void StatesExitBeforeTheNextEntersAndUnknownNamesAreIgnored()
    {
        States states = new States();
        List<string> log = new List<string>();
        states.registerState(new NamedState { Log = log, Name = "menu" });
        states.registerState(new NamedState { Log = log, Name = "playing" });
        states.activeState("menu");
        states.activeState("playing");
        states.activeState("missing");
        // Activating an unknown name is expected neither to exit the current state nor to throw.
        Assert.Equal(new[] { "enter menu", "exit menu", "enter playing" }, log);
        Assert.Equal("playing", states.CurrentState.getName());
    }
}
