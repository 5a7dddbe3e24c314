/*
 * Holds the Rip Dozer utility while the player charges it. On entry it records the utility stock
 * and builds a light ram hit. If the controller reports enough fuel for 100, it also starts the
 * charge-up sound and halves walk speed. Each tick, while the key is held and fuel suffices,
 * charge builds until 100 fuel is spent and RipDozerDash takes over; a stunt success skips the
 * wait. Releasing early, or a stunt success without fuel, calls Fart for a short lunge and a stock
 * refund; otherwise the stock is refunded and the state ends after one second.
 */
using System;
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
    class RipDozerCharging : BasicSkillBase
    {
        private VisualRuntime visual;
        /// <summary>
        /// Seconds of charge needed at attack speed 1; chargeTime grows scaled by attack speed, so
        /// at attack speed 2 the dash starts after 0.5 s.
        /// </summary>
        private readonly float baseChargeTime = 1f;
        private float chargeTime;

        /// <summary>
        /// Read before base.OnEnter; every refund path sets the stock to this value plus one.
        /// </summary>
        private int previousStock;
        private uint thrusterChargeUpSound;

        private OverlapAttack ramAttack;

        public override void OnEnter()
        {
            previousStock = skillLocator.utility.stock;

            visual = GetComponent<VisualRuntime>();

            base.OnEnter();

            SetupRamAttackHitbox();

            if (controller.HasSufficientFuel(100f))
            {
                // The playing ID is kept so OnExit and the dash transitions can stop this sound.
                thrusterChargeUpSound = AkSoundEngine.PostEvent("Play_ThrusterInitialLongSound", gameObject);
                characterMotor.walkSpeedPenaltyCoefficient = 0.5f;
            }
            else
            {
                outer.SetNextStateToMain();
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (controller.HasSufficientFuel(100f))
            {
                if (inputBank.skill3.down)
                {
                    // Resetting fixedAge on each held tick keeps the one-second timeout at the end
                    // of FixedUpdate from ending the state while charging.
                    fixedAge = 0f;

                    if (!controller.IsStuntSuccess())
                    {
                        chargeTime += Time.deltaTime * attackSpeedStat;

                        // Both branches spend 100 fuel through ReduceFuel before switching, and
                        // the switch only happens when that spend succeeds.
                        if (chargeTime >= baseChargeTime)
                        {
                            if (controller.ReduceFuel(100f))
                            {
                                AkSoundEngine.StopPlayingID(thrusterChargeUpSound);

                                outer.SetNextState(new RipDozerDash());
                            }
                        }
                    }
                    else
                    {
                        if (controller.ReduceFuel(100f))
                        {
                            AkSoundEngine.StopPlayingID(thrusterChargeUpSound);

                            outer.SetNextState(new RipDozerDash());
                        }
                    }
                }
                else
                {
                    // ReduceFuel(35) is tried first, so the stunt check only runs when that spend
                    // fails.
                    if (controller.ReduceFuel(35f) || controller.IsStuntSuccess())
                        Fart();
                }
            }
            else
            {
                if (controller.IsStuntSuccess())
                {
                    Fart();
                }
                else
                {
                    // Repeats every tick while fuel is short and no stunt succeeds, holding the
                    // stock at the refunded value until the timeout ends the state.
                    skillLocator.utility.rechargeStopwatch = 0f;
                    skillLocator.utility.stock = previousStock + 1;
                }
            }

            if (fixedAge > 1f)
            {
                outer.SetNextStateToMain();
            }
        }

        private void Fart()
        {
            skillLocator.utility.rechargeStopwatch = 0f;
            skillLocator.utility.stock = previousStock + 1;
            if(isAuthority) Util.PlaySound("Play_RipdozerFailSound", this.gameObject);

            //move forward
            Vector3 forward = Vector3.Cross(root.transform.right, Vector3.up);
            // The cross product of ROOT's right and world up is its horizontal forward, ignoring
            // pitch; the lunge is 3x move speed and vertical velocity is kept so gravity still
            // applies.
            characterMotor.velocity = forward * moveSpeedStat * 3f + new Vector3(0f, characterMotor.velocity.y, 0f);

            //come at me bro
            if (isAuthority) ramAttack.Fire();

            // Only the authority plays the effect and leaves the state.
            if (isAuthority)
            {
                EffectManager.SimpleEffect(Assets.smokeRingVertical, gameObject.transform.position, FindModelChild("ROOT").transform.rotation, true);

                outer.SetNextStateToMain();
            }
        }

        public override void OnExit()
        {
            // Undoes the half-speed penalty from OnEnter whichever path leaves the state.
            characterMotor.walkSpeedPenaltyCoefficient = 1f;

            visual.GroundFireTrailEffect(false);

            AkSoundEngine.StopPlayingID(thrusterChargeUpSound);

            base.OnExit();
        }

        private void SetupRamAttackHitbox()
        {
            HitBoxGroup attackHitbox = null;
            Transform modelTransform = GetModelTransform();
            if (modelTransform)
            {
                // Picks the model's HitBoxGroup named "DashRam"; without a model transform the
                // group stays null.
                attackHitbox = Array.Find<HitBoxGroup>(modelTransform.GetComponents<HitBoxGroup>(), (HitBoxGroup element) => element.groupName == "DashRam");
            }
            // Same hitbox as the dash but 1x damageStat, upward force 10 and push 100; crit is
            // rolled once here, so every hit of this attack shares that roll.
            ramAttack = new OverlapAttack
            {
                damageType = DamageType.BleedOnHit,
                attacker = gameObject,
                inflictor = gameObject,
                teamIndex = GetTeam(),
                damage = this.damageStat,
                procCoefficient = 1f,
                hitEffectPrefab = Assets.aaGunFireEffect,
                forceVector = Vector3.up * 10f,
                pushAwayForce = 100f,
                hitBoxGroup = attackHitbox,
                isCrit = RollCrit(),
                impactSound = Sounds.dashRamImpactEvent.index
            };
            ramAttack.damageType.damageSource = DamageSource.Utility;
        }
    }
}
