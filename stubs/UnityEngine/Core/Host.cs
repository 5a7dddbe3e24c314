// Host's control over the stand-in's frame loop (not Unity API): stepping frames, prefab state, reset, keys held; plus Unity's lifecycle calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<MonoBehaviour> invokers = new HashSet<MonoBehaviour>();
        internal static readonly List<(float at, Object obj)> delayedDestroys = new List<(float, Object)>();
        internal static int phase;

        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.frameCount++;
            Time.deltaTime = Time.unscaledDeltaTime = Time.fixedDeltaTime = deltaTime;
            // realtimeSinceStartup follows simulated time here rather than wall-clock time as in
            // Unity.
            Time.time += deltaTime; Time.fixedTime = Time.time; Time.unscaledTime = Time.time; Time.realtimeSinceStartup = Time.time; Time.timeSinceLevelLoad = Time.time;
            phase = 0; foreach (var b in Behaviours()) Lifecycle.EnsureStarted(b);
            // FixedUpdate and the Rigidbody step run exactly once per Step, using the frame's
            // deltaTime; Unity runs FixedUpdate zero or more times per frame at its own fixed
            // interval.
            phase = 1; foreach (var b in Behaviours()) Run(b, "FixedUpdate");
            foreach (var go in GameObject.all.ToArray())
                if (go.IsLive && go.activeInHierarchy) foreach (var c in go.components.ToArray()) if (c is Rigidbody rb) rb.Simulate(deltaTime);
            RunCoroutines();
            phase = 2; foreach (var b in Behaviours()) Run(b, "Update");
            foreach (var m in invokers.ToArray()) { if (Object.IsNull(m) || m.invokes.Count == 0) invokers.Remove(m); else if (m.isActiveAndEnabled) m.RunInvokes(); }
            RunCoroutines();
            phase = 3; foreach (var b in Behaviours()) Run(b, "LateUpdate");
            phase = 4; RunCoroutines();
            foreach (var d in delayedDestroys.Where(d => d.at <= Time.time + 1e-5f).ToArray()) { delayedDestroys.Remove(d); Object.Destroy(d.obj); }
            Input.previous = new HashSet<KeyCode>(Input.held);
            phase = 5;
        }

        static void Run(MonoBehaviour b, string method)
        {
            if (Object.IsNull(b) || !b.enabledField || !b.go.activeInHierarchy) return;
            Lifecycle.EnsureStarted(b);
            if (!Object.IsNull(b)) Lifecycle.Call(b, method);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in GameObject.all.ToArray())
                if (go.IsLive && go.activeInHierarchy)
                    foreach (var c in go.components) if (c is MonoBehaviour m && m.awoken && m.enabledField) list.Add(m);
            return list;
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (!c.done && (Object.IsNull(c.owner) || !c.owner.go.activeInHierarchy)) c.done = true;
                if (!c.done && c.Ready()) c.MoveNext();
            }
            coroutines.RemoveAll(c => c.done);
        }

        public static void AsPrefab(GameObject gameObject) => gameObject.transform.root.gameObject.prefab = true;
        public static GameObject CreatePrefab(string name) => new GameObject(name) { prefab = true };
        public static GameObject ClonePrefab(GameObject original, string name)
        {
            var go = Cloner.CopyHierarchy(original, new Dictionary<Object, Object>());
            go.prefab = true; go.name = name;
            return go;
        }
        public static void SetHeldKeys(params KeyCode[] keys) => Input.held = new HashSet<KeyCode>(keys);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 60f;
        /// <summary>
        /// A value set here lasts only until the next Step, which overwrites it with that frame's
        /// deltaTime; in Unity it sets the physics interval.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 1f / 60f;
        public static float fixedTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; } = 1f / 60f;
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsAbstract);
            return cache[(type, name)] = m;
        }

        internal static void Call(Object o, string name)
        {
            var m = Find(o.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return;
            try
            {
                var r = m.Invoke(o, null);
                if (r is IEnumerator e && o is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
        }

        internal static void Awaken(Component c)
        {
            if (c.awoken || Object.IsNull(c)) return;
            c.awoken = true;
            Call(c, "Awake");
            if (!Object.IsNull(c) && c is Behaviour b && b.enabledField && c.go.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void EnsureStarted(MonoBehaviour b)
        {
            if (b.started || !b.awoken) return;
            b.started = true;
            Call(b, "Start");
        }

        static IEnumerable<GameObject> Subtree(GameObject go) => new[] { go }.Concat(go.transform.children.ToArray().SelectMany(t => Subtree(t.gameObject)));

        internal static void Activate(GameObject root)
        {
            if (!root.IsLive) return;
            foreach (var go in Subtree(root).ToArray())
                if (go.activeInHierarchy) foreach (var c in go.components.ToArray()) Awaken(c);
        }

        internal static void ActiveChanged(GameObject root, bool active)
        {
            foreach (var go in Subtree(root).ToArray())
            {
                if (!go.activeSelf) continue;
                foreach (var c in go.components.ToArray())
                {
                    if (active) { if (!c.awoken) Awaken(c); else if (c is Behaviour b && b.enabledField) Call(c, "OnEnable"); }
                    else if (c.awoken && c is Behaviour b && b.enabledField) Call(c, "OnDisable");
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject root)
            {
                bool live = root.IsLive;
                var gos = Subtree(root).Reverse().ToArray();
                // As in Unity: every component's OnDisable and OnDestroy run while its siblings are still alive, then all are gone.
                var ending = gos.SelectMany(go => go.components.ToArray().Select(c => (c, active: live && go.activeInHierarchy))).ToArray();
                foreach (var (c, active) in ending) Finish(c, active);
                foreach (var (c, _) in ending) Gone(c);
                foreach (var go in gos)
                {
                    go.destroyed = true;
                    GameObject.all.Remove(go);
                }
                var p = root.transform.parent;
                if (p != null) { p.children.Remove(root.transform); root.transform.parent_ = null; }
            }
            else if (obj is Transform) { }
            else if (obj is Component c)
            {
                Finish(c, c.go.IsLive && c.go.activeInHierarchy);
                Gone(c);
                c.go.components.Remove(c);
            }
            else { if (obj is ScriptableObject) { Call(obj, "OnDisable"); Call(obj, "OnDestroy"); } obj.destroyed = true; }
        }

        static readonly HashSet<Component> finished = new HashSet<Component>();

        static void Finish(Component c, bool active)
        {
            if (c.destroyed || !finished.Add(c)) return;
            if (c.awoken && active && c is Behaviour b && b.enabledField) Call(c, "OnDisable");
            if (c.awoken) Call(c, "OnDestroy");
        }

        static void Gone(Component c)
        {
            finished.Remove(c);
            c.destroyed = true;
            if (c is MonoBehaviour m) { foreach (var co in m.coroutines) co.done = true; m.invokes.Clear(); }
        }
    }
}
