// Stand-in for the copying that the Unity engine's Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Copies a GameObject with its children and components. A field that points into the
    /// original's hierarchy points at the copy, in lists and arrays too; lists and arrays are new;
    /// everything else is copied as it is.</summary>
    static class Cloner
    {
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, null, map);
            // Copies every instance field, private ones too, unless marked NonSerialized; Unity's
            // Instantiate copies only the fields it serializes.
            foreach (var (from, to) in map.Where(p => p.Key is Component).ToList())
                for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute)))
                            f.SetValue(to, Map(f.GetValue(from), map));
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            if (!original.activeSelf)
                g.SetActive(false);
            g.transform.parent = parent;
            map[original] = g;
            map[original.transform] = g.transform;
            foreach (Component c in original.components.Skip(1))
                map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, g.transform, map);
            return g;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                        array.SetValue(Map(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        newList.Add(Map(item, map));
                    return newList;
                default:
                    // Other references stay shared with the original here, whereas Unity gives the
                    // copy its own instance of a Serializable class field.
                    return value;
            }
        }
    }
}
