/*
 * Configures LaserBase for the normal full-charge cannon shot: 45 times damage, ignite on hit, no
 * falloff, a 2-unit hit radius with world geometry as the stopper mask, and a red beam. All values
 * are set before base.OnEnter runs, while procCoefficient and baseDuration keep the LaserBase
 * defaults.
 */
using RoR2;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.CelestialCannon
{
    internal class CelestialCannonFull : LaserBase
    {
        public override void OnEnter()
        {
            damageCoefficient = 45f;
            damageType = RoR2.DamageType.IgniteOnHit;
            falloffModel = RoR2.BulletAttack.FalloffModel.None;
            smartCollision = true;
            stopperMask = RoR2.LayerIndex.world.mask;
            hitScanRadius = 2f;
            characterKnockbackForce = 10f;
            laserScale = 1f;
            laserColor = Color.red;
            laserImpactSize = 2f;
            laserMuzzleSize = 3f;
            sound = "Play_CelestialCannonFull";
            recoilAmplitude = 1f;
            base.OnEnter();
        }
    }
}
