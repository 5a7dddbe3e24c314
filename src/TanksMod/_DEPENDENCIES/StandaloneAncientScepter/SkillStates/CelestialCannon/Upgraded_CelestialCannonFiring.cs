/*
 * Fires the upgraded celestial cannon as a continuous white laser through LaserBase and keeps
 * firing until the secondary button is released.
 */
using RoR2;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;
using UnityEngine;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.SkillStates.CelestialCannon
{
    internal class Upgraded_CelestialCannonFiring : LaserBase
    {
        public override void OnEnter()
        {
            // All the laser settings are assigned before base.OnEnter runs, so they are in place
            // when the base state's entry code executes.
            damageCoefficient = 19.25f;
            damageType = DamageType.IgniteOnHit;
            laserScale = 1f;
            laserColor = Color.white;
            sound = "";
            recoilAmplitude = 0f;
            continuous = true;
            base.OnEnter();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Only the authority checks for release. That ends the continuous laser and returns
            // the machine to main.
            if (isAuthority)
                if (inputBank.skill2.justReleased)
                    outer.SetNextStateToMain();
        }
    }
}
