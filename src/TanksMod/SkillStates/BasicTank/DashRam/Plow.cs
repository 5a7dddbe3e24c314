/*
 * Runs a fuel-gated ramming dash that pushes the body forward and damages whatever it drives into.
 * OnEnter takes a flat heading from the model's ROOT child and calls controller.ReduceFuel with
 * the minimum dash consumption. Only if that returns true does it play the thruster sound and
 * effects and build the ram attack. On the authority, FixedUpdate eases the speed multiplier,
 * calls Dash each tick while that flag is set, adds fuel once after a hit, and returns to the main
 * state after baseDuration. Dash takes one utility stock, steers or nudges the body, and fires the
 * ram, whose hits push victims through a client-bound network request.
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

namespace TanksMod.SkillStates.BasicTank.DashRam
{
    class Plow : BasicSkillBase
    {
        public static float baseDuration = 0.5f;
        public static float initialSpeedMultiplier = 3.25f;
        public static float finalSpeedMultiplier = 2f;
        /// <summary>
        /// Recomputed every authority tick from fixedAge; Dash reads it for the grounded velocity.
        /// </summary>
        public float currentSpeedMultiplier;

        /// <summary>
        /// Set by RamAttack on any hit; alreadyAddedFuel limits the refund to once per state.
        /// </summary>
        public bool addFuel;
        public bool alreadyAddedFuel;

        public bool isFuelAtMinimum;
        public bool consumeOneStock;

        //melee atk
        private OverlapAttack ramAttack;
        private List<HurtBox> victimsStruck = new List<HurtBox>();

        public Vector3 previousDirection;

        public Vector3 knockbackVelocity;

        private bool dashed;

        public override void OnEnter()
        {
            GameObject root = modelLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ROOT").gameObject; ;
            // Crossing the right axis with world up gives a vector with no vertical part, so the
            // dash heading stays level even if the model is tilted.
            previousDirection = Vector3.Cross(root.transform.right, Vector3.up);

            var visual = base.characterBody.GetComponent<VisualRuntime>();

            base.OnEnter();

            if (controller.ReduceFuel(StaticValues.dashRam_FuelConsumption_Min))
            {
                isFuelAtMinimum = true;

                Util.PlaySound("Play_ThrusterSound", this.gameObject);
                visual.GroundThrusterEffects(true, false);

                SetupRamAttackHitbox();

                if (isAuthority)
                {
                    EffectManager.SimpleEffect(Assets.smokeRingVertical, gameObject.transform.position, FindModelChild("ROOT").transform.rotation, true);
                }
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
            ramAttack.damageType = DamageType.Stun1s;
            ramAttack.attacker = this.gameObject;
            ramAttack.inflictor = this.gameObject;
            ramAttack.teamIndex = this.GetTeam();
            ramAttack.damage = StaticValues.dashRam_Damage_Coefficient * damageStat;
            ramAttack.procCoefficient = 1f;
            ramAttack.hitEffectPrefab = Assets.aaGunFireEffect;
            ramAttack.forceVector = Vector3.up * 100f;
            ramAttack.pushAwayForce = 1000f;
            ramAttack.hitBoxGroup = attackHitbox;
            ramAttack.isCrit = base.RollCrit();
            ramAttack.impactSound = Sounds.dashRamImpactEvent.index;
            ramAttack.damageType.damageSource = DamageSource.Utility;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (isAuthority)
            {
                // SmoothStep clamps its fraction to 0..1, so the multiplier eases from 3.25 to 2
                // over 0.5 s and then stays at 2; at fixedAge 0.25 it is 2.625.
                currentSpeedMultiplier = Mathf.SmoothStep(initialSpeedMultiplier, finalSpeedMultiplier, fixedAge / baseDuration);

                // If the fuel check in OnEnter failed, no hitbox was built and the state just
                // idles until it times out.
                if (isFuelAtMinimum)
                {
                    Dash();
                }

                if (addFuel && !alreadyAddedFuel)
                {
                    controller.AddFuel(StaticValues.dashRam_FuelGain);
                    alreadyAddedFuel = true;
                }

                // Strictly greater, so the state ends on the first tick after 0.5 s; RamAttack may
                // already have requested the main state earlier.
                if (fixedAge > baseDuration) outer.SetNextStateToMain();
            }
        }

        public void Dash()
        {
            //consume a stock on the first dash effect
            if (!consumeOneStock)
            {
                // The flag means only the first Dash call of the state costs a stock.
                skillLocator.utility.DeductStock(1);

                consumeOneStock = true;
            }

            GameObject root = modelLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ROOT").gameObject;

            if (characterMotor.isGrounded && controller.IsNotInFlight())
            {

                // Inside FixedUpdate Time.deltaTime is the fixed step, so with a 0.02 s step the
                // heading moves 6% toward the current facing per tick, giving gradual steering.
                previousDirection = Vector3.Lerp(previousDirection, Vector3.Cross(root.transform.right, Vector3.up), 3f * Time.deltaTime);

                //move forward fixed at this angle
                characterMotor.velocity = previousDirection * moveSpeedStat * currentSpeedMultiplier + new Vector3(0f, characterMotor.velocity.y, 0f);

                dashed = true;
            }
            else
            {
                // In the air there is no steering, only one added impulse of three times move
                // speed along ROOT's forward. The shared dashed flag skips it if a grounded tick
                // already ran.
                if (!dashed)
                {
                    characterMotor.velocity += root.transform.forward * moveSpeedStat * 3f;
                    dashed = true;
                }
            }

            RamAttack();
        }

        private void RamAttack()
        {
            if (ramAttack.Fire(victimsStruck))
            {
                for (int i = 0; i < victimsStruck.Count; i++)
                {
                    HurtBox hurtBox = victimsStruck[i];
                    if (hurtBox.healthComponent)
                    {
                        CharacterMotor victimMotor = hurtBox.healthComponent.GetComponent<CharacterMotor>();

                        if (victimMotor)
                        {
                            // For example, a mass of 300 against 100 gives 3, so the victim is
                            // pushed at 1.25 times our velocity. Against 600 it gives 0.5, so the
                            // victim gets a weaker push, we bounce back at half speed and the
                            // state ends.
                            float massRatio = this.characterMotor.mass / victimMotor.mass;

                            if (massRatio >= 1f)
                            {
                                new PerformRamForceNetworkRequest(characterBody.netId, hurtBox.healthComponent.gameObject, this.characterMotor.velocity * 1.25f, 20f).Send(R2API.Networking.NetworkDestination.Clients);
                            }
                            if (massRatio < 1f)
                            {
                                new PerformRamForceNetworkRequest(characterBody.netId, hurtBox.healthComponent.gameObject, this.characterMotor.velocity * 0.8f, 10f).Send(R2API.Networking.NetworkDestination.Clients);

                                this.characterMotor.velocity = -this.characterMotor.velocity * 0.5f;

                                // The loop still finishes the remaining victims after this
                                // request.
                                outer.SetNextStateToMain();
                            }
                        }
                        GetModelAnimator().Play("Ram Impact");
                        AddRecoil(-1f, -1f, -1f, 1f);

                        // Set for any struck hurtbox with a health component, even one without a
                        // motor.
                        addFuel = true;
                    }
                }
                // Cleared so each Fire call only reports that tick's new hits.
                victimsStruck.Clear();
            }
        }

        public override void OnExit()
        {
            base.OnExit();
        }
    }
}
