/*
 * Loads the mod's asset bundle and optional sound bank from the folder beside the mod's assembly,
 * then fills static fields with models, projectiles and effects taken from the bundle. Initialize
 * must run before any of these fields is read, and if the bundle cannot be loaded it returns early
 * and every asset field stays null. Each effect passes through LoadEffect, which gives the prefab
 * the components the game's effect system needs and registers an EffectDef with Content.
 * CreateNetworkSoundEventDef registers sound events with Content in the same way. Icons and
 * crosshairs are looked up on demand, and ConvertAllRenderersToHopooShader moves a model's
 * materials onto the game's HGStandard shader.
 */
using R2API;
using RoR2;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.Modules
{
    internal static class Assets
    {
        /// <summary>
        /// Loaded only while this is null, so a repeated Initialize reuses the bundle already
        /// loaded instead of loading the file a second time.
        /// </summary>
        internal static AssetBundle mainAssetBundle;

        internal static GameObject tankModel, tankXtraModel, tankNemesisModel, tankParametersEditor;
        internal static Sprite NoPowerIcon;

        internal static GameObject basicTankCannonProjectile, basicAAProjectile, basicFlameThrowerPellet, grenadeLauncherPellet, splashCannonProjectile, splashCannonPellet,
            obliteratorCannonProjectile, piercingCannonProjectile, knockerCannonProjectile, mausCannonProjectile, howitzerCannonProjectile, howitzerCannonDummyProjectile,
            autoCannonProjectile, autoCannonLastProjectile, basicTankLandmine, basicTankMiniLandmine, basicLargeTankMissile, basicSmallTankMissile, fireBarrel;

        internal static GameObject mainCannonImpactExplosionEffect, snowImpactEffect, largeMissleImpactEffect, aaGunFireEffect, rogueCannonFireEffect, smokeRingVertical,
            cannonFireEffect, lightningBurstEffect, cromwellCannonFireEffect, frenchGunFireEffect, howitzerCannonFireEffect, tSixtyTwoCannonFireEffect, missleLauncherFireEffect,
            laserEffect, laserMuzzleEffect, smokeRing, laserImpactEffect, cannonImpactExplosion, evadeEffect, mausCannonFireEffect, PA_EMP_ShockExplosionEffect, snowFireEffect,
            aaCannonNearTargetExplodeEffect, overclockImpactEffect, barrelingLauncherFireEffect, barrelFireExplosionEffect, selfDestructEffect, tank02CannonFireEffect,
            miniMineLauncher, grenadeLauncherFireEffect, microMissleSmokeInitialEffect, trencherEmergeEffect, howitzerCannonFailedChargeEffect, obliteratorCannonFireEffect,
            bigBadCannonProjectileImpactEffect;

        internal static void Initialize()
        {
            string folder = Path.GetDirectoryName(typeof(Assets).Assembly.Location);
            // The bundle file carries a .txt extension but is read as an asset bundle from the
            // assembly's own folder.
            if (mainAssetBundle == null) mainAssetBundle = AssetBundle.LoadFromFile(Path.Combine(folder, "tanksbundle.txt"));
            string bank = Path.Combine(folder, "TanksModBank.bnk");
            // The sound bank is optional: without the file no bank is added. It is added before
            // the bundle check, so the sounds register even when the bundle is missing.
            if (File.Exists(bank)) SoundAPI.SoundBanks.Add(File.ReadAllBytes(bank));
            // Without the bundle, every model, projectile and effect field stays null and no
            // EffectDef is registered, so code reading these fields must allow for null.
            if (mainAssetBundle == null) return;

            tankModel = mainAssetBundle.LoadAsset<GameObject>("mdlBasicTank");
            tankXtraModel = mainAssetBundle.LoadAsset<GameObject>("mdlBasicXtraTank");
            tankNemesisModel = mainAssetBundle.LoadAsset<GameObject>("mdlBasicNemesisTank");
            tankParametersEditor = mainAssetBundle.LoadAsset<GameObject>("TankParametersEditor");
            NoPowerIcon = mainAssetBundle.LoadAsset<Sprite>("NoPowerIcon");

            basicTankCannonProjectile = mainAssetBundle.LoadAsset<GameObject>("BasicTankCannonProjectile");
            basicAAProjectile = mainAssetBundle.LoadAsset<GameObject>("BasicAAProjectile");
            basicFlameThrowerPellet = mainAssetBundle.LoadAsset<GameObject>("BasicFlameThrowerPellet");
            grenadeLauncherPellet = mainAssetBundle.LoadAsset<GameObject>("GrenadeLauncherPellet");
            splashCannonProjectile = mainAssetBundle.LoadAsset<GameObject>("SplashCannonProjectile");
            splashCannonPellet = mainAssetBundle.LoadAsset<GameObject>("SplashCannonPellet");
            obliteratorCannonProjectile = mainAssetBundle.LoadAsset<GameObject>("ObliteratorCannonProjectile");
            piercingCannonProjectile = mainAssetBundle.LoadAsset<GameObject>("PiercingCannonProjectile");
            knockerCannonProjectile = mainAssetBundle.LoadAsset<GameObject>("KnockerCannonProjectile");
            mausCannonProjectile = mainAssetBundle.LoadAsset<GameObject>("MausCannonProjectile");
            howitzerCannonProjectile = mainAssetBundle.LoadAsset<GameObject>("HowitzerCannonProjectile");
            howitzerCannonDummyProjectile = mainAssetBundle.LoadAsset<GameObject>("HowitzerCannonDummyProjectile");
            autoCannonProjectile = mainAssetBundle.LoadAsset<GameObject>("AutoCannonProjectile");
            autoCannonLastProjectile = mainAssetBundle.LoadAsset<GameObject>("AutoCannonLastProjectile");
            basicTankLandmine = mainAssetBundle.LoadAsset<GameObject>("BasicTankLandmine");
            basicTankMiniLandmine = mainAssetBundle.LoadAsset<GameObject>("BasicTankMiniLandmine");
            basicLargeTankMissile = mainAssetBundle.LoadAsset<GameObject>("BasicLargeTankMissile");
            basicSmallTankMissile = mainAssetBundle.LoadAsset<GameObject>("BasicSmallTankMissile");
            fireBarrel = mainAssetBundle.LoadAsset<GameObject>("FireBarrel");

            // The second argument becomes both the EffectComponent's soundName and the EffectDef's
            // spawnSoundEventName. The impact explosions share one event name.
            mainCannonImpactExplosionEffect = LoadEffect("MainCannonImpactExplosionEffect", "Play_CannonImpactExplosion");
            snowImpactEffect = LoadEffect("SnowImpactEffect", "Play_CannonImpactExplosion");
            largeMissleImpactEffect = LoadEffect("LargeMissleImpactEffect", "Play_CannonImpactExplosion");
            aaGunFireEffect = LoadEffect("AAGunFireEffect", "");
            rogueCannonFireEffect = LoadEffect("RogueCannonFireEffect", "");
            smokeRingVertical = LoadEffect("SmokeRingVertical", "");
            cannonFireEffect = LoadEffect("CannonFireEffect", "");
            lightningBurstEffect = LoadEffect("LightningBurstEffect", "");
            cromwellCannonFireEffect = LoadEffect("CromwellCannonFireEffect", "");
            frenchGunFireEffect = LoadEffect("FrenchGunFireEffect", "");
            howitzerCannonFireEffect = LoadEffect("HowitzerCannonFireEffect", "");
            tSixtyTwoCannonFireEffect = LoadEffect("TSixtyTwoCannonFireEffect", "");
            missleLauncherFireEffect = LoadEffect("MissleLauncherFireEffect", "");
            laserEffect = LoadEffect("LaserEffect", "");
            laserMuzzleEffect = LoadEffect("LaserMuzzleEffect", "");
            smokeRing = LoadEffect("SmokeRing", "");
            laserImpactEffect = LoadEffect("LaserImpactEffect", "");
            cannonImpactExplosion = LoadEffect("CannonImpactExplosion", "Play_CannonImpactExplosion");
            evadeEffect = LoadEffect("EvadeEffect", "");
            mausCannonFireEffect = LoadEffect("MausCannonFireEffect", "");
            PA_EMP_ShockExplosionEffect = LoadEffect("PA_EMP_ShockExplosionEffect", "");
            snowFireEffect = LoadEffect("SnowFireEffect", "");
            aaCannonNearTargetExplodeEffect = LoadEffect("AACannonNearTargetExplodeEffect", "");
            overclockImpactEffect = LoadEffect("OverclockImpactEffect", "");
            barrelingLauncherFireEffect = LoadEffect("BarrelingLauncherFireEffect", "");
            barrelFireExplosionEffect = LoadEffect("BarrelFireExplosionEffect", "");
            selfDestructEffect = LoadEffect("SelfDestructEffect", "");
            tank02CannonFireEffect = LoadEffect("Tank02CannonFireEffect", "");
            miniMineLauncher = LoadEffect("MiniMineLauncher", "");
            grenadeLauncherFireEffect = LoadEffect("GrenadeLauncherFireEffect", "");
            microMissleSmokeInitialEffect = LoadEffect("MicroMissleSmokeInitialEffect", "");
            trencherEmergeEffect = LoadEffect("TrencherEmergeEffect", "");
            howitzerCannonFailedChargeEffect = LoadEffect("HowitzerCannonFailedChargeEffect", "");
            obliteratorCannonFireEffect = LoadEffect("ObliteratorCannonFireEffect", "");
            bigBadCannonProjectileImpactEffect = LoadEffect("BigBadCannonProjectileImpactEffect", "Play_CannonImpactExplosion");
        }

        /// <summary>
        /// The akId comes from AkSoundEngine.GetIDFromString on the event name, so the name has to
        /// match an event in a loaded bank. The def goes to Content so it joins the mod's content
        /// pack.
        /// </summary>
        internal static NetworkSoundEventDef CreateNetworkSoundEventDef(string eventName)
        {
            NetworkSoundEventDef networkSoundEventDef = ScriptableObject.CreateInstance<NetworkSoundEventDef>();
            networkSoundEventDef.akId = AkSoundEngine.GetIDFromString(eventName);
            networkSoundEventDef.eventName = eventName;
            Content.AddNetworkSoundEventDef(networkSoundEventDef);
            return networkSoundEventDef;
        }

        /// <summary>
        /// Returns null and logs an error when there is no bundle or the asset is missing.
        /// Otherwise it adds each helper component only where the prefab lacks it, so values
        /// already set on the prefab survive; for example, an existing DestroyOnTimer keeps its own
        /// duration instead of getting 12 seconds.
        /// </summary>
        internal static GameObject LoadEffect(string resourceName, string soundName)
        {
            GameObject newEffect = mainAssetBundle ? mainAssetBundle.LoadAsset<GameObject>(resourceName) : null;
            if (!newEffect)
            {
                Debug.LogError("Failed to load effect: " + resourceName);
                return null;
            }
            if (!newEffect.GetComponent<DestroyOnTimer>()) newEffect.AddComponent<DestroyOnTimer>().duration = 12f;
            if (!newEffect.GetComponent<NetworkIdentity>()) newEffect.AddComponent<NetworkIdentity>();
            if (!newEffect.GetComponent<VFXAttributes>()) newEffect.AddComponent<VFXAttributes>().vfxPriority = VFXAttributes.VFXPriority.Always;
            EffectComponent effect = newEffect.GetComponent<EffectComponent>() ?? newEffect.AddComponent<EffectComponent>();
            // These EffectComponent settings are written every time, even on a prefab that had its
            // own. The effect keeps its prefab scale, ignoring the effect data's scale, and is
            // placed at and parented to the referenced transform.
            effect.applyScale = false;
            effect.parentToReferencedTransform = true;
            effect.positionAtReferencedTransform = true;
            effect.soundName = soundName;
            Content.AddEffectDef(new EffectDef { prefab = newEffect, prefabName = resourceName, spawnSoundEventName = soundName });
            return newEffect;
        }

        /// <summary>
        /// Builds the asset name as "tex" + name + "Icon", so "Cannon" looks up "texCannonIcon".
        /// Returns null when the bundle is absent.
        /// </summary>
        internal static Sprite LoadIcon(string name)
        {
            return mainAssetBundle ? mainAssetBundle.LoadAsset<Sprite>("tex" + name + "Icon") : null;
        }

        /// <summary>
        /// Uses the base game's resources rather than the bundle, so it works without it;
        /// "Standard" loads "Prefabs/Crosshair/StandardCrosshair".
        /// </summary>
        internal static GameObject LoadCrosshair(string crosshairName)
        {
            return LegacyResourcesAPI.Load<GameObject>("Prefabs/Crosshair/" + crosshairName + "Crosshair");
        }

        /// <summary>
        /// Returns at once for a null object. Otherwise it covers renderers on inactive children
        /// too and edits sharedMaterials, so every other object using those same materials is
        /// switched to HGStandard as well.
        /// </summary>
        internal static void ConvertAllRenderersToHopooShader(GameObject objectToConvert)
        {
            if (!objectToConvert) return;
            Shader hopooShader = LegacyResourcesAPI.Load<Shader>("Shaders/Deferred/HGStandard");
            foreach (Renderer renderer in objectToConvert.GetComponentsInChildren<Renderer>(true))
                foreach (Material material in renderer.sharedMaterials)
                    if (material) material.shader = hopooShader;
        }
    }
}
