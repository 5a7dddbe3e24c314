/*
 * Rights a crashed tank and returns it to Normal. Update eases the ROOT child's local rotation
 * back to identity each frame. In FixedUpdate, while pitch or roll still exceeds the critical
 * angle and the tank is grounded, the ROOT position offset left by Crash is cleared and the body
 * is pushed upward. Once the tank is within limits, the authority counts down
 * currentRecoverWaitTime, which Crash primed, and then forces Normal. OnExit snaps ROOT's rotation
 * to identity so no partial lerp is left.
 */
using RoR2;
using UnityEngine;
using EntityStates;
using TanksMod.Modules.Components.BasicTank;
using R2API.Networking.Interfaces;
using R2API.Networking;
using TanksMod.Modules.Networking;

namespace TanksMod.States.Tank
{
    internal class CrashRecover : BaseState
    {
        private TankController tank;
        private VisualRuntime visual;

        private EntityStateMachine tankStateMachine;

        bool recovered;

        public override void OnEnter()
        {
            tank = base.gameObject.GetComponent<TankController>();
            visual = base.gameObject.GetComponent<VisualRuntime>();

            tankStateMachine = EntityStateMachine.FindByCustomName(this.gameObject, "Tank");

            Util.PlaySound("Play_ThrusterSound", base.gameObject);
            base.OnEnter();
        }
        public override void Update()
        {
            Transform root = base.FindModelChild("ROOT");

            base.Update();

            // Quaternion.Lerp clamps t to [0, 1]; at 60 fps t is about 0.17, so each frame closes
            // roughly a sixth of the remaining angle.
            root.transform.localRotation = Quaternion.Lerp(root.transform.localRotation, new Quaternion(0,0,0,1), 10*Time.deltaTime);
            visual.resetRootRotationToGround = false;
        }
        public override void FixedUpdate()
        {
            Transform root = base.FindModelChild("ROOT");

            base.FixedUpdate();
            if (isAuthority) new PerformCrashEffectsNetworkRequest(base.characterBody.netId, false).Send(NetworkDestination.Clients);
            if (tank.currentPitchAngle > tank.criticalLimitAngle || tank.currentRollAngle > tank.criticalLimitAngle)
            {
                if (base.characterMotor.isGrounded)
                {
                    if (!recovered)
                    {
                        root.transform.localPosition = Vector3.zero;
                        // The two body checks are independent. One body type gets a Jump with zero
                        // horizontal and full vertical multiplier; the other is forced off the
                        // ground for 0.1 s and given 10 units of upward speed.
                        if (Modules.Helpers.HasRequiredTankBody(base.characterBody)) base.characterMotor.Jump(0f, 1f, false);
                        if (Modules.Helpers.HasRequiredXtraTankBody(base.characterBody)) 
                        {
                            base.characterMotor.Motor.ForceUnground(0.1f);
                            base.characterMotor.velocity += new Vector3(0f, 10f, 0f);
                        }
                    }
                }
            }
            else
            {
                // Only the authority decrements the timer, and only the authority acts on it
                // below.
                if (isAuthority) tank.currentRecoverWaitTime -= Time.deltaTime;
                if (tank.currentRecoverWaitTime <= 0f)
                {
                    if (isAuthority)
                    {
                        Normal normalState = new Normal();
                        normalState.forceState = true;
                        tankStateMachine.SetNextState(normalState);
                    }
                }
            }
        }
        public override void OnExit()
        {
            Transform root = base.FindModelChild("ROOT");

            base.OnExit();
            root.transform.localRotation = new Quaternion(0, 0, 0, 1);
            visual.resetRootRotationToGround = false;
        }
    }
}
