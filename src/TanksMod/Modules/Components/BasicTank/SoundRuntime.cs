/*
 * Plays the tank's engine and thruster loop sounds through Wwise. The engine loop starts on
 * enable, and each frame its pitch parameter follows the smoothed horizontal speed from
 * TankController. Both loops stop while the body is frozen, dead or riding a vehicle. A flag stops
 * the engine loop from being started twice, and destroying the object forces both loops to stop.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.BasicTank
{
    public class SoundRuntime : MonoBehaviour
    {
        public string engineSound = "Play_EngineLoopSound";
        public string thrusterLoopSound = "Play_ThrusterLoopSound";
        /// <summary>
        /// Used as the blend factor lerpSpeed * deltaTime; at 100 and 60 fps that is about 1.67,
        /// which Vector3.Lerp clamps to 1, so the velocity snaps to the target.
        /// </summary>
        public float lerpSpeed = 100.0f;
        public NetworkSoundEventDef crashImpactSFX = Sounds.crashImpactSound;
        public NetworkSoundEventDef horn = Sounds.horn1;
        private TankController tank;

        /// <summary>
        /// The playing id returned by Util.PlaySound, used later to stop the loop and to set its
        /// pitch.
        /// </summary>
        public uint engineSoundId;
        public float currentEnginePitch;
        private bool isPlayingEngineSound;
        public uint thrusterLoop;

        public Vector3 lerpedMoveVelocity;

        public void Play_ThrusterLoop()
        {
            thrusterLoop = Util.PlaySound(thrusterLoopSound, base.gameObject);
        }

        public void Stop_ThrusterLoop()
        {
            AkSoundEngine.StopPlayingID(thrusterLoop);
        }

        public void Play_EngineSound()
        {
            if (isPlayingEngineSound) return;
            engineSoundId = Util.PlaySound(engineSound, base.gameObject);
            isPlayingEngineSound = true;
        }

        public void Stop_EngineSound()
        {
            Stop_EngineSound(false);
        }

        /// <summary>
        /// With forceStop, a stop is sent even if the flag says nothing is playing; the flag is
        /// only cleared on the guarded path.
        /// </summary>
        public void Stop_EngineSound(bool forceStop)
        {
            if (forceStop) AkSoundEngine.StopPlayingID(engineSoundId);

            if (!isPlayingEngineSound) return;
            AkSoundEngine.StopPlayingID(engineSoundId);
            isPlayingEngineSound = false;
        }

        public void SetEngineSoundPitch(float pitch)
        {
            AkSoundEngine.SetRTPCValueByPlayingID("EngineLoopPitch", pitch, engineSoundId);
        }

        private void OnEnable()
        {
            Play_EngineSound();
        }

        private void Start()
        {
            tank = gameObject.GetComponent<TankController>();
        }

        /// <summary>
        /// The body counts as active when it is not frozen, is alive and has no current vehicle;
        /// tank is assigned in Start, and this branch reads its velocity.
        /// </summary>
        private void Update()
        {
            var healthComponent = transform.GetComponent<HealthComponent>();
            if (!healthComponent.isInFrozenState && healthComponent.alive && gameObject.GetComponent<CharacterBody>().currentVehicle == null)
            {
                // Drops the vertical part of the velocity, so jumping or falling does not change
                // the pitch.
                Vector3 _worldVelocity = new Vector3(tank.generatedVelocity.x, 0f,  tank.generatedVelocity.z);
                lerpedMoveVelocity = Vector3.Lerp(lerpedMoveVelocity, _worldVelocity, lerpSpeed * Time.deltaTime);
                Play_EngineSound();
                // The pitch is the speed times 10, so a horizontal speed of 5 gives a value of 50.
                SetEngineSoundPitch(lerpedMoveVelocity.magnitude * 10f);
            }
            else
            {
                Stop_EngineSound();
                Stop_ThrusterLoop();
            }
        }

        public void PerformThrusterLoopSound(bool play)
        {
            if (play)
            {
                Play_ThrusterLoop();
            }
            else
            {
                Stop_ThrusterLoop();
            }
        }

        void OnDisable()
        {
            Stop_EngineSound();
        }

        void OnDestroy()
        {
            Stop_EngineSound(true);
            Stop_ThrusterLoop();
        }
    }
}
