/*
 * Debug overlay with a large toggle that writes GameConfig.NeverGameOver on every GUI pass.
 */
using UnityEngine;

public class TestLogic : MonoBehaviour
{
    private GUIStyle style;
	// Use this for initialization
	protected void Start() 
    {
        style = new GUIStyle();
        // Font size 50 applies only to the toggle label.
        style.fontSize = 50;
	}

    protected void OnGUI()
    {
        GUILayout.BeginVertical();
        // Empty labels push the toggle down the screen.
        GUILayout.Label(string.Empty);
        GUILayout.Label(string.Empty);
        GUILayout.Label(string.Empty);
        GameConfig.NeverGameOver = GUILayout.Toggle(GameConfig.NeverGameOver, "Never Game Over", style);
        GUILayout.EndVertical();
    }
}
