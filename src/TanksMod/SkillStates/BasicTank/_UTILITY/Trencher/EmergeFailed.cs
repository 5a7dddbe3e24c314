/*
 * Cleans up after a burrow that could not continue: it stops the digging loop and particles, snaps
 * ROOT back to rest and, on the authority, returns straight to the main state.
 */
using RoR2;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.BasicTank._UTILITY.Trencher
{
    class EmergeFailed : BasicSkillBase
    {
        public uint loop;

        public override void OnEnter()
        {
            base.OnEnter();

            AkSoundEngine.StopPlayingID(loop);

            //reset model location update
            SetRootPosition(Vector3.zero);
            SetRootScale(Vector3.one);
            SetRootExtraRotation(Vector3.zero);

            FindModelChild("DiggingRockEffects").GetComponent<ParticleSystem>().Stop();
            FindModelChild("DiggingDustEffects").GetComponent<ParticleSystem>().Stop();

            if (isAuthority) outer.SetNextStateToMain();
        }
    }
}
