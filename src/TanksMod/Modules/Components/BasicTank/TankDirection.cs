/*
 * Keeps the character's facing yaw in step with the tank controller's root transform each frame,
 * but only on the instance with effective authority.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.BasicTank
{
    public class TankDirection : CharacterDirection
    {
        private TankController tank;

        private void Start()
        {
            base.Start();
            tank = GetComponent<TankController>();
        }

        private void Update()
        {
            this.Simulate(Time.deltaTime);
        }

        private void Simulate(float deltaTime)
        {
            if (!base.hasEffectiveAuthority)
            {
                return;
            }

            // Only the root's yaw is copied; its pitch and roll are ignored.
            this.yaw = tank.root.eulerAngles.y;
        }
    }
}
