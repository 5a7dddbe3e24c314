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
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;

        static IEnumerable<Component> Live(GameObject g) => g.components.Where(c => !IsNull(c));
        public T GetComponent<T>() { foreach (var c in Live(go)) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) => Live(go).FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => Live(go).FirstOrDefault(c => c.GetType().Name == type || c.GetType().FullName == type);
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public bool TryGetComponent(Type type, out Component component) { component = GetComponent(type); return component != null; }
        public T[] GetComponents<T>() => Live(go).OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => Live(go).Where(type.IsInstanceOfType).ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        static IEnumerable<GameObject> Descendants(Transform t, bool inactive)
        {
            if (!inactive && !t.gameObject.activeInHierarchy) yield break;
            yield return t.gameObject;
            foreach (var c in t.children.ToArray()) foreach (var g in Descendants(c, inactive)) yield return g;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Descendants(transform, includeInactive).SelectMany(Live).OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Descendants(transform, includeInactive).SelectMany(Live).Where(type.IsInstanceOfType).ToArray();
        public T GetComponentInParent<T>() => GetComponentsInParent<T>(true).FirstOrDefault();
        public T GetComponentInParent<T>(bool includeInactive) => GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            for (var t = transform; t != null; t = t.parent) r.AddRange(Live(t.gameObject).OfType<T>());
            return r.ToArray();
        }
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
        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            coroutines.Add(c); Host.coroutines.Add(c);
            c.MoveNext();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Lifecycle.Find(GetType(), methodName).Invoke(this, null));
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in coroutines) if (c.root == routine) c.done = true; }
        public void StopCoroutine(string methodName) { }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }

        public void Invoke(string methodName, float time) { invokes.Add((methodName, Time.time + time, -1f)); Host.invokers.Add(this); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add((methodName, Time.time + time, repeatRate)); Host.invokers.Add(this); }
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
        public bool IsInvoking(string methodName) => invokes.Any(i => i.method == methodName);
        public bool IsInvoking() => invokes.Count > 0;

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

        public static void print(object message) => Debug.Log(message);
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
        public static ScriptableObject CreateInstance(string className) => CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));
    }
}
