// Stand-in for UnityEngine.SceneManagement: the active scene by name; loading a scene only switches the name and raises the events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal int handle;
        internal string sceneName;
        public string name => sceneName ?? "";
        public bool IsValid() => handle != 0;
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object other) => other is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        static readonly List<string> names = new List<string>();
        static Scene active = Make("title");
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        static Scene Make(string name)
        {
            int i = names.IndexOf(name);
            if (i < 0) { names.Add(name); i = names.Count - 1; }
            return new Scene { handle = i + 1, sceneName = name };
        }
        public static Scene GetActiveScene() => active;
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid()) return false;
            var old = active;
            active = scene;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }
        // Switches to the named scene: the old one is unloaded, the new one loaded and made active (no objects are loaded or destroyed).
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var old = active;
            var scene = Make(sceneName);
            if (mode == LoadSceneMode.Single) sceneUnloaded?.Invoke(old);
            sceneLoaded?.Invoke(scene, mode);
            if (mode == LoadSceneMode.Single) SetActiveScene(scene);
        }
    }
}
