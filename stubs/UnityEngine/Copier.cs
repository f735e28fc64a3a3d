// Stand-in for the Unity engine: Object.Instantiate. Copies the hierarchy, copies each component's
// serialized fields (public or [SerializeField]) and points every reference into the copied
// hierarchy at the copy, then wakes the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Copier
    {
        private static readonly Assembly EngineAssembly = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (!copy.isPrefab && !Engine.building) Engine.WakeTree(copy);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            if (source.transform is RectTransform rt)
            {
                RectTransform crt = (RectTransform)copy.AddComponent(typeof(RectTransform));
                crt.sizeDelta = rt.sizeDelta;
                crt.anchorMin = rt.anchorMin;
                crt.anchorMax = rt.anchorMax;
                crt.pivot = rt.pivot;
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            map[source.transform] = copy.transform;
            copy.activeSelfValue = source.activeSelfValue;
            copy.layer = source.layer;
            copy.tag = source.tag;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponentInternal(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        private static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (f.DeclaringType.Assembly == EngineAssembly) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        private static void CopyFields(Component source, Component target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "started" || !Serialized(f)) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
            }
        }

        internal static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum) return value;
            // Unity does not serialize delegate fields, so its copy keeps the field's initial
            // value, but here a delegate whose target is in the copied hierarchy is rebound to the
            // matching copy and any other delegate is shared.
            if (value is Delegate d)
            {
                if (d.Target is Object owner && map.TryGetValue(owner, out object newOwner))
                    return Delegate.CreateDelegate(d.GetType(), newOwner, d.Method);
                return d;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsValueType && type.Assembly == EngineAssembly) return value;
            // Other reference types from the core library, such as a Dictionary, are not
            // serialized by Unity, which leaves the copy's field at its initial value, but here
            // the copy shares the original's object.
            if (type.Assembly == typeof(object).Assembly) return value;
            if (type.IsValueType || type.IsDefined(typeof(SerializableAttribute)) || type.Assembly == EngineAssembly)
            {
                object copy = type.IsValueType ? Activator.CreateInstance(type) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsStatic) f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }
}
