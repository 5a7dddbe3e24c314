/*
 * Turns the raw assets held by the scepter Assets class into projectile prefabs, one per upgraded
 * cannon, and stores them in static fields. Five assets go straight through the shared
 * CreateBasicProjectile helper. The G/A and rain assets are first given extra components or
 * settings and then passed to CreateProjectile. RegisterProjectiles therefore depends on
 * Assets.PopulateAssets having already filled its fields. The rain variant also needs
 * TanksMod.Modules.Projectiles.cannonMKIIPelletPrefab to exist already.
 */
using EntityStates;
using RoR2;
using TanksMod.Modules;
using UnityEngine;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.Modules
{
    internal static class Projectiles
    {
        internal static GameObject doctorsCannonProjectilePrefab;

        internal static GameObject fatmansCannonProjectilePrefab;

        internal static GameObject boxersCannonProjectilePrefab;

        internal static GameObject fracturedCannonProjectilePrefab;

        internal static GameObject gaCannonProjectilePrefab;

        internal static GameObject rainCannonProjectilePrefab;

        internal static GameObject oueCannonProjectilePrefab;

        internal static void RegisterProjectiles()
        {
            // If Assets.PopulateAssets bailed out on a missing bundle, every argument here is
            // null.
            doctorsCannonProjectilePrefab = TanksMod.Modules.Projectiles.CreateBasicProjectile(Assets.doctorsCannonProjectile);

            fatmansCannonProjectilePrefab = TanksMod.Modules.Projectiles.CreateBasicProjectile(Assets.fatmansCannonProjectile);

            boxersCannonProjectilePrefab = TanksMod.Modules.Projectiles.CreateBasicProjectile(Assets.boxersCannonProjectile);

            fracturedCannonProjectilePrefab = TanksMod.Modules.Projectiles.CreateBasicProjectile(Assets.fracturedCannonProjectile);

            gaCannonProjectilePrefab = CreateGACannonProjectile(Assets.gaCannonProjectile);

            rainCannonProjectilePrefab = CreateRainCannonProjectile(Assets.rainCannonProjectile);

            oueCannonProjectilePrefab = TanksMod.Modules.Projectiles.CreateBasicProjectile(Assets.oueCannonProjectile);
        }

        /// <summary>
        /// Components are added to the loaded asset itself rather than to a copy made here. Calling
        /// this a second time would add a second EntityStateMachine and target finder.
        /// </summary>
        private static GameObject CreateGACannonProjectile(GameObject projectileAsset)
        {
            var entityStateMachine = projectileAsset.gameObject.AddComponent<EntityStateMachine>();
            // Initial and main state are both DetonateNearTarget. The projectile starts in that
            // state and returns to it whenever its machine falls back to main.
            entityStateMachine.initialStateType = new SerializableEntityStateType(
                typeof(SkillStates.Projectile.GAProjectile.DetonateNearTarget));
            entityStateMachine.mainStateType = new SerializableEntityStateType(
                typeof(SkillStates.Projectile.GAProjectile.DetonateNearTarget));

            var targetFinder = projectileAsset.gameObject.AddComponent<RoR2.Projectile.ProjectileSphereTargetFinder>();
            // Searches for targets within 5.5 units. The same tolerance applies vertically for
            // flying targets.
            targetFinder.lookRange = 5.5f;
            // An interval of 0 means a new search is made on every update instead of on a timer.
            targetFinder.targetSearchInterval = 0;
            targetFinder.flierAltitudeTolerance = 5.5f;

            return TanksMod.Modules.Projectiles.CreateProjectile(projectileAsset);
        }

        private static GameObject CreateRainCannonProjectile(GameObject projectileAsset)
        {
            // On impact, this spawns the MK II pellet prefab as child projectiles. It reads that
            // prefab at call time, so the pellet must already be registered or the children will
            // be null.
            projectileAsset.GetComponent<RoR2.Projectile.ProjectileImpactExplosion>().childrenProjectilePrefab = TanksMod.Modules.Projectiles.cannonMKIIPelletPrefab;
            // Marks this projectile's damage as area-of-effect.
            projectileAsset.GetComponent<RoR2.Projectile.ProjectileDamage>().damageType = DamageType.AOE;

            return TanksMod.Modules.Projectiles.CreateProjectile(projectileAsset);
        }
    }
}
