/*
 * Runs a two-state artillery skill. AimArtilleryCannon runs while the key is held. Each tick it
 * computes a gravity arc from the ray of the scene camera following this body, or from the aim ray
 * when there is no such camera. It redraws the arc and endpoint visualizers, raises the camera
 * pivot and turns the main gun toward the aimed direction. On release the authority passes the
 * latest trajectory to FireArtilleryCannon. That state fires one projectile along the gun's
 * forward axis, kicks the visual weight backward and drives the controller's inter-clip reload
 * gauge until its duration runs out.
 */
using RoR2;
using RoR2.CameraModes;
using TanksMod.Modules.Components.User;
using TanksMod.SkillStates.Projectile;
using UnityEngine;

namespace TanksMod.SkillStates.BasicXtraTank._SECONDARY.ArtilleryCannon {
    class AimArtilleryCannon : TankAimThrowableBase {

        /// <summary>
        /// Holds a camera override only while this state owns one. It is requested on the first
        /// authority tick and removed in OnExit.
        /// </summary>
        private CameraTargetParams.CameraParamsOverrideHandle cameraParamsOverrideHandle;
        private Gun gun;

        /// <summary>
        /// An AimStunDrone instance created only to borrow its arc and endpoint visualizer prefabs.
        /// </summary>
        private EntityStates.Toolbot.AimStunDrone goodState = null;
        /// <summary>
        /// Created in OnEnter and destroyed in OnExit.
        /// </summary>
        private GameObject forceCamObj;

        public override void OnEnter()
        {
            if (goodState == null)
            {
                goodState = new EntityStates.Toolbot.AimStunDrone();
            }
            // These fields are assigned before base.OnEnter, so they are already set when it runs.
            // projectilePrefab stays null because this state only aims; FireArtilleryCannon does
            // the firing.
            this.maxDistance = 1000f;
            this.rayRadius = 0f;
            this.arcVisualizerPrefab = goodState.arcVisualizerPrefab;
            this.projectilePrefab = null;
            this.endpointVisualizerPrefab = goodState.endpointVisualizerPrefab;
            this.endpointVisualizerRadiusScale = 5f;
            this.setFuse = false;
            this.damageCoefficient = 0f;
            this.baseMinimumDuration = 0.2f;
            this.projectileBaseSpeed = 200f;
            this.useGravity = true;
            this.useCustomTrajectoryVisualizers = true;
            this.addedGravity = 10f;
            this.setEndVisualizerPosToEndOfArc = true;

            base.OnEnter();

            // Seeds currentTrajectoryInfo from the body position, so it has a value before the
            // first FixedUpdate.
            this.UpdateTrajectoryInfo(out this.currentTrajectoryInfo, new Ray(base.transform.position, base.GetAimRay().direction));

            gun = GetMainGun();

            forceCamObj = new GameObject("ArtTempForcedCam");
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            // Looks for the camera rig that targets this body. The null-conditional leaves mainCam
            // null when there is none, and the aim ray is used instead.
            Camera mainCam = CameraRigController.instancesList.Find(c => c.target == gameObject)?.sceneCam;

            this.UpdateTrajectoryInfo(out this.currentTrajectoryInfo, mainCam ? new Ray(mainCam.transform.position, mainCam.transform.forward) : GetAimRay());

            EntityStates.AimThrowableBaseAimOnly.TrajectoryInfo trajectoryInfo = currentTrajectoryInfo;

            // Before the visualizers are drawn, the final ray is moved to the tank and pointed
            // along the main gun's forward axis, so the drawn line starts at the gun.
            trajectoryInfo.finalRay.origin = transform.position;
            trajectoryInfo.finalRay.direction = GetMainGun().transform.forward;

            this.UpdateVisualizers(trajectoryInfo);

            if (isAuthority) {
                // The override is requested once and then kept. A pivotVerticalOffset of 12.5
                // raises the camera, blended in over 1 second.
                if (!cameraParamsOverrideHandle.isValid)
                {
                    var overrideRequest = new CameraTargetParams.CameraParamsOverrideRequest();
                    overrideRequest.cameraParamsData.pivotVerticalOffset = 12.5f;
                    cameraParamsOverrideHandle = cameraTargetParams.AddParamsOverride(overrideRequest, 1f);
                }

                // Releasing the key hands the last computed trajectory to FireArtilleryCannon.
                // Only the authority makes this transition.
                if (!KeyIsDown())
                {
                    FireArtilleryCannon nextState = new FireArtilleryCannon();
                    nextState.tInfo = trajectoryInfo;
                    outer.SetNextState(nextState);
                }
            }

            // gun.freeze is set on every tick while aiming and cleared in OnExit.
            gun.freeze = true;
            // Turns the gun toward a point one unit along the aimed direction from the gun's own
            // position.
            controller.visual.RotateTowardVectorDirection(
                gun.transform.position + currentTrajectoryInfo.finalRay.direction,
                transform.gameObject,
                gun.gameObject,
                new Vector3(0,1f,1f),
                new Vector3(45f,0,0),
                "Right",
                10f
            );
        }

