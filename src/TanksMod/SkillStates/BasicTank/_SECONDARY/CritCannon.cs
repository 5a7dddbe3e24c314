/*
 * Cannon shot that always crits, and its damage coefficient grows with the body's crit chance.
 */
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY
{
    public class CritCannon : CannonBase
    {

        public override GameObject projectilePrefab => Projectiles.cannonProjectilePrefab;
        public override GameObject effectPrefab => Assets.cannonFireEffect;
        public override bool forceCrit => true;
        public override float spreadBloom => 1.5f;
        public override float minSpread => 0.1f;
        public override float maxSpread => 1f;
        public override float recoilAmplitude => 1f;

        public override void OnEnter()
        {
            // Set before base.OnEnter so the base fires with it; at crit 1 the coefficient is 12,
            // and at crit 101 it is 12 + 100 × 0.15 = 27.
            damageCoefficient = 12f + (base.characterBody.crit - 1f) * 0.15f;
            base.OnEnter();
        }
    }
}
