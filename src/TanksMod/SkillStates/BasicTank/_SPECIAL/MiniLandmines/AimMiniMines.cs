/*
 * Aiming state for the mini mines: arc and endpoint visualizer prefabs come from a fresh
 * AimStunDrone instance, and the throwable base is set to a 25-unit range with no projectile and
 * zero damage, so it only aims. When the authority releases the key, the trajectory is captured
 * and the state moves on to DropMiniMines.
 */
using BepInEx.Configuration;
using EntityStates;
using EntityStates.AI.Walker;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.SkillStates.Projectile;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.BasicTank._SPECIAL.MiniLandmines
{
    class AimMiniMines : TankAimThrowableBase
    {
        EntityStates.Toolbot.AimStunDrone goodState;
        public override void OnEnter()
        {
            // Each new state instance starts with this null, so one AimStunDrone is made per entry
            // just to read its visualizer prefabs.
            if (goodState == null)
            {
                goodState = new EntityStates.Toolbot.AimStunDrone();
            }
            this.maxDistance = 25f;
            this.rayRadius = 2f;
            this.arcVisualizerPrefab = goodState.arcVisualizerPrefab;
            // No projectile here; the state only shows the arc, and DropMiniMines is entered on
            // release.
            this.projectilePrefab = null;
            this.endpointVisualizerPrefab = goodState.endpointVisualizerPrefab;
            this.endpointVisualizerRadiusScale = 5f;
            this.setFuse = false;
            this.damageCoefficient = 0;

            this.baseMinimumDuration = 0.2f;
            this.projectileBaseSpeed = 80;
            this.useGravity = true;

            base.OnEnter();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (base.isAuthority)
            {
                // Releasing the key ends aiming; the trajectory captured on that tick is the one
                // that carries over.
                if(!KeyIsDown())
                {
                    //Take a snapshot of CURRENT trajectory info
                    this.UpdateTrajectoryInfo(out currentTrajectoryInfo);
                    outer.SetNextState(new DropMiniMines());
                }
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
