// Stand-in for the Unity engine: Application, Screen, Input, Camera, the immediate-mode GUI, and
// the renderers, which only print what they would draw. Members marked "host" are not Unity API:
// the host example uses them to play the player's and the device's part. See README.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        /// <summary>host: the folder that keeps the player's files across runs.</summary>
        public static string persistentDataPath { get; set; } = System.IO.Path.GetTempPath();

        /// <summary>host: the device's network state.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Handheld: vibrate");
        }
    }

    public static class LayerMask
    {
        static readonly List<string> ms_layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Layer_2D" };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : ms_layers.IndexOf(layerName);
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static List<Touch> ms_touches = new List<Touch>();

        public static Touch[] touches
        {
            get { return ms_touches.ToArray(); }
        }

        /// <summary>host: a touch at a screen point, seen during the next frame only.</summary>
        public static void addTouch(Vector2 position)
        {
            ms_touches.Add(new Touch { position = position });
        }

        internal static void endFrame()
        {
            ms_touches.Clear();
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// The first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// Orthographic: the ray starts on the camera's plane under the screen point and looks along
        /// the camera's forward axis.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 screenPoint)
        {
            float x = (screenPoint.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect;
            float y = (screenPoint.y / Screen.height - 0.5f) * 2 * orthographicSize;
            return new Ray(transform.position + transform.right * x + transform.up * y, transform.forward);
        }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    /// <summary>
    /// Records what OnGUI draws in a frame; a button or toggle answers the click the host queued for
    /// its label.
    /// </summary>
    public class GUI
    {
        static List<string> ms_drawing = new List<string>();
        static List<string> ms_clicks = new List<string>();

        /// <summary>host: what OnGUI drew in the last frame.</summary>
        public static List<string> lastFrame { get; private set; } = new List<string>();

        /// <summary>host: a click on the control with this label, answered in the next OnGUI pass.</summary>
        public static void queueClick(string label)
        {
            ms_clicks.Add(label);
        }

        internal static void beginFrame()
        {
            ms_drawing = new List<string>();
        }

        internal static void endFrame()
        {
            lastFrame = ms_drawing;
            ms_clicks.Clear();
        }

        internal static bool clicked(string shown, string label)
        {
            ms_drawing.Add(shown);
            return ms_clicks.Remove(label);
        }

        public static void Label(Rect position, string text, GUIStyle style = null)
        {
            ms_drawing.Add("Label: " + text);
        }
    }

    public class GUILayoutOption
    {
    }

    public class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.Label(default(Rect), text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.clicked("Button: " + text, text);
        }

        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.clicked("Toggle: " + text + (value ? " [on]" : " [off]"), text) ? !value : value;
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        bool m_rendererEnabled = true;

        public bool enabled
        {
            get { return m_rendererEnabled; }
            set { m_rendererEnabled = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite
        {
            get { return m_sprite; }
            set
            {
                if (m_sprite != value)
                {
                    Debug.Log("SpriteRenderer " + name + ": shows " + (value == null ? "nothing" : value.name));
                }
                m_sprite = value;
            }
        }
        [SerializeField]
        Sprite m_sprite;
    }

    /// <summary>
    /// A blank image of a given size; the stand-in draws nothing.
    /// </summary>
    public class Sprite : Object
    {
        public Rect rect { get; internal set; }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>
        /// World box from the transform's position and scale, the size and the offset (no rotation).
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 center = transform.TransformPoint(new Vector3(offset.x, offset.y, 0));
                return new Bounds(center, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0));
            }
        }
    }

    public class Animator : Behaviour
    {
        public void SetBool(string paramName, bool value)
        {
            Debug.Log("Animator " + name + ": " + paramName + " = " + value);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
