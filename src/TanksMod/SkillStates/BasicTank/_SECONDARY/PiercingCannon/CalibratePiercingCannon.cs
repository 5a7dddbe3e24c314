/*
 * Hold-to-charge state that picks how the piercing cannon fires from how long the secondary key is
 * held. Releasing before 0.5 s fires the projectile version. From 0.5 s the zoom-in sound plays
 * once and the field of view narrows to 40. Releasing between 0.5 and 1.5 s cancels the shot and
 * shortens the wait for the recharge. Past 1.5 s a click plays once, and releasing fires the
 * hitscan version.
 */
using EntityStates;
using RoR2;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.PiercingCannon
{
    internal class CalibratePiercingCannon : BasicSkillBase
    {
        public CharacterCameraParams cameraParams = null;

        private CameraTargetParams.CameraParamsOverrideHandle cameraParamsOverrideHandle;
        private bool playZoomInSound = false;
        /// <summary>
        /// Holds the zoom-in sound's playing ID so the cancel branch can stop it.
        /// </summary>
        private uint zoomInSound = 0u;
        private bool playClickSound = false;

        public override void OnEnter()
        {
            base.OnEnter();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (base.isAuthority)
            {
                if (base.fixedAge > 0.5f)
                {
                    if (!playZoomInSound)
                    {
                        zoomInSound = Util.PlaySound("Play_PiercingCannonCalibrateZoomIn", base.gameObject);
                        playZoomInSound = true;
                    }
                    if (!cameraParamsOverrideHandle.isValid)
                    {
                        CameraTargetParams.CameraParamsOverrideRequest overrideRequest = new CameraTargetParams.CameraParamsOverrideRequest
                        {
                            cameraParamsData = {
                            fov = 40,
                        },
                        };
                        // The override blends in over 1 second; the validity check above adds it
                        // only once per state.
                        cameraParamsOverrideHandle = base.cameraTargetParams.AddParamsOverride(overrideRequest, 1f);
                    }
                    if (base.fixedAge > 1.5f) {
                        if (!playClickSound)
                        {
                            Util.PlaySound("Play_PiercingCannonCalibrated", base.gameObject);
                            playClickSound = true;
                        }
                        if (!IsKeyDownAuthority()) {
                            outer.SetNextState(new ShootPiercingCannonHitScan());
                        }
                    } else {
                        if (!IsKeyDownAuthority())
                        {
                            AkSoundEngine.StopPlayingID( this.zoomInSound);
                            Util.PlaySound("Play_PiercingCannonCalibrateZoomOut", base.gameObject);
                            // The recharge stopwatch jumps to one second short of the full
                            // interval, so the charge returns about a second later; with an 8 s
                            // interval it restarts at 7 s.
                            base.skillLocator.secondary.rechargeStopwatch = base.skillLocator.secondary.baseSkill.baseRechargeInterval-1;
                            outer.SetNextStateToMain();
                        }
                    }
                }
                else {
                    if (!IsKeyDownAuthority())
                    {
                        outer.SetNextState(new ShootPiercingCannonProjectile());
                    }
                }
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            if (base.isAuthority)
            {
                if (cameraParamsOverrideHandle.isValid)
                {
                    // The override blends out over 0.1 s, and resetting the handle marks it
                    // invalid so it is not removed twice.
                    base.cameraTargetParams.RemoveParamsOverride(cameraParamsOverrideHandle, 0.1f);
                    cameraParamsOverrideHandle = default(CameraTargetParams.CameraParamsOverrideHandle);
                }
            }
        }
    }
}
