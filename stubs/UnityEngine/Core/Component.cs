// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: lookups, enabled state, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public bool CompareTag(string t) => go.tag == t;

        static IEnumerable<Component> Live(GameObject g) => g.components.Where(c => !IsNull(c));
        public T GetComponent<T>() { foreach (var c in Live(go)) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) => Live(go).FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => Live(go).OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => Live(go).Where(type.IsInstanceOfType).ToArray();

        static IEnumerable<GameObject> Descendants(Transform t, bool inactive)
        {
            if (!inactive && !t.gameObject.activeInHierarchy) yield break;
            yield return t.gameObject;
            foreach (var c in t.children.ToArray()) foreach (var g in Descendants(c, inactive)) yield return g;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Descendants(transform, includeInactive).SelectMany(Live).OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        /// <summary>
        /// Inactive parents are searched here, whereas Unity's GetComponentInParent with no
        /// argument skips inactive objects.
        /// </summary>
        public T GetComponentInParent<T>() => GetComponentsInParent<T>(true).FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            // includeInactive is ignored, so inactive parents always count; Unity leaves them out
            // unless it is true.
            for (var t = transform; t != null; t = t.parent) r.AddRange(Live(t.gameObject).OfType<T>());
            return r.ToArray();
        }
        /// <summary>
        /// The options argument is ignored, so a message that no component answers is simply
        /// dropped; in Unity, RequireReceiver logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var c in Live(go).ToArray())
            {
                var m = Lifecycle.Find(c.GetType(), methodName);
                if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (value == enabledField) return;
                enabledField = value;
                if (awoken && !IsNull(this) && go.IsLive && go.activeInHierarchy) Lifecycle.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => enabledField && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<(string method, float at, float repeat)> invokes = new List<(string, float, float)>();

        /// <summary>
        /// The coroutine starts even when the GameObject is inactive; Unity refuses to start it in
        /// that case and reports an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            coroutines.Add(c); Host.coroutines.Add(c);
            c.MoveNext();
            return c;
        }

        internal void RunInvokes()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                var (m, at, rep) = invokes[i];
                if (Time.time + 1e-5f < at) continue;
                if (rep >= 0f) invokes[i] = (m, at + Mathf.Max(rep, 1e-4f), rep); else invokes.RemoveAt(i--);
                Lifecycle.Find(GetType(), m)?.Invoke(this, null);
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Lifecycle.Call(so, "Awake"); Lifecycle.Call(so, "OnEnable");
            return so;
        }
    }
}
