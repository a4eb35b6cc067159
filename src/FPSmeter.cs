/*
 * Measures frame rate over intervals of updateInterval real seconds and can draw it on screen. fps
 * is static, so other scripts can read the latest value.
 */
using UnityEngine;
public class FPSmeter : MonoBehaviour
{
    public float updateInterval = 0.5F;

    private float lastInterval; 
    private int frames = 0; 
    public static float fps;

    public bool showFPS;
    private GUIStyle style;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
        style = new GUIStyle();
        style.fontSize = 50;
    }

    void OnGUI()
    {
        if (showFPS)
        {
            // Rounded to two decimals.
            GUI.Label(new Rect(10, 10, 100, 20
               ), "" + Mathf.Round(fps * 100.0f) / 100.0f, style);
        }
        
    }

    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // For example, 30 frames over 0.5 seconds gives 60.
            fps = (float)frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