        public override void OnExit() {
            base.OnExit();
            gun.freeze = false;

            if (isAuthority) {

                // Removes the override with a 0.5 second blend and resets the handle to default,
                // so isValid reads false again.
                if (cameraParamsOverrideHandle.isValid)
                {
                    cameraTargetParams.RemoveParamsOverride(cameraParamsOverrideHandle, 0.5f);
                    cameraParamsOverrideHandle = default;
                }

                // Hands camera state control back to the rig that follows this body.
                CameraRigController rig = CameraRigController.instancesList.Find(c => c.target == gameObject);
                if (rig) rig.doNotOverrideCameraState = false;
            }

            // Zeroes the reload gauge whenever aiming ends, before FireArtilleryCannon starts
            // counting it again.
            controller.currentInterclipReloadTime = 0f;

            EntityStates.EntityState.Destroy(forceCamObj);
        }

        public override EntityStates.InterruptPriority GetMinimumInterruptPriority() {
            return EntityStates.InterruptPriority.Skill;
        }
    }

    class FireArtilleryCannon : TankAimThrowableBase {
        private EntityStates.Toolbot.AimStunDrone goodState = null;
        public EntityStates.AimThrowableBaseAimOnly.TrajectoryInfo tInfo;

        /// <summary>
        /// The default of 1 second is replaced by the turret's roundsInterReload when it uses
        /// rounds, then divided by attack speed. Example: roundsInterReload 2 at attack speed 1.25
        /// gives 1.6 seconds.
        /// </summary>
        private float baseDuration = 1f;
        private float duration;

        public override void OnEnter() {
            if (goodState == null) {
                goodState = new EntityStates.Toolbot.AimStunDrone();
            }
            this.maxDistance = 1000f;
            this.rayRadius = 0f;
            this.arcVisualizerPrefab = goodState.arcVisualizerPrefab;
            // Unlike the aim state, this state sets a real projectile prefab, because it fires.
            this.projectilePrefab = Modules.Projectiles.artilleryProjectilePrefab;
            this.endpointVisualizerPrefab = goodState.endpointVisualizerPrefab;
            this.endpointVisualizerRadiusScale = 5f;
            this.setFuse = false;
            this.damageCoefficient = 0f;
            this.baseMinimumDuration = 0.2f;
            this.projectileBaseSpeed = 200f;
            this.useGravity = true;

            base.OnEnter();

            if (GetMainTurret() && GetMainTurret().hasRounds) {
                baseDuration = GetMainTurret().roundsInterReload;
            }
            duration = baseDuration / attackSpeedStat;

            Camera mainCam = CameraRigController.instancesList.Find(c => c.target == gameObject)?.sceneCam;

            // Rebuilds the trajectory from the camera on entry and re-aims its final ray along the
            // gun barrel, as the aim state does.
            this.UpdateTrajectoryInfo(out this.currentTrajectoryInfo, mainCam ? new Ray(mainCam.transform.position, mainCam.transform.forward) : GetAimRay());

            var trajectoryInfo = currentTrajectoryInfo;

            trajectoryInfo.finalRay.origin = transform.position;
            trajectoryInfo.finalRay.direction = GetMainGun().transform.forward;

            this.UpdateVisualizers(trajectoryInfo);

            // Only the authority spawns the projectile. DisposeArc and the weight kick run on
            // every instance.
            if (isAuthority) Fire();

            DisposeArc();
            DoFireEffects();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (GetMainTurret() && GetMainTurret().hasRounds) {
                // For turrets that use rounds, the gauge is fixedAge times attack speed, capped at
                // roundsInterReload. Example: 0.8 seconds at attack speed 1.5 reads 1.2.
                controller.currentInterclipReloadTime = fixedAge * attackSpeedStat;

                if (controller.currentInterclipReloadTime >= GetMainTurret().roundsInterReload)
                    controller.currentInterclipReloadTime = GetMainTurret().roundsInterReload;

                // When the secondary has no stock left, the gauge is reset to 0 on each tick.
                if (!(skillLocator.secondary.stock > 0))
                    controller.currentInterclipReloadTime = 0f;
            }

            if (fixedAge > duration && isAuthority)
                outer.SetNextStateToMain();
        }

        private void Fire() {
            float baseTrueDamage = this.damageCoefficient;

            if (GetMainTurret() && GetMainTurret().hasRounds)
                baseTrueDamage = (damageCoefficient - 1f) / GetMainTurret().baseRounds;

            var fireInfo = new RoR2.Projectile.FireProjectileInfo() {
                crit = this.RollCrit(),
                owner = base.gameObject,
                position = base.transform.position,
                projectilePrefab = this.projectilePrefab,
                rotation = Util.QuaternionSafeLookRotation(tInfo.finalRay.direction, Vector3.up),
                speedOverride = tInfo.speedOverride,
                damage = baseTrueDamage * this.damageStat
            };

            // ModifyProjectile receives the info by reference, so it can change it before
            // ProjectileManager fires it.
            this.ModifyProjectile(ref fireInfo);
            RoR2.Projectile.ProjectileManager.instance.FireProjectile(fireInfo);

            EffectManager.SimpleMuzzleFlash(Modules.Assets.rogueCannonFireEffect, base.gameObject, "CannonMuzzle0", true);

            EffectManager.SimpleSoundEffect(Modules.Sounds.artillaryCannonSound.index, transform.position, true);
        }

        private void DoFireEffects() {
            // Pushes the visual weight opposite to the shot direction, scaled by 10.
            controller.visual.AddForceToWeight(-tInfo.finalRay.direction * 10f);
        }
    }
}
