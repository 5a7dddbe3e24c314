// Stand-in for UnityEngine's Object: names, ids, Unity's null, Instantiate, Destroy and Find over live objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [Flags] public enum HideFlags { None = 0 }

    public class Object
    {
        static int nextId;
        int id = ++nextId;
        internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }
        public HideFlags hideFlags { get; set; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => id;

        internal static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, null, null);

        static T Clone<T>(T original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // This is a shallow copy, so reference-typed fields stay shared with the original;
                // Unity instead gives the copy its own serialized data.
                var copy = (Object)original.MemberwiseClone();
                copy.id = ++nextId; copy.destroyed = false; copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>();
            var go = Cloner.CopyHierarchy(srcGo, map);
            go.name = srcGo.name + "(Clone)";
            var t = go.transform;
            if (parent != null)
            {
                if (worldStays) { var p = srcGo.transform.position; var r = srcGo.transform.rotation; t.SetParent(parent, false); t.position = p; t.rotation = r; }
                else t.SetParent(parent, false);
            }
            if (pos.HasValue) t.position = pos.Value;
            if (rot.HasValue) t.rotation = rot.Value;
            Lifecycle.Activate(go);
            return original is GameObject ? (T)(Object)go : (T)map[original];
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) { Host.delayedDestroys.Add((Time.time + t, obj)); return; }
            // Destruction happens at once here, including OnDisable and OnDestroy; Unity's Destroy
            // defers it to the end of the current frame, so the object is still usable until then.
            Lifecycle.DestroyNow(obj);
        }
        public static void DestroyImmediate(Object obj) => Destroy(obj, 0f);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type) => FindObjectsOfType(type, false);
        /// <summary>
        /// Only scene GameObjects and their components are searched, so ScriptableObject instances
        /// are never returned; Unity's FindObjectsOfType returns them too.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            var result = new List<Object>();
            foreach (var go in GameObject.all.ToArray())
            {
                if (!go.IsLive || !(includeInactive || go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour b) || b.enabled)) result.Add(c);
            }
            return result.ToArray();
        }
    }

    static class Cloner
    {
        internal static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<(Component, Component)>();
            var root = CopyObjects(src, null, map, pairs);
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            return root;
        }

        static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform.GetType(), true);
            go.activeSelf = src.activeSelf; go.layer = src.layer; go.tag = src.tag; go.hideFlags = src.hideFlags;
            map[src] = go; map[src.transform] = go.transform;
            var t = go.transform;
            if (parent != null) { t.parent_ = parent; parent.children.Add(t); }
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            if (src.transform.GetType() != typeof(Transform)) pairs.Add((src.transform, t));
            foreach (var c in src.components)
            {
                if (c is Transform || Object.IsNull(c)) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go; go.components.Add(n); map[c] = n; pairs.Add((c, n));
                if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabledField;
            }
            foreach (var child in src.transform.children.ToArray()) CopyObjects(child.gameObject, t, map, pairs);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            // Every instance field is gathered, private and non-serialized ones included (only
            // delegates are skipped), so clones keep runtime state; Unity's Instantiate copies
            // only serialized fields and leaves the others at their defaults.
            for (var t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
                foreach (var fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(fi.FieldType)) list.Add(fi);
            return fieldCache[type] = list.ToArray();
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
        }

        static readonly Dictionary<Type, bool> plain = new Dictionary<Type, bool>();
        static bool IsPlain(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsPointer) return true;
            if (!t.IsValueType) return false;
            if (plain.TryGetValue(t, out var p)) return p;
            plain[t] = true;
            return plain[t] = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).All(f => IsPlain(f.FieldType));
        }

        internal static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (IsPlain(t) || depth > 6) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) nl.Add(CloneValue(e, map, depth + 1));
                return nl;
            }
            if (t.IsValueType || (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null && !(v is IEnumerable)))
            {
                object copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(copy, CloneValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }
    }
}
