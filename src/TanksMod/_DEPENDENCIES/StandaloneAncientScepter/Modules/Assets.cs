/*
 * Loads the scepter-upgraded cannon projectiles and four impact explosion effects from the mod's
 * shared asset bundle into static fields. The Projectiles module in this namespace reads these
 * fields when it builds its prefabs. PopulateAssets must therefore run before
 * Projectiles.RegisterProjectiles. If the bundle is missing, the fields stay null.
 */
using RoR2;
using UnityEngine;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.Modules
{
    internal static class Assets
    {
        /// <summary>
        /// Raw projectile asset straight from the bundle. Projectiles turns it into a registered
        /// prefab.
        /// </summary>
        internal static GameObject doctorsCannonProjectile;

        internal static GameObject fatmansCannonProjectile;

        internal static GameObject boxersCannonProjectile;

        internal static GameObject fracturedCannonProjectile;

        internal static GameObject gaCannonProjectile;

        internal static GameObject rainCannonProjectile;

        internal static GameObject oueCannonProjectile;

        /// <summary>
        /// The four explosion effects differ only in the effect asset they load. All four pass the
        /// same impact sound event to LoadEffect.
        /// </summary>
        internal static GameObject scepter_Small_ImpactExplosionEffect;

        internal static GameObject scepter_Medium_ImpactExplosionEffect;

        internal static GameObject scepter_Big_ImpactExplosionEffect;

        internal static GameObject scepter_Huge_ImpactExplosionEffect;

        internal static void PopulateAssets()
        {
            // Unity's overloaded bool check treats both a null reference and a destroyed bundle
            // object as false. Returning here leaves every field below null, so any later code
            // that reads them gets nothing to build from.
            if (!TanksMod.Modules.Assets.mainAssetBundle)
            {
                Log.Error("Unable to load AssetBundle for StandaloneAncientScepter.");
                return;
            }

            // Each name must match an asset name inside the bundle exactly. A misspelled name
            // makes LoadAsset return null for that field only, with no error logged here.
            doctorsCannonProjectile = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<GameObject>("SAS_BasicTankCannonProjectile");
            fatmansCannonProjectile = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<GameObject>("SAS_HowitzerCannonProjectile");
            boxersCannonProjectile = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<GameObject>("SAS_KnockerCannonProjectile");
            fracturedCannonProjectile = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<GameObject>("SAS_MausCannonProjectile");
            gaCannonProjectile = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<GameObject>("SAS_AntiAirProjectile");
            rainCannonProjectile = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<GameObject>("SAS_SplashCannonProjectile");
            oueCannonProjectile = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<GameObject>("SAS_ObliteratorCannonProjectile");
            scepter_Small_ImpactExplosionEffect = TanksMod.Modules.Assets.LoadEffect("Scepter_Small_ExplosionEffect", "Play_CannonImpactExplosion");
            scepter_Medium_ImpactExplosionEffect = TanksMod.Modules.Assets.LoadEffect("Scepter_Medium_ExplosionEffect", "Play_CannonImpactExplosion");
            scepter_Big_ImpactExplosionEffect = TanksMod.Modules.Assets.LoadEffect("Scepter_Big_ExplosionEffect", "Play_CannonImpactExplosion");
            scepter_Huge_ImpactExplosionEffect = TanksMod.Modules.Assets.LoadEffect("Scepter_Huge_ExplosionEffect", "Play_CannonImpactExplosion");
        }
    }
}
