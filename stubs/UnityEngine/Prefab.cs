// Stand-in for the Unity engine's prefab files. Not Unity API. A .prefab here is JSON:
//   { "name": "Root", "active": true, "tag": "MainCamera", "position": [x, y, z],
//     "components": [ { "type": "Text", "text": "3" }, { "type": "RectTransform", "sizeDelta": [w, h] } ],
//     "children": [ ... ] }
// Component members take numbers, strings, booleans, enum names, arrays for vectors and for arrays,
// and strings for references: the name of an object in the same prefab (for a component field,
// "Object" or "Object:ComponentType"), else a resource path. See README.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Prefab
    {
        static Dictionary<string, Type> ms_types = new Dictionary<string, Type>();

        internal static Type findType(string typeName)
        {
            if (!ms_types.TryGetValue(typeName, out Type found))
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (Type t in assembly.GetTypes())
                    {
                        if ((t.FullName == typeName || t.Name == typeName) && typeof(Component).IsAssignableFrom(t))
                        {
                            found = t;
                        }
                    }
                }
                ms_types[typeName] = found ?? throw new Exception("Prefab: no component type " + typeName);
            }
            return found;
        }

        public static GameObject read(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
                List<(object, JsonElement)> pending = new List<(object, JsonElement)>();
                GameObject root = build(doc.RootElement, null, named, pending);
                foreach (var (target, element) in pending)
                {
                    apply(target, element, named);
                }
                return root;
            }
        }

        static GameObject build(JsonElement e, Transform parent, Dictionary<string, GameObject> named, List<(object, JsonElement)> pending)
        {
            bool rect = false;
            if (e.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement c in components.EnumerateArray())
                {
                    rect |= c.GetProperty("type").GetString() == "RectTransform";
                }
            }
            GameObject go = new GameObject(e.GetProperty("name").GetString(), rect, false);
            named.TryAdd(go.name, go);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            foreach (JsonProperty p in e.EnumerateObject())
            {
                switch (p.Name)
                {
                    case "active": go.m_active = p.Value.GetBoolean(); break;
                    case "tag": go.tag = p.Value.GetString(); break;
                    case "position": go.transform.localPosition = (Vector3)convert(p.Value, typeof(Vector3), named); break;
                }
            }
            if (components.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement c in components.EnumerateArray())
                {
                    pending.Add((go.AddComponent(findType(c.GetProperty("type").GetString())), c));
                }
            }
            if (e.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    build(child, go.transform, named, pending);
                }
            }
            return go;
        }

        static void apply(object target, JsonElement e, Dictionary<string, GameObject> named)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "type")
                {
                    continue;
                }
                FieldInfo field = null;
                PropertyInfo property = null;
                for (Type t = target.GetType(); t != null && field == null && property == null; t = t.BaseType)
                {
                    BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    field = t.GetField(p.Name, flags);
                    property = field == null ? t.GetProperty(p.Name, flags) : null;
                }
                if (field != null)
                {
                    field.SetValue(target, convert(p.Value, field.FieldType, named));
                }
                else if (property != null && property.CanWrite)
                {
                    property.SetValue(target, convert(p.Value, property.PropertyType, named));
                }
                else
                {
                    throw new Exception("Prefab: " + target.GetType().Name + " has no member " + p.Name);
                }
            }
        }

        static float[] numbers(JsonElement e)
        {
            List<float> list = new List<float>();
            foreach (JsonElement n in e.EnumerateArray())
            {
                list.Add(n.GetSingle());
            }
            return list.ToArray();
        }

        static object convert(JsonElement v, Type t, Dictionary<string, GameObject> named)
        {
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t == typeof(float)) return v.GetSingle();
            if (t == typeof(int)) return v.GetInt32();
            if (t.IsEnum) return Enum.Parse(t, v.GetString());
            if (t == typeof(Vector2)) { float[] n = numbers(v); return new Vector2(n[0], n[1]); }
            if (t == typeof(Vector3)) { float[] n = numbers(v); return new Vector3(n[0], n[1], n[2]); }
            if (t.IsArray)
            {
                Array array = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray())
                {
                    array.SetValue(convert(item, t.GetElementType(), named), i++);
                }
                return array;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return reference(v.GetString(), t, named);
            }
            throw new Exception("Prefab: no value kind for a " + t.Name);
        }

        static Object reference(string value, Type t, Dictionary<string, GameObject> named)
        {
            string[] parts = value.Split(':');
            if (named.TryGetValue(parts[0], out GameObject go))
            {
                if (t == typeof(GameObject))
                {
                    return go;
                }
                if (typeof(Component).IsAssignableFrom(t))
                {
                    return go.GetComponent(parts.Length > 1 ? findType(parts[1]) : t);
                }
            }
            Object asset = Resources.Load(value, t);
            if (asset == null)
            {
                throw new Exception("Prefab: no object or resource " + value + " for a " + t.Name);
            }
            return asset;
        }
    }
}
