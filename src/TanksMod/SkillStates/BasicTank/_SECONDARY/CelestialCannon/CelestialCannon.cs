/*
 * Configures a LaserBase shot after the base entry runs: 18x damage that ignites on hit, a
 * half-scale magenta beam, its own sound and light recoil.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.CelestialCannon
{
    class CelestialCannon : TanksMod.SkillStates.BasicTank._BASE.Cannon.LaserBase
    {
        public override void OnEnter()
        {
            base.OnEnter();

            damageCoefficient = 18f;
            damageType = DamageType.IgniteOnHit;

            laserScale = 0.5f;
            laserColor = Color.magenta;

            sound = "Play_CelestialCannon";

            recoilAmplitude = 1f;
        }
    }
}
