// Stand-in for the Unity engine: GameObject, Component, Behaviour and MonoBehaviour. Objects made
// with new GameObject, Instantiate or AddComponent live in the one scene that SceneRunner ticks;
// templates loaded from Resources are not in it. See README.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_active = true;
        public Transform transform { get; private set; }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool rect, bool inScene = true)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.attach(this);
            m_components.Add(transform);
            if (inScene)
            {
                SceneRunner.add(this);
            }
        }

        public bool activeSelf
        {
            get { return m_active; }
        }

        public bool activeInHierarchy
        {
            get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here. Unity would also run OnEnable or OnDisable on the
            // object's behaviours.
            m_active = value;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in SceneRunner.liveObjects())
            {
                // Unity reads a name containing '/' as a path through the hierarchy. This stub
                // only returns the first active object whose name matches exactly.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the named method on every behaviour of the object that has one.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                SceneRunner.sendMessage(mb, methodName);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (!(transform is RectTransform) && type == typeof(RectTransform))
                {
                    RectTransform rect = new RectTransform();
                    transform.copyTo(rect);
                    rect.takeOver(transform);
                    m_components[m_components.IndexOf(transform)] = rect;
                    transform = rect;
                }
                return transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.attach(this);
            m_components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform)
            {
                collect(child.gameObject, found, includeInactive);
            }
        }
    }

    public class Component : Object
    {
        GameObject m_gameObject;

        internal virtual void attach(GameObject go)
        {
            m_gameObject = go;
        }

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            // Only the flag changes here. Unity would also call OnEnable or OnDisable on the
            // behaviour when it is on an active object.
            set { m_enabled = value; }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && gameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// A running coroutine: the routines it has entered, innermost on top.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_waitingFor;
        internal MonoBehaviour m_owner;
        internal int m_yieldFrame;
    }

    public class YieldInstruction
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;
        internal List<Coroutine> m_coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)SceneRunner.findMethod(GetType(), methodName).Invoke(this, null);
            return SceneRunner.startCoroutine(this, routine);
        }
    }
}
