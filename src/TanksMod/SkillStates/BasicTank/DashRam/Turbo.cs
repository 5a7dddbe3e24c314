/*
 * Runs a fuel-draining ram that lasts as long as the utility key is held. Entering with any fuel
 * starts a looping thruster sound and visuals and builds a "DashRam" OverlapAttack whose damage
 * scales with move speed. On the authority, each FixedUpdate either steers the grounded tank at
 * 2.5 times its move speed or nudges it forward in the air, drains fuel, and tries the ram attack.
 * A successful hit refunds fuel for each victim and starts a 0.25 s cooldown before the next hit;
 * the ignore list is cleared every tick so the same target can be struck again. Releasing the key
 * or running out of fuel returns to the main state, and OnExit stops the loop sound and effects.
 */
using EntityStates;
using RoR2;
using System.Collections.Generic;
using System;
using UnityEngine;
using TanksMod.Modules;
using RoR2.Orbs;
using UnityEngine.Networking;
using R2API.Networking;
using R2API.Networking.Interfaces;
using RoR2.Navigation;
using RoR2.Projectile;
using RoR2.Audio;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.BasicTank._BASE;

namespace TanksMod.SkillStates.BasicTank.DashRam
{
    internal class Turbo : BasicSkillBase
    {
        /// <summary>
        /// Multiplies moveSpeedStat for the steered ground speed; for example, a move speed of 7
        /// gives 17.5.
        /// </summary>
        public static float speedMultiplier = 2.5f;

        /// <summary>
        /// Minimum gap, in seconds, between successful ram hits.
        /// </summary>
        public static float suspendedTime = 0.25f;

        private OverlapAttack ramAttack;
        public Vector3 previousDirection;

        /// <summary>
        /// Sound playing ID from Util.PlaySound. OnExit stops this exact ID.
        /// </summary>
        public uint thrusterLoop;

        /// <summary>
        /// Counts down from suspendedTime after each hit. Ram attacks are allowed only when it is
        /// at or below zero.
        /// </summary>
        public float currentSuspendedTime;

        public override void OnEnter()
        {
	    VisualRuntime VisualRuntime = base.characterBody.GetComponent<VisualRuntime>();
            base.OnEnter();
            GameObject rootObject = base.modelLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ROOT").gameObject;
            previousDirection = Vector3.Cross(rootObject.transform.right, Vector3.up);
            // The state is entered even with no fuel, but the attack is only built, and the
            // effects only started, when some fuel remains.
            if (controller.CurrentFuel() > 0f)
            {
                Util.PlaySound("Play_ThrusterSound", base.gameObject);
                thrusterLoop = Util.PlaySound("Play_ThrusterLoopSound", base.gameObject);
                VisualRuntime.GroundThrusterEffects(true, true);
                SetupRamAttackHitbox();
                if (isAuthority)
                {
                    EffectManager.SimpleEffect(Assets.smokeRingVertical, base.gameObject.transform.position, FindModelChild("ROOT").transform.rotation, true);
                }
            }
        }

        public void SetupRamAttackHitbox()
        {
            HitBoxGroup hitBoxGroup = null;
            Transform modelTransform = GetModelTransform();
            if (modelTransform)
            {
                hitBoxGroup = Array.Find(modelTransform.GetComponents<HitBoxGroup>(), (HitBoxGroup element) => element.groupName == "DashRam");
            }
            ramAttack = new OverlapAttack();
            ramAttack.damageType = DamageType.Generic;
            ramAttack.attacker = gameObject;
            ramAttack.inflictor = gameObject;
            ramAttack.teamIndex = GetTeam();
            // Damage grows with move speed. With damageStat 12 and moveSpeed 7, it is 3.5 × 12 ×
            // 0.7 = 29.4, fixed for the whole state.
            ramAttack.damage = 3.5f * damageStat * (moveSpeedStat * 0.1f);
            ramAttack.procCoefficient = 1f;
            ramAttack.hitEffectPrefab = Assets.aaGunFireEffect;
            ramAttack.forceVector = Vector3.up * 100f;
            ramAttack.pushAwayForce = 1000f;
            ramAttack.hitBoxGroup = hitBoxGroup;
            ramAttack.isCrit = RollCrit();
            ramAttack.impactSound = Sounds.dashRamImpactEvent.index;
            ramAttack.damageType.damageSource = DamageSource.Utility;
        }

