/*
 * Fires the piercing cannon shell through CannonBase, setting only its fire effect, projectile,
 * 25x damage coefficient and sound; every other value keeps the base default.
 */
using RoR2.Projectile;
using TanksMod.Modules;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.PiercingCannon
{
	public class ShootPiercingCannonProjectile : TanksMod.SkillStates.BasicTank._BASE.Cannon.CannonBase
	{
		public override UnityEngine.GameObject effectPrefab { get; } = Assets.tSixtyTwoCannonFireEffect;
		public override UnityEngine.GameObject projectilePrefab => Projectiles.tSixtyTwoCannonProjectilePrefab;
		public override float damageCoefficient { get; set; } = 25f;
		public override RoR2.NetworkSoundEventDef sound { get; } = Sounds.piercingCannonSound;

	}
}
