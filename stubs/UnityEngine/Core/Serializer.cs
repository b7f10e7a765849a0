// Stand-in of the Unity engine: what Unity's serializer does for components (default filling, Instantiate's deep copy) (plain stand-in, not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        /// <summary>
        /// Nested serializable classes are cut off at seven levels here; Unity's serializer stops
        /// at ten.
        /// </summary>
        const int MaxDepth = 7;
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> plans = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engine = typeof(Object).Assembly;

        /// Engine components (Renderer, Camera...) keep native state: all their fields are copied.
        static bool IsBuiltIn(Type t) => t.Assembly == engine && typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t);

        static FieldInfo[] Plan(Type type)
        {
            if (plans.TryGetValue(type, out var plan)) return plan;
            var list = new List<FieldInfo>();
            bool builtIn = IsBuiltIn(type);
            for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Flags))
                    if (!f.IsInitOnly && (builtIn || (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && CanSerialize(f.FieldType, true))))
                        list.Add(f);
            return plans[type] = list.ToArray();
        }

        static bool IsUserSerializable(Type t) =>
            (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly
            && !(t.Namespace ?? "").StartsWith("System") && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t);

        static readonly Dictionary<Type, bool> classes = new Dictionary<Type, bool>();
        static bool IsSerializableClass(Type t)
        {
            if (!classes.TryGetValue(t, out bool ok))
                classes[t] = ok = t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && IsUserSerializable(t)
                    && t.GetConstructor(Flags & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;
            return ok;
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool CanSerialize(Type t, bool collections)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return collections && t.GetArrayRank() == 1 && CanSerialize(t.GetElementType(), false);
            if (IsList(t)) return collections && CanSerialize(t.GetGenericArguments()[0], false);
            if (t.IsValueType) return t.Assembly == engine || IsUserSerializable(t);
            return IsSerializableClass(t);
        }

        static object NewEmpty(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (IsList(t)) return Activator.CreateInstance(t);
            if (depth >= MaxDepth || !IsSerializableClass(t)) return null;
            var o = Activator.CreateInstance(t, true);
            Fill(o, depth + 1);
            return o;
        }

        /// Null serialized strings, lists, arrays and [Serializable] class instances get an empty value, as after Unity's deserialization.
        internal static void Fill(object target) { if (!IsBuiltIn(target.GetType())) Fill(target, 0); }
        static void Fill(object target, int depth)
        {
            foreach (var f in Plan(target.GetType()))
            {
                var v = f.GetValue(target);
                if (v == null) { if ((v = NewEmpty(f.FieldType, depth)) != null) f.SetValue(target, v); }
                else if (depth < MaxDepth && !f.FieldType.IsValueType && IsSerializableClass(v.GetType())) Fill(v, depth + 1);
            }
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                // A struct is copied as one value, so a list or class instance inside a
                // serializable struct stays shared between original and clone; Unity's copy gives
                // the clone its own.
                case ValueType _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map, depth), i);
                    return arr;
            }
            var t = v.GetType();
            if (IsList(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) list.Add(Copy(e, map, depth));
                return list;
            }
            if (!IsSerializableClass(t)) return v;
            if (depth >= MaxDepth) return null;
            var copy = Activator.CreateInstance(t, true);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            bool builtIn = IsBuiltIn(src.GetType());
            foreach (var f in Plan(src.GetType()))
                f.SetValue(dst, Copy(f.GetValue(src), map, depth) ?? (builtIn ? null : NewEmpty(f.FieldType, depth)));
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.BeginDefer();
            try
            {
                var root = CloneTree(src, null, map);
                root.name = src.name + "(Clone)";
                root.transform.localPosition = position ?? src.transform.position;
                root.transform.localRotation = rotation ?? src.transform.rotation;
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
            }
            finally { Engine.EndDefer(); }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.active = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.CopyLocal(src.transform);
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = go.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                map[c] = copy;
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }
    }
}
