/*
 * Drives the Rip Dozer dash that follows a full charge. OnEnter fixes the heading from ROOT's
 * horizontal forward, builds a heavy ram hit and starts the thruster and fire-trail effects. On
 * the authority, each tick Dash sets velocity along that heading and RamAttack fires the hit,
 * while every instance compares the current heading with the fixed one. The dash ends after two
 * seconds or when the heading turns too far, but each hit resets both the timer and the heading,
 * so chained hits keep it going.
 */
using System;
using System.Collections.Generic;
using TanksMod.SkillStates.BasicTank._BASE;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Networking;
using TanksMod.Modules;
using R2API.Networking.Interfaces;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.SkillStates.BasicTank._UTILITY.RipDozer
{
    class RipDozerDash : BasicSkillBase
    {
        private VisualRuntime visual;
        /// <summary>
        /// Filled by ramAttack.Fire with the hurtboxes struck in that call, then cleared after they
        /// are processed.
        /// </summary>
        private List<HurtBox> victimsStruck = new List<HurtBox>();

        public static float baseDuration = 2f;
        public static float initialSpeedMultiplier = 5.25f;
        public static float finalSpeedMultiplier = 2.5f;
        public float currentSpeedMultiplier;

        //melee atk
        private OverlapAttack ramAttack;

        /// <summary>
        /// Heading captured on entry and after each hit; Dash moves along it and the turn check
        /// measures from it.
        /// </summary>
        public Vector3 newDirection;
        public Vector3 currentDirection;

        /// <summary>
        /// Set on the first tick whether grounded or not, so the airborne impulse is only applied
        /// when the dash begins off the ground.
        /// </summary>
        private bool dashed;

        public override void OnEnter()
        {
            visual = GetComponent<VisualRuntime>();

            base.OnEnter();

            // ROOT must be found before newDirection is computed, and later ticks read it for the
            // turn check.
            root = FindModelChild("ROOT");

            newDirection = Vector3.Cross(root.transform.right, Vector3.up);

            SetupRamAttackHitbox();

            Util.PlaySound("Play_PowerfulThrusterSound", this.gameObject);
            visual.GroundThrusterEffects(true, false);
            visual.GroundFireTrailEffect(true);

            if (isAuthority)
            {
                EffectManager.SimpleEffect(Assets.smokeRingVertical, gameObject.transform.position, FindModelChild("ROOT").transform.rotation, true);
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (isAuthority)
            {
                Dash();
                RamAttack();
            }

            currentDirection = Vector3.Cross(root.transform.right, Vector3.up);

            float dot = Vector3.Dot(newDirection, currentDirection);

            // Ends the dash once the heading leaves about 41 degrees of the fixed one (|dot| under
            // 0.75); because of Abs, facing nearly the opposite way (dot near -1) does not end it.
            if (Mathf.Abs(dot) < 0.75f) outer.SetNextStateToMain();
            if (fixedAge > baseDuration) outer.SetNextStateToMain();
        }

        public override void OnExit()
        {
            base.OnExit();

            visual.GroundFireTrailEffect(false);
        }

        public void Dash()
        {
            // SmoothStep eases from 5.25 to 2.5 over baseDuration; at fixedAge 1 s the eased
            // fraction is 0.5, giving 3.875. A hit that resets fixedAge restarts the curve at
            // 5.25.
            currentSpeedMultiplier = Mathf.SmoothStep(initialSpeedMultiplier, finalSpeedMultiplier, fixedAge / baseDuration);

            if (characterMotor.isGrounded && controller.IsNotInFlight())
            {
                //move forward fixed at this angle
                characterMotor.velocity = newDirection * moveSpeedStat * currentSpeedMultiplier + new Vector3(0f, characterMotor.velocity.y, 0f);

                dashed = true;
            }
            else
            {
                if (!dashed)
                {
                    //air dashing
                    characterMotor.velocity += root.transform.forward * moveSpeedStat * 5f;

                    dashed = true;
                }
            }
        }

        private void RamAttack()
        {
            // Fire returns true only when this call struck something.
            if (ramAttack.Fire(victimsStruck))
            {
                GetModelAnimator().Play("Ram Impact");
                AddRecoil(-1f, -1f, -1f, 1f);

                for (int i = 0; i < victimsStruck.Count; i++)
                {
                    HurtBox hurtBox = victimsStruck[i];
                    if (hurtBox.healthComponent)
                    {
                        float knockback = 25f;

                        CharacterMotor victimMotor = hurtBox.healthComponent.GetComponent<CharacterMotor>();

                        if (victimMotor)
                        {
                            // Knockback is a random horizontal vector with each component within
                            // ±25, sent from this authority to clients through
                            // PerformRamForceNetworkRequest.
                            new PerformRamForceNetworkRequest(characterBody.netId, hurtBox.healthComponent.gameObject, new Vector3(UnityEngine.Random.Range(-knockback, knockback), 0f, UnityEngine.Random.Range(-knockback, knockback)), knockback).Send(R2API.Networking.NetworkDestination.Clients);
                        }

                        // Restarts the two-second limit and the speed curve after every hit.
                        fixedAge = 0f; //i'll kill you if you get away

                        // Re-aims the dash to the current heading so the turn check measures from
                        // here.
                        newDirection = Vector3.Cross(root.transform.right, Vector3.up);
                    }
                }
                victimsStruck.Clear();
            }
        }

        public void SetupRamAttackHitbox()
        {
            HitBoxGroup attackHitbox = null;
            Transform modelTransform = GetModelTransform();
            if (modelTransform)
            {
                attackHitbox = Array.Find<HitBoxGroup>(modelTransform.GetComponents<HitBoxGroup>(), (HitBoxGroup element) => element.groupName == "DashRam");
            }
            ramAttack = new OverlapAttack();
            ramAttack.damageType = DamageType.BleedOnHit;
            ramAttack.attacker = this.gameObject;
            ramAttack.inflictor = this.gameObject;
            ramAttack.teamIndex = this.GetTeam();
            // 40x damageStat, upward force 100 and push 1000, far heavier than the charge state's
            // ram; crit is rolled once for the whole dash.
            ramAttack.damage = 40f * damageStat;
            ramAttack.procCoefficient = 1f;
            ramAttack.hitEffectPrefab = Assets.aaGunFireEffect;
            ramAttack.forceVector = Vector3.up * 100f;
            ramAttack.pushAwayForce = 1000f;
            ramAttack.hitBoxGroup = attackHitbox;
            ramAttack.isCrit = base.RollCrit();
            ramAttack.impactSound = Sounds.dashRamImpactEvent.index;
            ramAttack.damageType.damageSource = DamageSource.Utility;
        }
    }
}
