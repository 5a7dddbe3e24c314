/*
 * Runs the XTRA tank's passive, repeatedly ramming whatever the hull's PassiveRam hitbox touches
 * with damage and knockback that grow with speed. Struck tanks get an effecter that links them to
 * this one. On authority it also pulls the camera fade distances in and subscribes to ground
 * impacts. A hard landing clears an overclock launch with a brief fall-damage immunity buff, and a
 * heavy tank switches to ExplodeOnImpact. OnExit removes the subscription made in OnEnter.
 */
using EntityStates;
using RoR2;
using RoR2.Networking;
using System;
using System.Collections.Generic;
using System.Linq;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Networking;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Networking;
using CameraRigController = RoR2.CameraRigController;
using Component = UnityEngine.Component;
using R2API.Networking.Interfaces;
using R2API.Networking;

namespace TanksMod.States.Tank.XTRA
{
    internal class XtraPassive : BasicSkillBase
    {        
        /// <summary>
        /// Seconds accumulated while moving. Once it reaches 0.1 a ram fires every tick, and it is
        /// reset only when a hit lands on something with a health component.
        /// </summary>
        public float tickTime;

        public OverlapAttack passiveRamAttack;

        /// <summary>
        /// Buffer the attack fills with struck hurt boxes; it is cleared after every firing.
        /// </summary>
        private List<HurtBox> victimsStruck = new List<HurtBox>();

        private float currentSpeed;

        public override void OnEnter()
        {
            base.OnEnter();

            if (base.isAuthority)
            {
                base.characterMotor.onHitGroundAuthority += OnHitGroundAuthority;

                CameraRigController rig = CameraRigController.instancesList.Find(c => c.target == gameObject);
                // Only the rig targeting this body is changed, and only on the authority.
                if (rig)
                {
                    rig.fadeEndDistance = 7;
                    rig.fadeStartDistance = 5;
                }
            }
        }

        public void SetupPassiveRamAttackHitbox()
        {
            // If the active hull has no PassiveRam group, the previous attack is kept, which is
            // null before the first success.
            if (Array.Find(GetActiveHull().GetComponents<HitBoxGroup>(), g => g.groupName == "PassiveRam"))
            {
                HitBoxGroup passiveRamHitboxGroup = Array.Find(GetActiveHull().GetComponents<HitBoxGroup>(), g => g.groupName == "PassiveRam");

                // This runs every tick after half a second, so the attack is rebuilt each tick
                // with a fresh crit roll and an empty ignore list. FixedUpdate replaces the damage
                // set here.
                passiveRamAttack = new OverlapAttack
                {
                    damageType = DamageType.Stun1s,
                    attacker = gameObject,
                    inflictor = gameObject,
                    teamIndex = GetTeam(),
                    damage = 0.25f * base.characterBody.damage,
                    procCoefficient = 1f,
                    hitEffectPrefab = Assets.aaGunFireEffect,
                    hitBoxGroup = passiveRamHitboxGroup,
                    isCrit = RollCrit(),
                    impactSound = Sounds.dashRamImpactEvent.index
                };
            }
        }

        private void OnHitGroundAuthority(ref CharacterMotor.HitGroundInfo hitGroundInfo)
        {
            if (base.isAuthority)
            {
                // Both landing effects require a vertical landing speed above 15.
                if (Mathf.Abs(hitGroundInfo.velocity.y) > 15)
                {
                    if (controller.PA_overclockLaunched)
                    {
                        characterBody.AddTimedBuffAuthority(JunkContent.Buffs.IgnoreFallDamage.buffIndex, 0.25f);
                        controller.PA_overclockLaunched = false;
                    }

                // A mass above 750 on such a landing ends the passive by switching to
                // ExplodeOnImpact.
                if (characterMotor.mass > 750) outer.SetNextState(new ExplodeOnImpact());
                }
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (fixedAge > 0.5) SetupPassiveRamAttackHitbox();

            if (passiveRamAttack != null)
            {
                // Speed is floored at 1, so damage and force never fall to their zero-speed
                // values.
                currentSpeed = Mathf.Max(GetComponent<TankMotor>().currentVelocity.magnitude, 1); // For some reason stops at <1.0 after a while, so lets not send it 0 for damage calculations
                // At speed 6 with no bonus, damage is (0.25 + 0 + 3) = 3.25 × body damage, and the
                // force is 1200 along the hull's forward.
                passiveRamAttack.damage = (0.25f + controller.ramDamageBonus + (currentSpeed / 2)) * characterBody.damage;
                passiveRamAttack.forceVector = GetActiveHull().transform.forward * 200 * currentSpeed;

                // The timer pauses while motor speed is at or below 0.025.
                if (characterMotor.velocity.magnitude > 0.025f)
                {
                    tickTime += Time.deltaTime;
                    if (tickTime >= 0.1f)
                    {
                        if (isAuthority)
                            RamAttack();
                    }
                }
            }
        }

        private void RamAttack()
        {
            if (passiveRamAttack.Fire(victimsStruck))
            {
                for (var i = 0; i < victimsStruck.Count; i++)
                {
                    var hurtBox = victimsStruck[i];
                    if (hurtBox == null)
                        continue;

                    if (hurtBox.healthComponent != null)
                    {
                        tickTime = 0f;

                        TankMotor targetMotor = hurtBox.healthComponent.GetComponent<TankMotor>();
                        // Only tank targets not already tagged get an effecter, so a target holds
                        // at most one at a time.
                        if (targetMotor && !targetMotor.GetComponent<Modules.Components.XtraPassiveEffecter>())
                        {
                            var effecter = targetMotor.gameObject.AddComponent<Modules.Components.XtraPassiveEffecter>();
                            effecter.ownerMotor = GetComponent<TankMotor>();
                            effecter.targetMotor = targetMotor;
                            effecter.attack = passiveRamAttack;
                        }
                    }
                }
            }
            victimsStruck.Clear();
            // Clearing the ignored targets lets the next firing hit the same victims again.
            passiveRamAttack.ResetIgnoredHealthComponents();
        }

        public override void OnExit()
        {
            base.OnExit();

            if (base.isAuthority)
            {
                base.characterMotor.onHitGroundAuthority -= OnHitGroundAuthority;
            }
        }
    }
}
