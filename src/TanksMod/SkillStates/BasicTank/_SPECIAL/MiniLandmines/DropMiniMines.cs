/*
 * Drops mini landmines one at a time until the special skill's stock runs out. OnEnter sets up the
 * throwable-aim base with a 25-unit reach, gravity and the Toolbot stun-drone visualizers, records
 * the minefield skill as the last one used and primes the timer. Every 0.1 s FixedUpdate fires a
 * mine from the current muzzle, spends one stock and rotates through six launcher muzzles. The
 * state returns to main when the stock is empty or the tank's state machine is in Crash.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using System;
using TanksMod.Modules;
using TanksMod.SkillStates.Projectile;
using TanksMod.States.Tank;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SPECIAL.MiniLandmines
{
    internal class DropMiniMines : TankAimThrowableBase
    {
        private EntityStates.Toolbot.AimStunDrone goodState;

        /// <summary>
        /// Launcher ids 1 to 6 map to these six fields in order, so mines leave from SpecialMuzzle
        /// 1, 0, 3, 2, 5, 4 and then repeat.
        /// </summary>
        [SerializeField]
        public string targetMuzzle1 = "SpecialMuzzle1";

        [SerializeField]
        public string targetMuzzle2 = "SpecialMuzzle0";

        [SerializeField]
        public string targetMuzzle3 = "SpecialMuzzle3";

        [SerializeField]
        public string targetMuzzle4 = "SpecialMuzzle2";

        [SerializeField]
        public string targetMuzzle5 = "SpecialMuzzle5";

        [SerializeField]
        public string targetMuzzle6 = "SpecialMuzzle4";

        [SerializeField]
        public string targetMuzzle = "";

        public static GameObject effectPrefab = Assets.miniMineLauncher;

        [SerializeField]
        public float force = 0f;

        private bool fired = false;

        private float hasFiredTime;
        private int launcherId;
        public override void OnEnter()
        {
            if (goodState == null)
            {
                goodState = new EntityStates.Toolbot.AimStunDrone();
            }
            maxDistance = 25f;
            rayRadius = 0f;
            arcVisualizerPrefab = this.goodState.arcVisualizerPrefab;
            projectilePrefab = Projectiles.miniLandminePrefab;
            endpointVisualizerPrefab = this.goodState.endpointVisualizerPrefab;
            endpointVisualizerRadiusScale = 5f;
            setFuse = false;
            damageCoefficient = 7.5f;
            baseMinimumDuration = 0.2f;
            projectileBaseSpeed = 80f;
            useGravity = true;
            base.OnEnter();
            controller.lastSkillUsed = TanksMod.Modules.Survivors.BasicTank.mineFieldWallSkillDef;
            launcherId = 1;
            this.targetMuzzle = this.targetMuzzle1;
            // The timer starts at 1, already past the 0.1 s threshold, so the first mine leaves on
            // the first FixedUpdate.
            hasFiredTime = 1f;
            this.fired = true;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (launcherId == 1) this.targetMuzzle = this.targetMuzzle1;
            if (launcherId == 2) this.targetMuzzle = this.targetMuzzle2;
            if (launcherId == 3) this.targetMuzzle = this.targetMuzzle3;
            if (launcherId == 4) this.targetMuzzle = this.targetMuzzle4;
            if (launcherId == 5) this.targetMuzzle = this.targetMuzzle5;
            if (launcherId == 6) this.targetMuzzle = this.targetMuzzle6;

            if (this.fired)
            {
                // Inside FixedUpdate, Unity reports Time.deltaTime as the fixed step, so the timer
                // advances by one physics step per tick.
                hasFiredTime += Time.deltaTime;
                if (hasFiredTime >= 0.1f)
                {
                    // With stock left a mine fires, and at zero stock the state ends; in both
                    // cases the launcher id advances and the timer resets.
                    if (base.skillLocator.special.stock > 0) {

                        FireMine();
                    }
                    else
                    {
                        this.outer.SetNextStateToMain();
                    }
                    if (launcherId < 6) {
                        launcherId++;
                    } else {
                        launcherId = 1;
                    }
                    hasFiredTime = 0f;
                }
                // This is checked every tick while firing, so a switch of the tank state machine
                // to Crash cuts the volley short.
                if (this.controller.tankStateMachine.state.GetType() == typeof(Crash))
                    this.outer.SetNextStateToMain();
            }

        }
        protected virtual void FireMine()
        {
            if (base.isAuthority)
            {
                base.UpdateTrajectoryInfo(out this.currentTrajectoryInfo);
                // The trajectory is refreshed for each mine so it follows the current aim. The
                // rotation adds a random offset of up to about ±0.1 per axis to scatter each mine.
                FireProjectileInfo fireProjectileInfo = new FireProjectileInfo
                {
                    crit = base.RollCrit(),
                    owner = base.gameObject,
                    position = base.FindModelChild(targetMuzzle).transform.position,
                    projectilePrefab = this.projectilePrefab,
                    damageTypeOverride = DamageTypeCombo.GenericSpecial,
                    rotation = Util.QuaternionSafeLookRotation(this.currentTrajectoryInfo.finalRay.direction+new Vector3(UnityEngine.Random.Range(-1f,1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))*0.049999997f* 2f,Vector3.up),
                    speedOverride = this.currentTrajectoryInfo.speedOverride,
                    damage = this.damageCoefficient * this.damageStat
                };

                // OnEnter sets setFuse to false, so the fuse override is skipped.
                if (this.setFuse)
                {
                    fireProjectileInfo.fuseOverride = this.currentTrajectoryInfo.travelTime;
                }
                EffectManager.SimpleMuzzleFlash(effectPrefab, base.gameObject, targetMuzzle, true);
                this.ModifyProjectile(ref fireProjectileInfo);
                ProjectileManager.instance.FireProjectile(fireProjectileInfo);
                // Stock is spent only on the authority and only when a mine actually fires.
                base.skillLocator.special.stock -= 1;
            }
        }

        public override void OnExit()
        {
            base.OnExit();
        }
        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.PrioritySkill;
        }
    }
}
