using UnityEngine;

/// <summary>
/// The scene's entry: hands the views the Canvas and starts the game, then ticks it each frame.
/// </summary>
public class Launcher : MonoBehaviour {
	void Start () {
        Singleton<ViewModuleManager>.getSingleton().setUICanvas(GameObject.Find("Canvas"));
        Singleton<GameApp>.getSingleton().starup();
	}

	void Update () {
        Singleton<GameApp>.getSingleton().update();
	}
}
