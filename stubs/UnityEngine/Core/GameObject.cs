// Stand-in for UnityEngine's GameObject: components, hierarchy activity, tags, layers and Find.
using System;
using System.Reflection;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool activeSelfField = true;
        Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform), true) { }
        internal GameObject(string name, Type transformType, bool _)
        {
            this.name = name;
            tr = (Transform)Activator.CreateInstance(transformType, true);
            tr.go = this; this.components.Add(tr);
            all.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        /// <summary>
        /// Any int is stored; Unity accepts only layers 0 to 31 and reports an error for other
        /// values.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted; Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        internal bool IsLive => !destroyed && !tr.root.gameObject.prefab;

        public bool activeSelf { get => activeSelfField; internal set => activeSelfField = value; }
        public bool activeInHierarchy => activeSelfField && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (value == activeSelfField) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was != activeInHierarchy && IsLive) Lifecycle.ActiveChanged(this, value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(tr)) return tr;
                var nt = (Transform)Activator.CreateInstance(type, true);
                nt.go = this; nt.CopyFrom(tr);
                components[components.IndexOf(tr)] = nt; tr.destroyed = true; tr = nt;
                return nt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this; components.Add(c);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && f.GetValue(c) == null && Serialized(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            if (IsLive && activeInHierarchy) Lifecycle.Awaken(c);
            return c;
        }

        static bool Serialized(Type t) => t.IsClass && t.IsSerializable && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(System.Collections.IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;

        public T GetComponent<T>() => tr.GetComponent<T>();
        public Component GetComponent(Type type) => tr.GetComponent(type);
        public T[] GetComponents<T>() => tr.GetComponents<T>();
        public Component[] GetComponents(Type type) => tr.GetComponents(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => tr.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => tr.GetComponentsInChildren<T>(includeInactive);

        public static GameObject Find(string name)
        {
            foreach (var go in all.ToArray())
                if (go.IsLive && go.activeInHierarchy && (go.name == name || (name.Contains("/") && go.tr.parent == null && go.tr.Find(name.Substring(name.IndexOf('/') + 1)) != null && name.StartsWith(go.name + "/"))))
                    return go.name == name ? go : go.tr.Find(name.Substring(name.IndexOf('/') + 1)).gameObject;
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
