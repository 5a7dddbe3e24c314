/*
 * Runs when a tank body dies. It ragdolls the model and schedules the ragdoll, its bones and the
 * model itself for destruction. It then turns the death-effect child on, turns the dust child off
 * and plays the death sound. The model is hidden when the special skill is Self_Destruct and the
 * controller's sd_suicide flag is set. On the server, the body object is destroyed once the state
 * has run for more than 4 seconds.
 */
using RoR2;
using System;
using TanksMod.Modules.Components.BasicTank;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.States
{
    class DeathState : EntityStates.GenericCharacterDeath
    {
        public override void OnEnter()
        {
            TankController tc = base.GetComponent<TankController>();
            base.OnEnter();
            // The ragdoll gets a 3-unit upward push added to the motor's velocity at death, so a
            // velocity of (5,0,0) gives (5,3,0).
            Vector3 ragdollVelocity = Vector3.up * 3f;
            if (base.characterMotor)
            {
                ragdollVelocity += base.characterMotor.velocity;
            }
            if (base.cachedModelTransform)
            {
                RagdollController ragdoll = base.cachedModelTransform.GetComponent<RagdollController>();
                if (ragdoll)
                {

                    ragdoll.BeginRagdoll(ragdollVelocity);
                    foreach (Transform t in ragdoll.bones)
                    {
                        // The bones and the ragdoll object go after 10 seconds, and the 25-second
                        // DestroyOnTimer below removes the model later.
                        UnityEngine.Object.Destroy(t.gameObject, 10f);
                    }
                    UnityEngine.Object.Destroy(ragdoll.gameObject, 10f);
                }
            }
            var destroyOnTimer = base.modelLocator.modelTransform.gameObject.AddComponent<DestroyOnTimer>();
            destroyOnTimer.duration = 25f;

            if (base.FindModelChild("DeathEffects")) base.FindModelChild("DeathEffects").gameObject.SetActive(true);
            if (base.FindModelChild("CrashDust")) base.FindModelChild("CrashDust").gameObject.SetActive(false);
            Util.PlaySound("Play_DeathSound", base.gameObject);

            if (base.skillLocator.special.skillDef.skillName.Equals("Self_Destruct") && tc.sd_suicide)
            {
                base.modelLocator.modelTransform.gameObject.SetActive(false);
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (NetworkServer.active)
            {
                // Only the server destroys the body, and only after the state's age passes 4
                // seconds.
                if (base.fixedAge > 4f)
                {
                    base.characterMotor.enabled = false;
                    Destroy(this.gameObject);
                }
            }
        }

        /// <summary>
        /// Death priority means only an interrupt of at least Death priority can replace this
        /// state.
        /// </summary>
        public override EntityStates.InterruptPriority GetMinimumInterruptPriority()
        {
            return EntityStates.InterruptPriority.Death;
        }
    }
}