        private List<HurtBox> victimsStruck = new List<HurtBox>();

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            GameObject rootObject = base.modelLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ROOT").gameObject;
            if (isAuthority)
            {
                if (controller.CurrentFuel() > 0f)
                {
                    // The cooldown only counts down while fuel remains.
                    currentSuspendedTime -= Time.deltaTime;
                    if (IsKeyDownAuthority())
                    {
                        if (base.characterMotor.isGrounded && controller.IsNotInFlight())
                        {
                            // This turns faster than the Spikes dash (a factor of 4 × deltaTime
                            // against 2 × deltaTime) while keeping the vertical velocity as it is.
                            previousDirection = Vector3.Lerp(previousDirection, Vector3.Cross(rootObject.transform.right, Vector3.up), 4f * Time.deltaTime);
                            base.characterMotor.velocity = previousDirection * moveSpeedStat * speedMultiplier + new Vector3(0f, base.characterMotor.velocity.y, 0f);
                        }
                        else
                        {
                            // The airborne push is added every tick and scaled by weightRatio,
                            // which is clamped to at most 1.01. For example, with moveSpeed 7 and
                            // weightRatio 0.5, about 0.0875 is added per tick.
                            base.characterMotor.velocity += rootObject.transform.forward * moveSpeedStat * 0.025f * Mathf.Clamp(controller.weightRatio, 0, 1.01f);
                        }

                        // The fuel cost accrues per second of held key, using the shared
                        // StaticValues drain rate.
                        controller.CurrentFuel() -= Time.deltaTime * StaticValues.dashRam_Constant_FuelConsumption_Drain;
                    }
                    else
                    {
                        outer.SetNextStateToMain();
                    }
                }
                else
                {
                    outer.SetNextStateToMain();
                }

                if (controller.CurrentFuel() > 0f && currentSuspendedTime <= 0f)
                {
                    RamAttack();
                }

                // The clamp keeps the cooldown from going negative, or from being set above its
                // 0.25 s cap.
                currentSuspendedTime = Mathf.Clamp(currentSuspendedTime, 0f, suspendedTime);

                // Clearing OverlapAttack's ignored list every tick lets the same victim be hit
                // again; the suspended-time cooldown alone paces the repeats. The null-conditional
                // guards against the case where no attack was built on entry.
                ramAttack?.ResetIgnoredHealthComponents();

            }
        }

        private void RamAttack()
        {
            if (ramAttack.Fire(this.victimsStruck))
            {
                GetModelAnimator().Play("Ram Impact");
                AddRecoil(-1f, -1f, -1f, 1f);
                for (int i = 0; i < this.victimsStruck.Count; i++)
                {
                    HurtBox hurtBox = this.victimsStruck[i];
                    if (hurtBox.healthComponent)
                    {
                        CharacterMotor victimMotor = hurtBox.healthComponent.GetComponent<CharacterMotor>();
                        if (victimMotor)
                        {
                            // Fuel is refunded once per struck victim that has a CharacterMotor,
                            // so hitting several targets at once refunds several times.
                            controller.AddFuel(StaticValues.dashRam_Constant_FuelConsumption_RamGain);
                            // Unlike Spikes, no velocity is sent here; the request carries a zero
                            // vector and a value of 15.
                            new TanksMod.Modules.Networking.PerformRamForceNetworkRequest(base.characterBody.netId, hurtBox.healthComponent.gameObject, Vector3.zero, 15f).Send(NetworkDestination.Clients);
                        }
                    }
                }
                victimsStruck.Clear();
                // Restarts the cooldown only after a hit, so misses never delay the next attempt.
                currentSuspendedTime = suspendedTime;
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            // Stops the looping thruster sound started on entry, then turns off the ground
            // thruster visuals.
            AkSoundEngine.StopPlayingID(thrusterLoop);
            StopThrusterLoop();
        }

        private void StopThrusterLoop()
        {
	    VisualRuntime VisualRuntime = base.characterBody.GetComponent<VisualRuntime>();
            VisualRuntime.GroundThrusterEffects(false, false);
        }
    }
}
