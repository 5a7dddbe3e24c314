// Stand-in for UnityEngine's Animator: speed and the state played are stored; nothing is animated, but a playing clip sends its events.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    // Stepped as the host steps scripts: the controller's first clip is its default state, playing from enabling; a playing clip sends each event its time passes to this object's components.
    public class Animator : MonoBehaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        // Runtime values belong to this instance only (a copy made by Instantiate starts afresh, as in Unity).
        class State
        {
            public Dictionary<int, string> playing = new Dictionary<int, string>();
            public float clipTime;
        }
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Animator, State> states = new System.Runtime.CompilerServices.ConditionalWeakTable<Animator, State>();
        State st => states.GetOrCreateValue(this);
        Dictionary<int, string> playing => st.playing;

        // The state last started on a layer (-1 and 0 name the base layer).
        public string CurrentState(int layer = 0) => playing.TryGetValue(Mathf.Max(layer, 0), out var s) ? s : null;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { playing[Mathf.Max(layer, 0)] = stateName; if (layer <= 0) st.clipTime = 0f; }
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
    }
}
