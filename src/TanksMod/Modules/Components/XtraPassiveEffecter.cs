/*
 * For 0.2 seconds, drives targetMotor's velocity from ownerMotor, lifting a grounded target off
 * the ground, then removes itself and clears the attack's ignored health components.
 */
using RoR2;
using TanksMod.Modules.Components.BasicTank;
using UnityEngine;

namespace TanksMod.Modules.Components
{
    public class XtraPassiveEffecter : MonoBehaviour
    {
        public TankMotor ownerMotor;
        public TankMotor targetMotor;

        public OverlapAttack attack;

        private void Start()
        {
            Destroy(this, 0.2f);
        }

        private void FixedUpdate()
        {
            if (targetMotor.isGrounded)
            {
                targetMotor.Motor.ForceUnground();
                targetMotor.velocity = ownerMotor.currentVelocity;
            }
            else
            {
                // An airborne target gets twice the owner's velocity, while a grounded one gets
                // the same velocity after being ungrounded.
                targetMotor.velocity = ownerMotor.currentVelocity * 2;
            }
        }

        private void OnDestroy()
        {
            attack.ResetIgnoredHealthComponents();
        }
    }
}
