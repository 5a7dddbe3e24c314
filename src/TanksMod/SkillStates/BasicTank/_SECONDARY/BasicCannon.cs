/*
 * Plain cannon shot that keeps CannonBase's behavior and swaps in a heavier projectile and muzzle
 * effect, a 54 damage coefficient, a recoil amplitude of 3 and its own fire sound.
 */
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY
{
    public class BasicCannon : CannonBase
    {

        public override GameObject effectPrefab => Assets.mausCannonFireEffect;
        public override GameObject projectilePrefab => Projectiles.mausCannonProjectilePrefab;
        public override float damageCoefficient => 54f;
        public override float recoilAmplitude => 3f;
        public override RoR2.NetworkSoundEventDef sound => Sounds.basicCannonSound;
    }
}
