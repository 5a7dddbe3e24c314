/*
 * Plays three lobby sound cues on this object and keeps each returned playing ID, so all three can
 * be stopped when the component is disabled or destroyed.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components
{
    public class TankLobbyAnimation : MonoBehaviour
    {
        /// <summary>
        /// Each ID field holds only the most recent play of its cue; an earlier play of the same
        /// cue is overwritten and is not stopped.
        /// </summary>
        uint liftAtTop;
        public void Play_GarageDoorOpening()
        {
            garageDoorOpening = Util.PlaySound("Play_GarageDoorOpening", gameObject);
        }
        public void Play_Lifting()
        {
            lifting = Util.PlaySound("Play_Lifting", gameObject);
        }
        public void Play_LiftAtTop()
        {
            liftAtTop = Util.PlaySound("Play_LiftAtTop", gameObject);
        }

        private void OnDisable()
        {
            StopAllPlayingSounds();
        }

        private void OnDestroy()
        {
            StopAllPlayingSounds();
        }

        private void StopAllPlayingSounds()
        {
            AkSoundEngine.StopPlayingID(liftAtTop);
            AkSoundEngine.StopPlayingID(lifting);
            AkSoundEngine.StopPlayingID(garageDoorOpening);
        }

        uint lifting;
        uint garageDoorOpening;

    }
}
