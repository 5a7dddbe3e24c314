/*
 * Aiming state for an artillery shot. It sets up the throwable-aim base with a 150-unit reach,
 * gravity, a 50 base speed and the Treebot mortar's endpoint marker. On each authority tick it
 * refreshes the trajectory, and it switches to ShootSplashCannon once the secondary key is
 * released.
 */
using EntityStates;
using EntityStates.Toolbot;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.SkillStates.Projectile;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.ArtilleryCannon
{
    internal class AimSplashCannon : TankAimThrowableBase
    {
        public EntityState shootState = new ShootSplashCannon();

        private EntityStates.Treebot.Weapon.AimMortar goodState;

        public override void OnEnter()
        {
            // An AimMortar instance is created only to borrow its endpoint visualizer prefab.
            // Every field is assigned before base.OnEnter, so the base starts with these values.
            if (goodState == null)
            {
                goodState = new EntityStates.Treebot.Weapon.AimMortar();
            }
            maxDistance = 150f;
            rayRadius = 2f;
            this.arcVisualizerPrefab = null;
            this.projectilePrefab = null;
            this.endpointVisualizerPrefab = this.goodState.endpointVisualizerPrefab;
            this.endpointVisualizerRadiusScale = 5f;
            this.setFuse = false;
            this.damageCoefficient = 0f;
            this.baseMinimumDuration = 0f;
            this.projectileBaseSpeed = 50f;
            this.useGravity = true;
            base.OnEnter();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (base.isAuthority)
            {
                
                base.UpdateTrajectoryInfo(out this.currentTrajectoryInfo);
                if (!base.inputBank.skill2.down)
                {
                    this.outer.SetNextState(this.shootState);
                }
            }
        }

        public override void OnExit()
        {
            base.OnExit();
        }
    }

}
