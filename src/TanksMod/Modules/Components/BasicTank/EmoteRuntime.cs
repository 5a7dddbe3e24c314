/*
 * Lets the owning player toggle a dance emote with a configured key, tells clients the state, and
 * starts or stops music and animation when the state changes. isPlayingEmote holds the requested
 * state and _isPlayingEmote the applied one. Comparing the two means the sound and animation start
 * or stop once per change rather than every frame.
 */
using UnityEngine;
using UnityEngine.Networking;
using R2API.Networking;
using R2API.Networking.Interfaces;
using RoR2;
using TanksMod.Modules.Networking;

namespace TanksMod.Modules.Components.BasicTank
{
    public class EmoteRuntime : NetworkBehaviour
    {
        public CharacterBody body;

        private Animator animator;

        public bool isPlayingEmote;
        private bool _isPlayingEmote;

        uint music;

        //Synchronized with the animation
        int musicBeatCount = 2;

        float musicBPM = 180;

        float secondsPerBeat;

        void Awake()
        {
            this.body = GetComponent<CharacterBody>();
            this.animator = this.body.modelLocator.modelTransform.GetComponent<Animator>();
        }

        void Start()
        {
            secondsPerBeat = 60 / this.musicBPM;
        }

        void Update()
        {
            if (base.hasAuthority)
            {
                if (Config.GetKeyInput(Config.emoteKey))
                {
                    isPlayingEmote = !isPlayingEmote;
                }

                // This is sent on every frame while this object has authority, not only when the
                // key toggles, so clients keep receiving the current state.
                new SyncEmoteToggleNetworkRequest(this.body.netId, isPlayingEmote).Send(R2API.Networking.NetworkDestination.Clients);
            }

            if (isPlayingEmote)
            {
                if (!_isPlayingEmote)
                {
                    music = Util.PlaySound(Modules.Sounds.music1.eventName, this.gameObject);

                    // Speed is chosen so that one second of clip lasts musicBeatCount beats. At
                    // 180 BPM, secondsPerBeat is 60/180 ≈ 0.333 s, and two beats take 0.667 s, so
                    // the speed is 1.5.
                    float animationSpeed = 1 / (musicBeatCount * secondsPerBeat);

                    animator.speed = animationSpeed;
                    animator.Play("Tank_Emote_Dancing");

                    _isPlayingEmote = true;
                }
            }
            else
            {
                if (_isPlayingEmote)
                {
                    animator.Play("Idle");
                    // music holds the playing ID returned by Util.PlaySound, so this stops that
                    // exact sound instance.
                    AkSoundEngine.StopPlayingID(music);

                    _isPlayingEmote = false;
                }
            }
        }
    }
}
