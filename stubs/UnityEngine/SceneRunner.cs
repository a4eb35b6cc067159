// Stand-in for the Unity engine's player loop. Not Unity API: SceneRunner.runFrame is the one entry
// the host calls to run a frame (Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, then
// the Destroy requests that are due). See README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class SceneRunner
    {
        static List<GameObject> ms_objects = new List<GameObject>();
        static List<(Object obj, float time)> ms_toDestroy = new List<(Object, float)>();
        static Dictionary<(Type, string), MethodInfo> ms_methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void add(GameObject go)
        {
            ms_objects.Add(go);
        }

        internal static List<GameObject> liveObjects()
        {
            return ms_objects.FindAll(go => !go.m_destroyed);
        }

        /// <summary>
        /// Destroys every object in the scene and sets the clock back, for a fresh scene.
        /// </summary>
        public static void clear()
        {
            liveObjects().ForEach(go => destroyNow(go));
            ms_objects.Clear();
            ms_toDestroy.Clear();
            Time.reset();
        }

        /// <summary>
        /// Message methods are found by name on the type and its base types, private ones too.
        /// </summary>
        internal static MethodInfo findMethod(Type type, string name)
        {
            if (!ms_methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                ms_methods[(type, name)] = found;
            }
            return found;
        }

        /// <summary>
        /// Calls a message method if the object has one.
        /// </summary>
        internal static void sendMessage(Component c, string name)
        {
            MethodInfo m = findMethod(c.GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static List<MonoBehaviour> ticking()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in liveObjects())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.m_components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.m_enabled && !mb.m_destroyed)
                        {
                            list.Add(mb);
                        }
                    }
                }
            }
            return list;
        }

        static void each(string message)
        {
            foreach (MonoBehaviour mb in ticking())
            {
                if (mb.m_started && mb.m_enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
                {
                    sendMessage(mb, message);
                }
            }
        }

        /// <summary>
        /// Runs one frame of the scene.
        /// </summary>
        public static void runFrame()
        {
            Time.beginFrame();
            foreach (MonoBehaviour mb in ticking())
            {
                if (!mb.m_started && mb.m_enabled && !mb.m_destroyed)
                {
                    mb.m_started = true;
                    sendMessage(mb, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                // Unity may run FixedUpdate zero or several times in a frame as fixed time builds
                // up, but this stub runs it exactly once per frame whenever timeScale is above
                // zero.
                each("FixedUpdate");
            }
            each("Update");
            runCoroutines();
            each("LateUpdate");
            GUI.beginFrame();
            // Unity may call OnGUI more than once per frame, once per GUI event, but this stub
            // calls it once.
            each("OnGUI");
            GUI.endFrame();
            Input.endFrame();
            foreach (var pending in ms_toDestroy.ToArray())
            {
                if (pending.time <= Time.time)
                {
                    ms_toDestroy.Remove(pending);
                    destroyNow(pending.obj);
                }
            }
        }

        public static void runFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                runFrame();
            }
        }

        internal static void destroyLater(Object obj, float delay)
        {
            ms_toDestroy.Add((obj, Time.time + delay));
        }

        internal static void destroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    destroyNow(child.gameObject);
                }
                foreach (Component c in go.m_components.ToArray())
                {
                    c.m_destroyed = true;
                }
                go.transform.detachFromParent();
                go.m_destroyed = true;
                ms_objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.m_destroyed = true;
                c.gameObject.m_components.Remove(c);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.m_owner = owner;
            c.m_stack.Push(routine);
            owner.m_coroutines.Add(c);
            step(c);
            return c;
        }

        /// <summary>
        /// Any yielded value other than an AsyncOperation counts as ready, so the coroutine resumes
        /// on the next frame, unlike Unity, where for example WaitForSeconds waits out its time.
        /// </summary>
        static bool ready(object waitingFor)
        {
            switch (waitingFor)
            {
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        /// <summary>
        /// Runs the coroutine until it yields something to wait for, or ends.
        /// </summary>
        static void step(Coroutine c)
        {
            c.m_waitingFor = null;
            while (c.m_stack.Count > 0)
            {
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    // A fault ends the whole coroutine.
                    Debug.LogException(e);
                    c.m_stack.Clear();
                    continue;
                }
                if (!more)
                {
                    c.m_stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    c.m_stack.Push(nested);
                    continue;
                }
                c.m_waitingFor = current;
                c.m_yieldFrame = Time.frameCount;
                return;
            }
            c.m_owner.m_coroutines.Remove(c);
        }

        static void runCoroutines()
        {
            foreach (MonoBehaviour mb in ticking())
            {
                foreach (Coroutine c in mb.m_coroutines.ToArray())
                {
                    if (c.m_yieldFrame < Time.frameCount && ready(c.m_waitingFor))
                    {
                        step(c);
                    }
                }
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; } = true;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        /// <summary>
        /// Advances by a fixed 0.02 per frame in beginFrame, unlike Unity, where it is real elapsed
        /// wall-clock time.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>
        /// A fixed 0.02 seconds times timeScale, unlike Unity, where it is the measured length of
        /// the last frame.
        /// </summary>
        public static float deltaTime
        {
            get { return 0.02f * timeScale; }
        }

        public static float unscaledDeltaTime
        {
            get { return 0.02f; }
        }

        internal static void beginFrame()
        {
            frameCount++;
            time += deltaTime;
            realtimeSinceStartup += unscaledDeltaTime;
        }

        internal static void reset()
        {
            frameCount = 0;
            time = 0;
            realtimeSinceStartup = 0;
            timeScale = 1f;
        }
    }

    /// <summary>
    /// Messages go to the console's standard output with an "Error: " or "Exception: " prefix,
    /// rather than to Unity's log.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }
}
