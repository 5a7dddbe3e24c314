/*
 * Fires a continuous stream of bullets while the secondary button is held, and switches from plain
 * rounds to igniting rounds once the heat level on the shared controller passes a threshold. On
 * the authoritative instance, fireTime counts down by attack-speed-scaled time. Each time it
 * expires, heat is raised (less so with more SecondarySkillMagazine stacks) and one bullet is
 * fired. Releasing the button or reaching the controller's overheated flag hands control to
 * Minigun_WhineDown. Entering starts a looping sound whose pitch follows attack speed, and leaving
 * stops it and sets the controller's cooldown flag.
 */
using EntityStates;
using EntityStates.Commando;
using EntityStates.Commando.CommandoWeapon;
using EntityStates.ClayBruiser.Weapon;
using RoR2;
using RoR2.Audio;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.Minigun
{
    class Minigun_Fire : BasicSkillBase
    {
        #region Primary Mode
        public float ballisticDamageCoeficient = 0.5f;
        #endregion

        #region Secondary Mode
        public float fireDamageCoeficient = 0.55f;
        #endregion

        #region Config
        public static float procCoefficient = 0.3f;
        public static float baseDuration = 2f;
        public static float force = 10f;
        public static float recoil = 0.1f;
        public static float range = 256f;
        public static GameObject tracerEffectPrefab = LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/Tracers/TracerBandit2Shotgun");
        public float minSpread = 2f;
        public float maxSpread = 10f;

        public float spreadBloom = 1.5f;
        public string muzzleString = "CannonMuzzle0";
        public float fireTime;
        public uint loop;

        /// <summary>
        /// When false, no loop sound is posted, pitched or stopped, so a variant state can supply
        /// its own audio.
        /// </summary>
        public bool playNormalMinigunSound = true;
        #endregion

        public bool fireFireByForce;
        /// <summary>
        /// A single BulletAttack field that each shot overwrites with a newly built instance.
        /// </summary>
        RoR2.BulletAttack attack = null;
        public override void OnEnter()
        {
            base.OnEnter();
            if (!controller.minigun_Overheated)
            {
                if (playNormalMinigunSound)
                    loop = AkSoundEngine.PostEvent(Sounds.minigunFiringLoop.eventName, gameObject);
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Keeps the barrel spinning at full speed for as long as this state runs, on every
            // instance and not only the authority.
            controller.minigun_barrelSpinSpeed = 20f;
            if (!controller.minigun_Overheated)
            {
                if (playNormalMinigunSound)
                    AkSoundEngine.SetRTPCValueByPlayingID("MinigunLoopPitch", 10f * attackSpeedStat, loop);
            }
            if (base.isAuthority)
            {
                if (!controller.minigun_Overheated)
                {
                    // Once the timer reaches zero it is reset to 0.03, so the fire rate scales
                    // with attack speed. Because only one shot is fired per tick, the rate can
                    // never exceed one bullet per physics step.
                    this.fireTime -= Time.deltaTime * this.attackSpeedStat;
                    if (this.fireTime <= 0f)
                    {
                        // Clearing this flag while shots are landing stops the heat from cooling
                        // during sustained fire. OnExit sets it again.
                        controller.minigun_BeginCooldown = false;
                        // The heat gain per shot is divided by 1 plus 0.5 per magazine stack. With
                        // two stacks the divisor is 2, so heat climbs at half the base rate.
                        controller.minigunHeatLevel += Time.deltaTime * StaticValues.minigun_Heat_BuildUp_PerShot / (1 + GetItemOverHeatTime(this.characterBody));
                        // Both checks read the heat level after it has been raised, so exactly one
                        // of the two fire methods runs per shot. The shot that first crosses the
                        // threshold is already an igniting one.
                        if (this.controller.minigunHeatLevel < StaticValues.minigun_HeatPercentage_Trigger_Threshold)
                        {
                            this.FireBallistic(this.ballisticDamageCoeficient);
                        }
                        if (controller.minigunHeatLevel >= StaticValues.minigun_HeatPercentage_Trigger_Threshold)
                        {
                            this.FireFire(this.fireDamageCoeficient);
                        }
                        fireTime = 0.03f;
                    }


                    if (!base.inputBank.skill2.down)
                    {
                        // Releasing the button ends firing and hands off to the spin-down state.
                        // The barrel speed is set before the transition.
                        var spinstate = new Minigun_WhineDown();
                        this.controller.minigun_barrelSpinSpeed = 20f;
                        this.outer.SetNextState(spinstate);
                    }
                }
                else
                {
                    // An overheated controller forces the same spin-down transition, whether or
                    // not the button is still held.
                    var spinstate = new Minigun_WhineDown();
                    this.controller.minigun_barrelSpinSpeed = 20f;
                    this.outer.SetNextState(spinstate);
                }
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            controller.minigun_BeginCooldown = true;

            if (playNormalMinigunSound)
                AkSoundEngine.StopPlayingID(loop);
        }

        /// <summary>
        /// Returns 0.5 for each SecondarySkillMagazine stack in the body's inventory, for example
        /// 1.5 with three stacks. It feeds the heat-rate divisor above.
        /// </summary>
        private static float GetItemOverHeatTime(CharacterBody body)
        {
            float overheatTimePerStack = 0;

            overheatTimePerStack += body.inventory.GetItemCount(RoR2Content.Items.SecondarySkillMagazine) * 0.5f;

            return overheatTimePerStack;
        }

        private void FireBallistic(float damageCoefficient)
        {
            base.characterBody.AddSpreadBloom(this.spreadBloom);
            EffectManager.SimpleMuzzleFlash(FirePistol2.muzzleEffectPrefab, base.gameObject, muzzleString, true);
            Vector3 gunForward = controller.config.currentActiveTurret.mainGun.transform.forward;
            Ray aimRay = base.GetAimRay();
            base.AddRecoil(-1f * Minigun_Fire.recoil, -2f * Minigun_Fire.recoil, -0.5f * Minigun_Fire.recoil, 0.5f * Minigun_Fire.recoil);
            attack = new RoR2.BulletAttack();
            attack.bulletCount = 1u;
            // Adds half the aim direction to the turret barrel's forward vector, so bullets lean
            // toward where the player aims while still following the barrel.
            attack.aimVector = gunForward + aimRay.direction * 0.5f;
            attack.origin = aimRay.origin;
            attack.damage = damageCoefficient * base.characterBody.damage;
            attack.damageColorIndex = DamageColorIndex.Default;
            attack.damageType = DamageType.Generic;
            attack.falloffModel = BulletAttack.FalloffModel.DefaultBullet;
            attack.maxDistance = range;
            attack.force = force;
            attack.hitMask = LayerIndex.CommonMasks.bullet;
            attack.minSpread = minSpread;
            attack.maxSpread = maxSpread;
            attack.isCrit = base.RollCrit();
            attack.owner = base.gameObject;
            attack.muzzleName = muzzleString;
            attack.smartCollision = false;
            attack.procChainMask = default(ProcChainMask);
            attack.procCoefficient = procCoefficient;
            attack.radius = 0.75f;
            attack.sniper = false;
            attack.stopperMask = LayerIndex.CommonMasks.bullet;
            attack.weapon = null;
            attack.tracerEffectPrefab = tracerEffectPrefab;
            attack.spreadPitchScale = 0.25f;
            attack.spreadYawScale = 0.25f;
            attack.queryTriggerInteraction = QueryTriggerInteraction.UseGlobal;
            attack.hitEffectPrefab = MinigunFire.bulletHitEffectPrefab;
            // Tags the damage as coming from the secondary skill. This is set after damageType is
            // assigned, because the assignment above replaces the whole value.
            attack.damageType.damageSource = DamageSource.Secondary;

            attack.Fire();

            // Each shot pushes the body back by 0.5 along the aim direction, so sustained fire
            // slowly shoves the tank backward.
            base.characterMotor.velocity -= aimRay.direction * 0.5f;
        }

        /// <summary>
        /// Identical to FireBallistic except for the damage coefficient passed in and the
        /// IgniteOnHit damage type, which sets targets on fire.
        /// </summary>
        private void FireFire(float damageCoefficient)
        {
            base.characterBody.AddSpreadBloom(this.spreadBloom);
            EffectManager.SimpleMuzzleFlash(FirePistol2.muzzleEffectPrefab, base.gameObject, muzzleString, true);
            Vector3 gunForward = controller.config.currentActiveTurret.mainGun.transform.forward;
            Ray aimRay = base.GetAimRay();
            base.AddRecoil(-1f * Minigun_Fire.recoil, -2f * Minigun_Fire.recoil, -0.5f * Minigun_Fire.recoil, 0.5f * Minigun_Fire.recoil);
            attack = new RoR2.BulletAttack();
            attack.bulletCount = 1u;
            attack.aimVector = gunForward + aimRay.direction * 0.5f;
            attack.origin = aimRay.origin;
            attack.damage = damageCoefficient * base.characterBody.damage;
            attack.damageColorIndex = DamageColorIndex.Default;
            attack.damageType = DamageType.IgniteOnHit;
            attack.falloffModel = BulletAttack.FalloffModel.DefaultBullet;
            attack.maxDistance = range;
            attack.force = force;
            attack.hitMask = LayerIndex.CommonMasks.bullet;
            attack.minSpread = minSpread;
            attack.maxSpread = maxSpread;
            attack.isCrit = base.RollCrit();
            attack.owner = base.gameObject;
            attack.muzzleName = muzzleString;
            attack.smartCollision = false;
            attack.procChainMask = default(ProcChainMask);
            attack.procCoefficient = procCoefficient;
            attack.radius = 0.75f;
            attack.sniper = false;
            attack.stopperMask = LayerIndex.CommonMasks.bullet;
            attack.weapon = null;
            attack.tracerEffectPrefab = tracerEffectPrefab;
            attack.spreadPitchScale = 0.25f;
            attack.spreadYawScale = 0.25f;
            attack.queryTriggerInteraction = QueryTriggerInteraction.UseGlobal;
            attack.hitEffectPrefab = MinigunFire.bulletHitEffectPrefab;
            attack.damageType.damageSource = DamageSource.Secondary;

            attack.Fire();

            base.characterMotor.velocity -= aimRay.direction * 0.5f;
        }
    }
}
