/*
 * Runs a held-key plough that costs fuel. Entering with fuel starts the thruster loop and visuals
 * and builds two OverlapAttacks on the "DashRam" hitbox group: a ram attack and a weaker push
 * attack. It also tries to start sprinting. On the authority, each FixedUpdate steers the grounded
 * tank at 1.7 times its move speed, or nudges it forward in the air, drains 20 fuel per second,
 * and advances a tick counter. The ram attack fires every tick, while the push attack fires only
 * when the counter reaches 1; the push shoves its victims through a network request and then
 * clears its ignore list. Releasing the key or running dry returns to the main state.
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

namespace TanksMod.SkillStates.BasicTank.Utility
{
    internal class BullDozer : BasicSkillBase
    {
        public static float speedMultiplier = 1.7f;

        /// <summary>
        /// Grows by deltaTime × tickRate while the key is held with fuel, and is reset to 0 after
        /// each push.
        /// </summary>
        public float tickTime;


        private OverlapAttack ramAttack;
        private OverlapAttack pushAttack;

        public Vector3 previousDirection;

        public uint thrusterLoop;

        private List<HurtBox> victimsStruck = new List<HurtBox>();

        /// <summary>
        /// This is how many times per second pushes happen. At a 0.02 s step, each tick adds 0.18,
        /// so the counter reaches 1 on the sixth tick (1.08), about every 0.12 s.
        /// </summary>
        public float tickRate = 9f;

        public override void OnEnter()
        {
	    VisualRuntime VisualRuntime = base.characterBody.GetComponent<VisualRuntime>();
            base.OnEnter();
            GameObject rootObject = base.modelLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ROOT").gameObject;
            previousDirection = Vector3.Cross(rootObject.transform.right, Vector3.up);
            if (controller.CurrentFuel() > 0f)
            {
                Util.PlaySound("Play_ThrusterSound", base.gameObject);
                thrusterLoop = Util.PlaySound("Play_ThrusterLoopSound", base.gameObject);
                VisualRuntime.GroundThrusterEffects(true, true);
                SetupRamAttackHitbox();
                SetupPushAttackHitbox();
                if (isAuthority)
                {
                    EffectManager.SimpleEffect(Assets.smokeRingVertical, base.gameObject.transform.position, FindModelChild("ROOT").transform.rotation, true);
                }
            }

            // Sprinting is requested whether or not fuel was available.
            base.AttemptToStartSprint();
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
            // Damage scales with move speed. For example, with damageStat 12 and moveSpeed 7 it is
            // 29.4.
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

        public void SetupPushAttackHitbox()
        {
            HitBoxGroup hitBoxGroup = null;
            Transform modelTransform = GetModelTransform();
            if (modelTransform)
            {
                hitBoxGroup = Array.Find(modelTransform.GetComponents<HitBoxGroup>(), (HitBoxGroup element) => element.groupName == "DashRam");
            }
            pushAttack = new OverlapAttack();
            pushAttack.damageType = DamageType.Generic;
            pushAttack.attacker = gameObject;
            pushAttack.inflictor = gameObject;
            pushAttack.teamIndex = GetTeam();
            // The push does about 57% of the ram's damage (2 versus 3.5) at the same scaling. No
            // impact sound or damage source is set here.
            pushAttack.damage = 2f * damageStat * (moveSpeedStat * 0.1f);
            pushAttack.procCoefficient = 1f;
            pushAttack.hitEffectPrefab = Assets.aaGunFireEffect;
            pushAttack.forceVector = Vector3.up * 100f;
            pushAttack.pushAwayForce = 1000f;
            pushAttack.hitBoxGroup = hitBoxGroup;
            pushAttack.isCrit = RollCrit();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            GameObject rootObject = base.modelLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ROOT").gameObject;
            if (isAuthority)
            {

                if (controller.CurrentFuel() > 0f)
                {
                    if (IsKeyDownAuthority())
                    {
                        if (base.characterMotor.isGrounded && controller.IsNotInFlight())
                        {
                            // This turns the quickest of the three ground rams, with a lerp factor
                            // of 10 × deltaTime.
                            previousDirection = Vector3.Lerp(previousDirection, Vector3.Cross(rootObject.transform.right, Vector3.up), 10f * Time.deltaTime);

                            base.characterMotor.velocity = previousDirection * moveSpeedStat * speedMultiplier + new Vector3(0f, base.characterMotor.velocity.y, 0f);
                        }
                        else
                        {
                            // The airborne push is added per tick and scaled by weightRatio
                            // clamped to at most 1.01; for example, moveSpeed 7 and weightRatio 1
                            // add 0.105.
                            base.characterMotor.velocity += rootObject.transform.forward * moveSpeedStat * 0.015f * Mathf.Clamp(controller.weightRatio, 0, 1.01f);
                        }

                        // The drain is a flat 20 fuel per second rather than a shared constant.
                        controller.CurrentFuel() -= Time.deltaTime * 20f;
                        // The push counter advances only while the key is held with fuel.
                        tickTime += Time.deltaTime * tickRate;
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

                // Both attacks are checked after the movement step, so they use the position this
                // tick has just set.
                if (controller.CurrentFuel() > 0f)
                {
                    RamAttack();
                    if (tickTime >= 1f)
                    {
                        PushAttack();
                        tickTime = 0f;
                    }
                }

            }
        }


        private void RamAttack()
        {
            // This Fire call passes no hit list and the ignored list is never reset, so each
            // target takes ram damage at most once per state.
            if (ramAttack.Fire())
            {
                GetModelAnimator().Play("Ram Impact");
                AddRecoil(-1f, -1f, -1f, 1f);
            }
        }

        private void PushAttack()
        {
            // Every victim with a CharacterMotor is sent the tank's current velocity, so a faster
            // tank shoves harder.
            if (pushAttack.Fire(this.victimsStruck))
            {
                for (int i = 0; i < this.victimsStruck.Count; i++)
                {
                    HurtBox hurtBox = this.victimsStruck[i];
                    if (hurtBox.healthComponent)
                    {
                        CharacterMotor victimMotor = hurtBox.healthComponent.GetComponent<CharacterMotor>();
                        if (victimMotor)
                        {
                            new TanksMod.Modules.Networking.PerformRamForceNetworkRequest(base.characterBody.netId, hurtBox.healthComponent.gameObject, base.characterMotor.velocity, 0f).Send(NetworkDestination.Clients);
                        }
                    }
                }
            }

            // The reset runs whether or not the push hit anything, so each push can strike the
            // same targets again.
            pushAttack.ResetIgnoredHealthComponents();
            this.victimsStruck.Clear();
        }

        public override void OnExit()
        {
            base.OnExit();
            // Stops the loop sound by its stored ID and turns off the ground thrusters.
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
