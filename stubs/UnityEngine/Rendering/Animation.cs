// Stand-in for UnityEngine's Animator: parameters, layer weights, speed and the state played are stored; nothing is animated, but a playing clip sends its events.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        public float length = 1f, frameRate = 60f;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
    }

    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime, length, speed;
        public int shortNameHash, fullPathHash;
        public bool IsName(string name) => stateName == name;
        public bool IsTag(string tag) => false;
    }

    // Stepped as the host steps scripts: the controller's first clip is its default state, playing from enabling; a playing clip sends each event its time passes to this object's components.
    public class Animator : MonoBehaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;
        // Runtime values belong to this instance only (a copy made by Instantiate starts afresh, as in Unity).
        class State
        {
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, bool> bools = new Dictionary<string, bool>();
            public Dictionary<int, float> layerWeights = new Dictionary<int, float>();
            public List<string> layers = new List<string> { "Base Layer" };
            public Dictionary<int, string> playing = new Dictionary<int, string>();
            public float clipTime;
        }
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Animator, State> states = new System.Runtime.CompilerServices.ConditionalWeakTable<Animator, State>();
        State st => states.GetOrCreateValue(this);
        Dictionary<string, float> floats => st.floats;
        Dictionary<string, int> ints => st.ints;
        Dictionary<string, bool> bools => st.bools;
        Dictionary<int, float> layerWeights => st.layerWeights;
        List<string> layers => st.layers;
        Dictionary<int, string> playing => st.playing;

        public static int StringToHash(string name) => name.GetHashCode();
        public bool isInitialized => runtimeAnimatorController != null;
        public int layerCount => layers.Count;
        // The state last started on a layer (-1 and 0 name the base layer).
        public string CurrentState(int layer = 0) => playing.TryGetValue(Mathf.Max(layer, 0), out var s) ? s : null;

        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetTrigger(string name) => bools[name] = true;
        public void ResetTrigger(string name) => bools[name] = false;

        public int GetLayerIndex(string layerName)
        {
            int i = layers.IndexOf(layerName);
            if (i < 0) { layers.Add(layerName); i = layers.Count - 1; }
            return i;
        }
        public string GetLayerName(int layerIndex) => layerIndex >= 0 && layerIndex < layers.Count ? layers[layerIndex] : null;
        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => layerWeights.TryGetValue(layerIndex, out var w) ? w : layerIndex == 0 ? 1f : 0f;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { playing[Mathf.Max(layer, 0)] = stateName; if (layer <= 0) st.clipTime = 0f; }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f) => Play(stateName, layer);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) => Play(stateName, layer);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var s = CurrentState(layerIndex);
            return new AnimatorStateInfo { stateName = s, speed = speed, length = 1f, shortNameHash = s == null ? 0 : StringToHash(s), fullPathHash = s == null ? 0 : StringToHash(s) };
        }
        public void Update(float deltaTime)
        {
            var clips = runtimeAnimatorController ? runtimeAnimatorController.animationClips : new AnimationClip[0];
            var clip = System.Array.Find(clips, c => c && c.name == CurrentState());
            float from = st.clipTime;
            st.clipTime += deltaTime * speed;
            if (clip) foreach (var e in clip.events) if (e.time >= from - 1e-4f && e.time < st.clipTime - 1e-4f) SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
        }
        void OnEnable() { if (CurrentState() == null && runtimeAnimatorController && runtimeAnimatorController.animationClips.Length > 0) Play(runtimeAnimatorController.animationClips[0].name); }
        void LateUpdate() => Update(Time.deltaTime);
        public void Rebind() { floats.Clear(); ints.Clear(); bools.Clear(); playing.Clear(); }
    }
}
