/*
 * Runs a short ram dash that costs fuel. Entering asks controller.ReduceFuel(50f); if that
 * succeeds, it starts the thruster sound and visuals and builds one OverlapAttack from the model's
 * "DashRam" hitbox group. On the authority, each FixedUpdate eases a speed multiplier from 4 down
 * to 3 over 0.45 s and calls Dash, which steers and pushes the body and then fires the ram attack.
 * Each hit compares masses: a target no heavier than the tank is shoved through a network request
 * to clients, while a heavier one ends the dash.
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
    internal class Spikes : BasicSkillBase
    {
        /// <summary>
        /// The dash lasts this many seconds; it is also the divisor that maps fixedAge onto the
        /// 0..1 SmoothStep input.
        /// </summary>
        public static float baseDuration = 0.45f;

        public static float initialSpeedMultiplier = 4f;

        public static float finalSpeedMultiplier = 3f;

        /// <summary>
        /// Recomputed every authority tick from the two static multipliers, so setting it elsewhere
        /// has no lasting effect.
        /// </summary>
        public float currentSpeedMultiplier;

        /// <summary>
        /// Set only when ReduceFuel succeeds. It gates both Dash and every use of ramAttack, so
        /// ramAttack is never touched while it is still null.
        /// </summary>
        public bool isFuelAtMinimum;

        private OverlapAttack ramAttack;

        public Vector3 previousDirection;

        public int previousStock;

        /// <summary>
        /// Shared by both branches of Dash: once either branch has run, the one-time airborne boost
        /// cannot fire again.
        /// </summary>
        private bool dashed = false;


        public override void OnEnter()
        {
            // Crossing ROOT's right axis with world up gives a horizontal direction. For right =
            // (1,0,0) it is (0,0,1), the model's facing direction with any pitch removed.
            GameObject rootObject = base.modelLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ROOT").gameObject;
            previousDirection = Vector3.Cross(rootObject.transform.right, Vector3.up);
            // These are captured before base.OnEnter, so they reflect the state before the skill
            // base runs.
            previousStock = skillLocator.utility.stock;

	    VisualRuntime VisualRuntime = base.characterBody.GetComponent<VisualRuntime>();
            base.OnEnter();

            if (controller.ReduceFuel(50f))
            {
                isFuelAtMinimum = true;
                Util.PlaySound("Play_ThrusterSound", base.gameObject);
                VisualRuntime.GroundThrusterEffects(true, false);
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
                // If no group is named "DashRam", or there is no model, hitBoxGroup stays null and
                // the attack has nothing to overlap with.
                hitBoxGroup = Array.Find(modelTransform.GetComponents<HitBoxGroup>(), (HitBoxGroup element) => element.groupName == "DashRam");
            }
            ramAttack = new OverlapAttack();
            ramAttack.damageType = DamageType.BypassOneShotProtection;
            ramAttack.attacker = gameObject;
            ramAttack.inflictor = gameObject;
            ramAttack.teamIndex = GetTeam();
            // The damage is fixed when the state is entered. For example, a damageStat of 12 gives
            // 66 per hit, and the crit is rolled once for the whole dash.
            ramAttack.damage = 5.5f * damageStat;
            ramAttack.procCoefficient = 1f;
            ramAttack.hitEffectPrefab = Assets.aaGunFireEffect;
            ramAttack.forceVector = Vector3.up * 100f;
            ramAttack.pushAwayForce = 1000f;
            ramAttack.hitBoxGroup = hitBoxGroup;
            ramAttack.isCrit = RollCrit();
            ramAttack.impactSound = Sounds.dashRamImpactEvent.index;
            ramAttack.damageType.damageSource = DamageSource.Utility;
        }

        public override void FixedUpdate()
        {
            GameObject dashRamObject = FindModelChild("DashRam").gameObject;
            base.FixedUpdate();
            if (isAuthority)
            {
                // Mathf.SmoothStep clamps its t argument, so the multiplier holds at 3 once
                // fixedAge passes 0.45. At fixedAge 0.225, t = 0.5 and the multiplier is 3.5.
                currentSpeedMultiplier = Mathf.SmoothStep(initialSpeedMultiplier, finalSpeedMultiplier, fixedAge / baseDuration);
                if (isFuelAtMinimum)
                    Dash();
                else
                {
                    // Without enough fuel the tank does not move, and the state ends as soon as
                    // the utility key is released.
                    if (!inputBank.skill3.down)
                    {
                        outer.SetNextStateToMain();
                    }
                }
                // This hard cap ends the dash whether or not fuel was paid.
                if (fixedAge > baseDuration) outer.SetNextStateToMain();
            }
            
        }

        public void Dash()
        {
            GameObject rootObject = base.modelLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ROOT").gameObject;
            if (base.characterMotor.isGrounded && controller.IsNotInFlight())
            {
                // The dash direction is turned gradually toward the model's current facing. At a
                // 0.02 s step, it moves 4% of the way each tick.
                previousDirection = Vector3.Lerp(previousDirection, Vector3.Cross(rootObject.transform.right, Vector3.up), 2f * Time.deltaTime);
                // Only the horizontal velocity is replaced; the vertical component is kept so
                // gravity and slopes still act.
                base.characterMotor.velocity = previousDirection * moveSpeedStat * currentSpeedMultiplier + new Vector3(0f, base.characterMotor.velocity.y, 0f);
                dashed = true;
            }
            else
            {
                if (!dashed)
                {
                    // When airborne or in flight, the tank gets one added forward impulse of five
                    // times its move speed instead of the steered velocity.
                    base.characterMotor.velocity += rootObject.transform.forward * moveSpeedStat * 5f;
                    dashed = true;
                }
            }
            RamAttack();
        }


        private List<HurtBox> victimsStruck = new List<HurtBox>();

        private void RamAttack()
        {
            // OverlapAttack remembers the health components it has already hit. This attack never
            // clears that list, so each target is struck at most once per dash.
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
                            // For example, a mass of 200 against a victim of 100 gives 2: the
                            // victim is pushed. Against a victim of 400 the ratio is 0.5, and the
                            // dash stops.
                            float weightMultiplier = base.characterMotor.mass / victimMotor.mass;
                            if (weightMultiplier >= 1f)
                            {
                                // The tank's current velocity is sent to clients so they can apply
                                // the shove to the victim; the last argument is 0 here.
                                new TanksMod.Modules.Networking.PerformRamForceNetworkRequest(base.characterBody.netId, hurtBox.healthComponent.gameObject, base.characterMotor.velocity, 0f).Send(NetworkDestination.Clients);
                            }
                            if (weightMultiplier < 1f)
                            {
                                outer.SetNextStateToMain();
                            }
                        }
                    }
                }
                // The list is reused on every Fire call, so it must be emptied after each batch of
                // hits.
                this.victimsStruck.Clear();
            }
        }

        public override void OnExit()
        {
            base.OnExit();
        }
    }
}
