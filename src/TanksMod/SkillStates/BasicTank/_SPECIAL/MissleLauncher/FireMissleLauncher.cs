/*
 * Firing stage of the missile launcher, set up like the aiming stage but with the missile prefab,
 * a damage coefficient of 9 and a zero ray radius. Each tick keeps the pods turned along the aim
 * ray. On the authority it fires one volley about every 0.1 s, switching between left and right
 * muzzles, up to 12 volleys. A volley is one missile, or three when any MoreMissile is held. The
 * state ends in LowerMissleLauncher when the volleys are spent, when missleLauncherFired is
 * cleared or when the obliterator cannon reports disabled time, and in main on a Crash. OnExit
 * restores walk speed, removes the utility override placed by the aiming state and clears both
 * controller flags.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using System;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.Projectile;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.BasicTank._SPECIAL.MissleLauncher
{
    class FireMissleLauncher : TankAimThrowableBase
    {
        private VisualRuntime visual;
        private EntityStates.Toolbot.AimStunDrone goodState;

        private int numberOfMissles = 12;
        public float spread = 0.05f;
        /// <summary>
        /// currentFireTime climbs by 10 per second and a volley fires at 1, so one volley every 0.1
        /// s.
        /// </summary>
        private static float baseFireRate = 10f;
        public int currentFiredMissles = 0;
        public bool firingLeft = false;
        public float currentFireTime;
        public object source;
        public override void OnEnter()
        {

            if (goodState == null)
            {
                goodState = new EntityStates.Toolbot.AimStunDrone();
            }
            this.maxDistance = 350;
            this.rayRadius = 0f;
            this.arcVisualizerPrefab = goodState.arcVisualizerPrefab;
            this.projectilePrefab = Modules.Projectiles.misslePrefab;
            this.endpointVisualizerPrefab = goodState.endpointVisualizerPrefab;
            this.endpointVisualizerRadiusScale = 10f;
            this.setFuse = false;
            this.damageCoefficient = 9f;
            this.baseMinimumDuration = 0.2f;
            this.projectileBaseSpeed = 80;
            this.useGravity = true;

            base.OnEnter();
            visual = GetComponent<TanksMod.Modules.Components.BasicTank.VisualRuntime>();
            controller.missleLauncherFired = true;

            base.characterMotor.walkSpeedPenaltyCoefficient = 0.33f;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            GameObject Turrets = this.FindModelChild("Turrets").gameObject;
            Vector3 aimDirection = this.currentTrajectoryInfo.finalRay.direction;

            GameObject missleRotLeft = this.visual.missileLauncherLeft.gameObject;
            GameObject missleRotRight = this.visual.missileLauncherRight.gameObject;

            this.visual.RotateTowardVectorDirection(missleRotLeft.transform.position + aimDirection, Turrets, missleRotLeft, new Vector3(0f, 1f, 1f), new Vector3(45f, 0f, 0f), "Right", 10f, false, false);
            this.visual.RotateTowardVectorDirection(missleRotRight.transform.position + aimDirection, Turrets, missleRotRight, new Vector3(0f, 1f, 1f), new Vector3(45f, 0f, 0f), "Right", 10f, false, false);

            if(controller != null && base.isAuthority)
            {
                // Uses the fixed step because this runs in FixedUpdate.
                currentFireTime += Time.deltaTime * baseFireRate;
                int moreMissleCount = base.characterBody.inventory.GetItemCount(DLC1Content.Items.MoreMissile);

                // A volley needs the timer at 1, volleys left and the fired flag still set.
                if (currentFireTime >= 1f && currentFiredMissles < numberOfMissles && controller.missleLauncherFired)
                {
                    // Flipped before use, so the first volley (the flag starts false) comes from
                    // the left muzzle, "SpecialMuzzle0".
                    firingLeft = !firingLeft;
                    if(firingLeft)
                    {
                        string muzzleName = "SpecialMuzzle0";
                        if (moreMissleCount >= 1)
                        {
                            // Two extra missiles that carry the item's stack count for bonus
                            // damage.
                            for (int i = 0; i < 2; i++) { FireMissle(muzzleName, moreMissleCount); }
                        }
                        
                        // The base missile passes 0, so it never gets the item bonus.
                        FireMissle(muzzleName, 0);
                        EffectManager.SimpleMuzzleFlash(Assets.missleLauncherFireEffect, base.gameObject, muzzleName, true);
                    }
                    else
                    {
                        string muzzleName = "SpecialMuzzle1";
                        if (moreMissleCount >= 1)
                        {
                            for (int i = 0; i < 2; i++) { FireMissle(muzzleName, moreMissleCount); }
                        }

                        FireMissle(muzzleName, 0);
                        EffectManager.SimpleMuzzleFlash(Assets.missleLauncherFireEffect, base.gameObject, muzzleName, true);
                    }
                    
                    EffectManager.SimpleSoundEffect(Sounds.missleLauncherFireSound.index, base.gameObject.transform.position, true);
                    // Counts volleys, not missiles: 12 missiles without the item, 36 with it.
                    currentFiredMissles++;
                    currentFireTime = 0f;
                }
                // Normal end after the last volley, unless a crash is under way.
                if(currentFiredMissles >= numberOfMissles && controller.tankStateMachine.state.GetType() != typeof(States.Tank.Crash))
                {
                    controller.missleLauncherAiming = false;
                    outer.SetNextState(new LowerMissleLauncher());
                }

                // A crash skips the lowering animation and clears both flags before going to main.
                if (controller.tankStateMachine.state.GetType() == typeof(States.Tank.Crash))
                {
                    controller.missleLauncherAiming = false;
                    controller.missleLauncherFired = false;
                    outer.SetNextStateToMain();   
                }
                else if(!controller.missleLauncherFired)
                {
                    controller.missleLauncherAiming = false;
                    outer.SetNextState(new LowerMissleLauncher());
                }
                // While the obliterator cannon has disabled time left, the volley is dropped.
                if(controller.obliteratorCannon != null)
                {
                    if (controller.obliteratorCannon.currentAbilityDisabledTime > 0)
                    {
                        controller.missleLauncherAiming = false;
                        controller.missleLauncherFired = false;
                        outer.SetNextState(new LowerMissleLauncher());
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the trajectory on every shot so missiles follow the current aim. Bonus is
        /// damageStat / 2 × (stacks − 1), only above one stack: damageStat 12 with 3 stacks gives
        /// 12 bonus, so 9 × 12 + 12 = 120.
        /// </summary>
        public void FireMissle(string muzzle, int missleCount)
        {
            this.UpdateTrajectoryInfo(out this.currentTrajectoryInfo);
            float bonusDamage = 0f;
            if(missleCount > 1)
            {
                bonusDamage = damageStat / 2f * (missleCount - 1);
            }
            FireProjectileInfo fireProjectileInfo = new FireProjectileInfo
            {
                crit = base.RollCrit(),
                owner = base.gameObject,
                position = base.FindModelChild(muzzle).transform.position,
                projectilePrefab = this.projectilePrefab,
                damageTypeOverride = DamageTypeCombo.GenericSpecial,
                rotation = Util.QuaternionSafeLookRotation(this.currentTrajectoryInfo.finalRay.direction + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * spread, Vector3.up),
                speedOverride = base.currentTrajectoryInfo.speedOverride,
                damage = this.damageCoefficient * this.damageStat + bonusDamage
            };
            
            if (this.setFuse)
            {
                // Only used when setFuse is true, and OnEnter sets it false.
                fireProjectileInfo.fuseOverride = this.currentTrajectoryInfo.travelTime;
            }
            // Lets the base class adjust the projectile info before it is fired.
            this.ModifyProjectile(ref fireProjectileInfo);
            ProjectileManager.instance.FireProjectile(fireProjectileInfo);
            // A grounded shot changes velocity by nothing; an airborne one pushes the tank 2
            // units/s back against the aim for each missile.
            if(this.characterMotor.isGrounded)base.characterMotor.velocity -= this.currentTrajectoryInfo.finalRay.direction * 0f;
            else base.characterMotor.velocity -= this.currentTrajectoryInfo.finalRay.direction * 2f;
        }
        public override void OnExit()
        {
            base.OnExit();
            base.characterMotor.walkSpeedPenaltyCoefficient = 1f;
            // source is the aiming state that set the override, so the same source object is used
            // to remove it.
            skillLocator.utility.UnsetSkillOverride(source, Modules.Survivors.BasicTank.disabledSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            controller.missleLauncherAiming = false;
            controller.missleLauncherFired = false;
        }
    }
}
