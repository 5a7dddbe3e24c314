// Stand-in for UnityEngine's Resources: each path gives one blank object of the asked type, made on first request.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>
        /// Unlike Unity, which returns null when nothing is at the path, here any non-empty path
        /// gives a blank asset; when no type is asked for, that asset is a GameObject.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (loaded.TryGetValue(path, out var o) && o && systemTypeInstance.IsInstanceOfType(o)) return o;
            var name = path.Substring(path.LastIndexOf('/') + 1);
            return loaded[path] = BlankAsset.Make(systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance, name);
        }
    }

    // Blank assets of any Unity type: prefab-state GameObjects, ScriptableObject instances, 1x1 textures, empty materials and meshes.
    public static class BlankAsset
    {
        public static Object Make(Type type, string name)
        {
            Object o;
            if (type == typeof(GameObject)) return Host.CreatePrefab(name);
            if (typeof(Component).IsAssignableFrom(type)) { var go = Host.CreatePrefab(name); return go.GetComponent(type) ?? go.AddComponent(type); }
            if (typeof(ScriptableObject).IsAssignableFrom(type)) o = ScriptableObject.CreateInstance(type);
            else if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D(1, 1);
            else if (type == typeof(Material)) o = new Material(Shader.Find("Standard"));
            else if (type == typeof(Sprite)) o = Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
            else if (type.IsAbstract) return null;
            else o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }
}
