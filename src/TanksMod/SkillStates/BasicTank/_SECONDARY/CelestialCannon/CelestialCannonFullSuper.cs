/*
 * Configures LaserBase for the overcharged cannon shot, with all values set before base.OnEnter.
 * It deals 90 times damage, twice the normal shot, with a proc coefficient of 2. It also has a
 * wider 2.5-unit hit radius, stronger knockback and recoil, and a larger green beam. Its
 * FixedUpdate checks the exit before the base update, so after 0.25 s the authority client moves
 * to CelestialCannonCoolOff, sooner than the 0.5 s baseDuration set here.
 */
using EntityStates;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;
using RoR2;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.CelestialCannon
{
    internal class CelestialCannonFullSuper : LaserBase
    {
        public override void OnEnter()
        {
            damageCoefficient = 90f;
            damageType = RoR2.DamageType.IgniteOnHit;
            falloffModel = RoR2.BulletAttack.FalloffModel.None;
            smartCollision = true;
            stopperMask = RoR2.LayerIndex.world.mask;
            hitScanRadius = 2.5f;
            characterKnockbackForce = 15f;
            procCoefficient = 2f;
            laserScale = 1.6f;
            laserColor = Color.green;
            laserImpactSize = 2.5f;
            laserMuzzleSize = 3.5f;
            sound = "Play_CelestialCannonFullSuper";
            recoilAmplitude = 2f;
            baseDuration = 0.5f;
            base.OnEnter();
        }

        public override void FixedUpdate()
        {
            if (base.isAuthority && base.fixedAge > 0.25f)
            {
                outer.SetNextState(new CelestialCannonCoolOff());
            }
            base.FixedUpdate();
        }
    }
}
