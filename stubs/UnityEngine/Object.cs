// Stand-in for the Unity engine (UnityEngine.Object): names, the null test of destroyed objects,
// Instantiate and Destroy. Unity does not run here; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool m_destroyed;

        static bool isNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = isNull(a), bn = isNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !isNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && isNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // Only the short type name is printed here. Unity prints the type's full name with its
            // namespace, such as UnityEngine.GameObject.
            return name + " (" + GetType().Name + ")";
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.clone(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.clone(original);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!isNull(obj))
            {
                SceneRunner.destroyLater(obj, t);
            }
        }

        /// <summary>
        /// The body is empty, so the target is left as it is. Unity marks the target to survive
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in SceneRunner.liveObjects())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.m_components)
                    {
                        if (c is T t)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// Copies a template object and its children into the scene, as Instantiate does: serialized
    /// fields (public or [SerializeField]) are copied, and references inside the copied hierarchy
    /// point at the copies.
    /// </summary>
    internal static class Cloner
    {
        public static Object clone(Object original)
        {
            if (original is GameObject go)
            {
                return cloneTree(go);
            }
            if (original is Component c)
            {
                GameObject copy = cloneTree(c.gameObject);
                return copy.GetComponent(c.GetType());
            }
            // Any other kind of Object comes back as the same instance, whereas Unity's
            // Instantiate makes a new copy.
            return original;
        }

        static GameObject cloneTree(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject root = copyObject(original, null, map, pairs);
            foreach (var (from, to) in pairs)
            {
                copyFields(from, to, map);
            }
            return root;
        }

        static GameObject copyObject(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            // The root copy keeps the template's name unchanged. Unity appends "(Clone)" to the
            // name of an instantiated root.
            GameObject copy = new GameObject(original.name, original.transform is RectTransform);
            copy.layer = original.layer;
            copy.tag = original.tag;
            copy.m_active = original.m_active;
            map[original] = copy;
            map[original.transform] = copy.transform;
            original.transform.copyTo(copy.transform);
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            foreach (Component c in original.m_components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = copy.AddComponent(c.GetType());
                map[c] = cc;
                pairs.Add((c, cc));
            }
            foreach (Transform child in original.transform)
            {
                copyObject(child.gameObject, copy.transform, map, pairs);
            }
            return copy;
        }

        internal static bool serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                && !typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) && !f.IsDefined(typeof(NonSerializedAttribute));
        }

        static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).m_enabled = b.m_enabled;
            }
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (serialized(f))
                    {
                        f.SetValue(to, remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is Array array && !(value is byte[]))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(remap(item, map));
                }
                return copy;
            }
            // Other values are shared with the template rather than copied, including instances of
            // plain serializable classes. Unity gives the clone its own copy of such fields.
            return value;
        }
    }
}
