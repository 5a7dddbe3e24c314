/*
 * Builds the mod's projectile prefabs and registers them with the game's content so they can be
 * spawned. RegisterProjectiles is the entry point and can take two paths. One path takes prefabs
 * already loaded by Assets, sets up their components and hands them to CreateProjectile, which
 * sets the Projectile layer, converts renderers and registers them. The other clones the bundle's
 * cannon prefab through CloneProjectilePrefab, tunes it in CreateBaseProjectile with a ghost from
 * CreateGhostPrefab, and registers it with AddProjectile. Results are kept in static fields that
 * stay null until RegisterProjectiles has run, and Assets must already hold its loaded prefabs.
 */
using BepInEx.Configuration;
using EntityStates;
using R2API;
using RoR2;
using RoR2.Audio;
using RoR2.Networking;
using RoR2.Projectile;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using TanksMod.Modules;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.SkillStates.Projectile;
using TanksMod.Modules.Components.Projectile;
using TanksMod.Modules.Components.Projectile._BASE;
using TanksMod.SkillStates.Projectile.FlamethrowerPelletProjectile;
using TanksMod.SkillStates.Landmine;
using TanksMod.SkillStates;

namespace TanksMod.Modules
{
    internal static class Projectiles
    {
        /// <summary>
        /// Shared prefab references read by skill states and other modules; each is assigned once
        /// inside RegisterProjectiles or one of the builders it calls.
        /// </summary>
        internal static GameObject flameThrowerPelletPrefab;
        public static GameObject cannonProjectilePrefab;
        internal static GameObject howitzerCannonProjectilePrefab;
        internal static GameObject howitzerCannonDummyPrefab;
        internal static GameObject cromwellCannonProjectilePrefab;
        internal static GameObject tSixtyTwoCannonProjectilePrefab;
        internal static GameObject mausCannonProjectilePrefab;
        internal static GameObject grenadeLauncherPelletPrefab;
        internal static GameObject microMisslePrefab;
        internal static GameObject misslePrefab;
        internal static GameObject aaGunProjectilePrefab;
        internal static GameObject cannonMKIIProjectilePrefab;
        /// <summary>
        /// Assigned as a side effect of CreateBasicSplashCannonProjectile, which also links it as
        /// the child projectile of cannonMKIIProjectilePrefab.
        /// </summary>
        internal static GameObject cannonMKIIPelletPrefab;
        internal static GameObject landminePrefab;
        internal static GameObject miniLandminePrefab;
        internal static GameObject fireBarrelPrefab;
        /// <summary>
        /// Assigned as a side effect of CreateFireBarrelProjectile through
        /// CreateFireBarrelProjectileZone, and spawned as the barrel's child projectile.
        /// </summary>
        internal static GameObject fireBarrelZonePrefab;
        internal static GameObject obliteratorProjectilePrefab;
        internal static GameObject laserProjectilePrefab;
        internal static GameObject autoCannonProjectilePrefab;
        internal static GameObject autoCannonLastProjectilePrefab;
        internal static GameObject calliopeMissilePrefab;
        internal static GameObject rapidAutoCannonProjectilePrefab;
        internal static GameObject rogueCannonProjectilePrefab;
        internal static GameObject oppensNukeProjectilePrefab;
        internal static GameObject artilleryProjectilePrefab;
        internal static GameObject cryoCannonProjectilePrefab;
        internal static GameObject doubleBarrelCannonProjectilePrefab;
        internal static GameObject britCannonProjectilePrefab;
        internal static GameObject bigBadCannonProjectilePrefab;
        internal static GameObject blasticularProjectilePrefab;

        /// <summary>
        /// Each Assets field read here must be loaded first, or the builders throw when they read
        /// components from a null object. Prefabs that pass through CreateProjectile are registered
        /// there; prefabs built with CreateBaseProjectile are not, which is why each of those is
        /// followed by its own AddProjectile call.
        /// </summary>
        internal static void RegisterProjectiles()
        {
            cannonProjectilePrefab = CreateBasicProjectile(Assets.basicTankCannonProjectile);
            aaGunProjectilePrefab = CreateBasicAAProjectile(Assets.basicAAProjectile);
            flameThrowerPelletPrefab = CreateFlamethrowerProjectile(Assets.basicFlameThrowerPellet);

            grenadeLauncherPelletPrefab = CreateBasicProjectile(Assets.grenadeLauncherPellet);
            cannonMKIIProjectilePrefab = CreateBasicSplashCannonProjectile(Assets.splashCannonProjectile);
            obliteratorProjectilePrefab = CreateBasicProjectile(Assets.obliteratorCannonProjectile);

            tSixtyTwoCannonProjectilePrefab = CreateBasicProjectile(Assets.piercingCannonProjectile);

            cromwellCannonProjectilePrefab = CreateBasicProjectile(Assets.knockerCannonProjectile);

            mausCannonProjectilePrefab = CreateBasicProjectile(Assets.mausCannonProjectile);

            // The two flags are combined with bitwise OR, so a hit carries both the one-second
            // stun and the slow.
            howitzerCannonProjectilePrefab = CreateBasicProjectile(Assets.howitzerCannonProjectile, DamageType.Stun1s | DamageType.SlowOnHit);

            howitzerCannonDummyPrefab = CreateBasicProjectile(Assets.howitzerCannonDummyProjectile);

            autoCannonProjectilePrefab = CreateBasicProjectile(Assets.autoCannonProjectile);

            autoCannonLastProjectilePrefab = CreateBasicProjectile(Assets.autoCannonLastProjectile);

            landminePrefab = CreateBasicLandmine(Assets.basicTankLandmine);

            miniLandminePrefab = CreateBasicMiniLandmine(Assets.basicTankMiniLandmine);

            misslePrefab = CreateBasicProjectile(Assets.basicLargeTankMissile);
            microMisslePrefab = CreateBasicProjectile(Assets.basicSmallTankMissile);

            fireBarrelPrefab = CreateFireBarrelProjectile(Assets.fireBarrel);

            // Builds laserProjectilePrefab without registering it;
            // AddProjectile(laserProjectilePrefab) below is the call that registers it.
            CreateLaserProjectile();

            AddProjectile(cromwellCannonProjectilePrefab);
            AddProjectile(tSixtyTwoCannonProjectilePrefab);
            AddProjectile(mausCannonProjectilePrefab);

            AddProjectile(obliteratorProjectilePrefab);
            AddProjectile(laserProjectilePrefab);

            #region Projectiles from Tanks Cosmetic
            CreateCalliopeProjectile();
            AddProjectile(calliopeMissilePrefab);

            CreateRapidAutoCannonProjectile();
            AddProjectile(rapidAutoCannonProjectilePrefab);

            CreateRogueProjectile();
            AddProjectile(rogueCannonProjectilePrefab);

            CreateOppensNukeProjectile();
            AddProjectile(oppensNukeProjectilePrefab);

            CreateArtilleryProjectile();
            AddProjectile(artilleryProjectilePrefab);

            CreateCryoCannonProjectile();
            AddProjectile(cryoCannonProjectilePrefab);

            CreateDBProjectile();
            AddProjectile(doubleBarrelCannonProjectilePrefab);

            CreateBlasticularProjectile();
            AddProjectile(blasticularProjectilePrefab);

            CreateBritProjectile();
            AddProjectile(britCannonProjectilePrefab);

            CreateBigBadProjectile();
            AddProjectile(bigBadCannonProjectilePrefab);

            #endregion
        }

        #region Basic Projectile Setups

        /// <summary>
        /// Overwrites the asset's damage type only when it has a ProjectileDamage; without one, the
        /// asset goes through unchanged and no error is raised.
        /// </summary>
        public static GameObject CreateBasicProjectile(GameObject projectileAsset, DamageType damageType)
        {
            if (projectileAsset.GetComponent<ProjectileDamage>())
            {
                ProjectileDamage damageClass = projectileAsset.GetComponent<ProjectileDamage>();
                damageClass.damageType = damageType;
            }

            return CreateProjectile(projectileAsset);
        }

        public static GameObject CreateBasicProjectile(GameObject projectileAsset)
        {
            return CreateProjectile(projectileAsset);
        }

        /// <summary>
        /// The pellet is built and registered first so it can be referenced as the child projectile
        /// before the parent is registered. Unlike the damage-type overload above, this reads
        /// ProjectileImpactExplosion and ProjectileDamage without checking them, so the asset must
        /// carry both.
        /// </summary>
        private static GameObject CreateBasicSplashCannonProjectile(GameObject projectileAsset)
        {
            cannonMKIIPelletPrefab = CreateProjectile(Assets.splashCannonPellet);

            ProjectileImpactExplosion pie = projectileAsset.GetComponent<ProjectileImpactExplosion>();
            pie.childrenProjectilePrefab = cannonMKIIPelletPrefab;

            // Replaces whatever damage type the asset was authored with.
            projectileAsset.GetComponent<ProjectileDamage>().damageType = DamageType.BonusToLowHealth;

            return CreateProjectile(projectileAsset);
        }

        private static GameObject CreateBasicAAProjectile(GameObject projectileAsset)
        {
            InitializeAAGunImpactExplosion(projectileAsset.GetComponent<ProjectileImpactExplosion>());

            return CreateProjectile(projectileAsset);
        }

        /// <summary>
        /// Adds an EntityStateMachine whose initial and main states are both DetonateNearTarget, so
        /// the projectile enters that state at spawn and returns to it as its default. It also adds
        /// a target finder restricted to airborne targets, with a look range and flier altitude
        /// tolerance of 5.5 and a search interval of 0.
        /// </summary>
        private static void InitializeAAGunImpactExplosion(ProjectileImpactExplosion projectile)
        {
            EntityStateMachine entityStateMachine = projectile.gameObject.AddComponent<EntityStateMachine>();
            entityStateMachine.initialStateType = new SerializableEntityStateType(typeof(SkillStates.Projectile.AAProjectile.DetonateNearTarget));
            entityStateMachine.mainStateType = new SerializableEntityStateType(typeof(SkillStates.Projectile.AAProjectile.DetonateNearTarget));

            AAProjectileSphereTargetFinder aaPTSF = projectile.gameObject.AddComponent<AAProjectileSphereTargetFinder>();
            aaPTSF.airOnly = true;
            aaPTSF.lookRange = 5.5f;
            aaPTSF.targetSearchInterval = 0f;
            aaPTSF.flierAltitudeTolerance = 5.5f;
        }

        /// <summary>
        /// Relies on the asset carrying at least two EntityStateMachine components, or indexing [1]
        /// throws. Machine 0 gets the stick-then-target states and machine 1 the arming state.
        /// GetComponents returns components in the order they sit on the object, so swapping them
        /// on the prefab swaps which machine drives what.
        /// </summary>
        private static GameObject CreateBasicLandmine(GameObject landmineAsset)
        {
            landmineAsset.GetComponents<EntityStateMachine>()[0].initialStateType = new SerializableEntityStateType(typeof(WaitForStick));
            landmineAsset.GetComponents<EntityStateMachine>()[0].mainStateType = new SerializableEntityStateType(typeof(WaitForTarget));
            landmineAsset.GetComponents<EntityStateMachine>()[1].initialStateType = new SerializableEntityStateType(typeof(MineArmingUnarmed));
            landmineAsset.GetComponents<EntityStateMachine>()[1].mainStateType = new SerializableEntityStateType(typeof(MineArmingUnarmed));

            return CreateProjectile(landmineAsset);
        }

        /// <summary>
        /// Same layout as CreateBasicLandmine, but it uses the MiniLandmine state classes, so the
        /// two mines can behave independently.
        /// </summary>
        private static GameObject CreateBasicMiniLandmine(GameObject landmineAsset)
        {
            landmineAsset.GetComponents<EntityStateMachine>()[0].initialStateType = new SerializableEntityStateType(typeof(SkillStates.MiniLandmine.WaitForStick));
            landmineAsset.GetComponents<EntityStateMachine>()[0].mainStateType = new SerializableEntityStateType(typeof(SkillStates.MiniLandmine.WaitForTarget));
            landmineAsset.GetComponents<EntityStateMachine>()[1].initialStateType = new SerializableEntityStateType(typeof(SkillStates.MiniLandmine.MineArmingUnarmed));
            landmineAsset.GetComponents<EntityStateMachine>()[1].mainStateType = new SerializableEntityStateType(typeof(SkillStates.MiniLandmine.MineArmingUnarmed));

            return CreateProjectile(landmineAsset);
        }

        #endregion

        #region AddRegister
        /// <summary>
        /// Changes the passed asset in place and returns that same object rather than a copy.
        /// Setting layer affects only the root object, not its children.
        /// </summary>
        public static GameObject CreateProjectile(GameObject projectileAsset)
        {
            projectileAsset.layer = LayerMask.NameToLayer("Projectile");
            Assets.ConvertAllRenderersToHopooShader(projectileAsset);

            AddProjectile(projectileAsset);

            return projectileAsset;
        }

        /// <summary>
        /// Only forwards to Content.AddProjectilePrefab; every prefab the game should network and
        /// spawn has to reach this call.
        /// </summary>
        internal static void AddProjectile(GameObject projectileToAdd)
        {
            Content.AddProjectilePrefab(projectileToAdd);
        }
        #endregion

        #region Create Projectile Setups

        #region Create All Projectiles for TanksCosmetic

        /// <summary>
        /// Clones the bundle's cannon prefab, because the two-argument CloneProjectilePrefab leaves
        /// useHopooProjectile false and the passed prefab name is ignored. The clone's name becomes
        /// "BasicTank_&lt;name&gt;_Projectile". In this overload the team is set explicitly, and
        /// CannonProjectileController is added only when downforce is above 0. The result is not
        /// registered.
        /// </summary>
        public static GameObject CreateBaseProjectile(float blastRadius, GameObject impactExplosion, string newProjectileName, GameObject ghostPrefab, float speed, float radius, float downforce, TeamIndex team)
        {
            GameObject projectile = CloneProjectilePrefab("ToolbotGrenadeLauncherProjectile", "BasicTank_" + newProjectileName + "_Projectile");

            ProjectileImpactExplosion projectileImpactExplosion = projectile.GetComponent<ProjectileImpactExplosion>();
            projectileImpactExplosion.blastRadius = blastRadius;
            projectileImpactExplosion.impactEffect = impactExplosion;

            // Extrapolate smooths rendering between physics steps, and ContinuousDynamic keeps
            // fast shells from passing through colliders between steps.
            projectile.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Extrapolate;
            projectile.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;

            projectile.GetComponent<ProjectileSimple>().desiredForwardSpeed = speed;
            // Both the flight timer and the detonation timer are set to 10000 seconds, so in
            // practice the shell ends on impact or through another component rather than by timing
            // out.
            projectile.GetComponent<ProjectileSimple>().lifetime = 10000;
            projectileImpactExplosion.lifetime = 10000;

            projectile.GetComponent<TeamFilter>().defaultTeam = team;

            // Expects a SphereCollider, either on the cloned prefab or from the box-to-sphere swap
            // in CloneProjectilePrefab; without one, this line throws.
            projectile.GetComponent<SphereCollider>().radius = radius;

            // A null ghost, for example from a failed CreateGhostPrefab lookup, leaves the clone's
            // existing ghost in place.
            if (ghostPrefab)
            {
                ProjectileController pc = projectile.GetComponent<ProjectileController>();
                pc.ghostPrefab = ghostPrefab;
            }

            if (downforce > 0)
            {
                CannonProjectileController cpc = projectile.gameObject.AddComponent<CannonProjectileController>();
                cpc.downforceMultiplier = downforce;
            }

            return projectile;
        }

        /// <summary>
        /// Same setup as the overload with a team, except the team filter keeps the clone's
        /// default. CannonProjectileController is added even when downforce is 0, so the laser ends
        /// up with a controller whose multiplier is 0.
        /// </summary>
        public static GameObject CreateBaseProjectile(float blastRadius, GameObject impactExplosion, string newProjectileName, GameObject ghostPrefab, float speed, float radius, float downforce)
        {
            GameObject projectile = CloneProjectilePrefab("ToolbotGrenadeLauncherProjectile", "BasicTank_" + newProjectileName + "_Projectile");

            ProjectileImpactExplosion projectileImpactExplosion = projectile.GetComponent<ProjectileImpactExplosion>();
            projectileImpactExplosion.blastRadius = blastRadius;
            projectileImpactExplosion.impactEffect = impactExplosion;

            projectile.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Extrapolate;
            projectile.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;

            projectile.GetComponent<ProjectileSimple>().desiredForwardSpeed = speed;
            projectile.GetComponent<ProjectileSimple>().lifetime = 10000;
            projectileImpactExplosion.lifetime = 10000;
            projectile.GetComponent<SphereCollider>().radius = radius;

            if (ghostPrefab)
            {
                ProjectileController pc = projectile.GetComponent<ProjectileController>();
                pc.ghostPrefab = ghostPrefab;
            }

            CannonProjectileController cpc = projectile.gameObject.AddComponent<CannonProjectileController>();
            cpc.downforceMultiplier = downforce;

            return projectile;
        }

        /// <summary>
        /// Like the overload above, but the impact effect is always
        /// Assets.mainCannonImpactExplosionEffect.
        /// </summary>
        public static GameObject CreateBaseProjectile(float blastRadius, string newProjectileName, GameObject ghostPrefab, float speed, float radius, float downforce)
        {
            GameObject projectile = CloneProjectilePrefab("ToolbotGrenadeLauncherProjectile", "BasicTank_" + newProjectileName + "_Projectile");

            ProjectileImpactExplosion projectileImpactExplosion = projectile.GetComponent<ProjectileImpactExplosion>();
            projectileImpactExplosion.blastRadius = blastRadius;
            projectileImpactExplosion.impactEffect = Assets.mainCannonImpactExplosionEffect;

            projectile.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Extrapolate;
            projectile.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;

            projectile.GetComponent<ProjectileSimple>().desiredForwardSpeed = speed;
            projectile.GetComponent<ProjectileSimple>().lifetime = 10000;
            projectileImpactExplosion.lifetime = 10000;
            projectile.GetComponent<SphereCollider>().radius = radius;

            if (ghostPrefab)
            {
                ProjectileController pc = projectile.GetComponent<ProjectileController>();
                pc.ghostPrefab = ghostPrefab;
            }

            CannonProjectileController cpc = projectile.gameObject.AddComponent<CannonProjectileController>();
            cpc.downforceMultiplier = downforce;

            return projectile;
        }

        /// <summary>
        /// Scales the shared explosion effect to half the blast radius; for example, a blastRadius
        /// of 8 gives a uniform scale of 4. The zone is built and registered before it is set as
        /// the child projectile, and then the barrel itself is registered through CreateProjectile.
        /// </summary>
        private static GameObject CreateFireBarrelProjectile(GameObject targetAsset)
        {
            ProjectileImpactExplosion impactExplosion = targetAsset.GetComponent<ProjectileImpactExplosion>();
            impactExplosion.explosionEffect.transform.localScale = Vector3.one * (impactExplosion.blastRadius / 2);

            CreateFireBarrelProjectileZone();
            AddProjectile(fireBarrelZonePrefab);
            impactExplosion.childrenProjectilePrefab = fireBarrelZonePrefab;
            return CreateProjectile(targetAsset);
        }

        private static void CreateFireBarrelProjectileZone()
        {
            // Passing true for useHopooProjectile makes this load
            // "Prefabs/Projectiles/SporeGrenadeProjectileDotZone" from the game's resources
            // instead of the bundle. keepDefualtCollider is true and forceLayer is 0, so the
            // collider is kept and no layer controller is added.
            fireBarrelZonePrefab = CloneProjectilePrefab("SporeGrenadeProjectileDotZone", "FireBarrelZoneProjectile", false, 0, true);
            ProjectileDotZone dotZone = fireBarrelZonePrefab.GetComponent<ProjectileDotZone>();
            dotZone.impactEffect = null;
            dotZone.attackerFiltering = AttackerFiltering.NeverHitSelf;
            // Written as 0.5 × 6, giving a zone lifetime of 3 seconds.
            dotZone.lifetime = .5f * 6;
            dotZone.resetFrequency = .5f;
            dotZone.damageCoefficient = StaticValues.barrel_Zone_Total_Damage_Multiplier;
            ProjectileDamage pd = fireBarrelZonePrefab.GetComponent<ProjectileDamage>();
            // Ignite and the slowing goo are applied together through the OR'd flags.
            pd.damageType = DamageType.IgniteOnHit | DamageType.ClayGoo;
            // Each child lookup is checked before use, so a base prefab without these children is
            // left untouched rather than throwing. The FX child is scaled uniformly to the zone
            // radius, and the Spores and Gas visuals are removed so only the remaining effects
            // show.
            if (dotZone.transform.Find("FX"))
            {
                Transform fxChild = dotZone.transform.Find("FX");
                fxChild.transform.localScale = Vector3.one * StaticValues.barrel_Zone_Radius;
                if (fxChild.Find("ScaledOnImpact"))
                {
                    if (fxChild.Find("ScaledOnImpact").Find("Spores"))
                        GameObject.Destroy(fxChild.Find("ScaledOnImpact").Find("Spores").gameObject);
                    if (fxChild.Find("ScaledOnImpact").Find("Gas"))
                        GameObject.Destroy(fxChild.Find("ScaledOnImpact").Find("Gas").gameObject);
                }
            }
        }

        private static GameObject CreateFlamethrowerProjectile(GameObject projectileAsset)
        {
            InitializeFlamethrowerRadiusSearch(projectileAsset.GetComponent<ProjectileImpactExplosion>());

            return CreateProjectile(projectileAsset);
        }

        /// <summary>
        /// As with the AA shell, the added state machine starts in and returns to
        /// BurnNearbyTargets. The sphere finder's look range and altitude tolerance both use the
        /// configured burn range, and its search interval is 0.
        /// </summary>
        private static void InitializeFlamethrowerRadiusSearch(ProjectileImpactExplosion projectile)
        {
            EntityStateMachine entityStateMachine = projectile.gameObject.AddComponent<EntityStateMachine>();
            entityStateMachine.initialStateType = new SerializableEntityStateType(typeof(BurnNearbyTargets));
            entityStateMachine.mainStateType = new SerializableEntityStateType(typeof(BurnNearbyTargets));

            float range = StaticValues.flamethrower_Burn_Range;
            ProjectileSphereTargetFinder projectileSphereTargetFinder = projectile.gameObject.AddComponent<ProjectileSphereTargetFinder>();
            projectileSphereTargetFinder.lookRange = range;
            projectileSphereTargetFinder.targetSearchInterval = 0f;
            projectileSphereTargetFinder.flierAltitudeTolerance = range;

        }

        private static void CreateLaserProjectile()
        {
            // Arguments in order: blast radius 1, no impact effect, ghost without material
            // conversion, speed 200, collider radius 0.1 and downforce 0.
            laserProjectilePrefab = CreateBaseProjectile(1f, null, "LaserProjectile", CreateGhostPrefab("LaserProjectileGhost", false), 200f, 0.1f, 0f);

            laserProjectilePrefab.gameObject.AddComponent<LaserProjectileController>();
        }

        private static void CreateRogueProjectile()
        {
            // The cosmetic cannons below share this pattern, each with a 0.6 collider radius and
            // 0.25 downforce unless noted otherwise. CreateBaseProjectile does not convert
            // renderers, and the ghost is loaded with convertMaterials false, so these keep their
            // bundle materials.
            rogueCannonProjectilePrefab = CreateBaseProjectile(StaticValues.rogueCannon_BlastRadius, Assets.mainCannonImpactExplosionEffect, "RogueCannon", CreateGhostPrefab("CWH_RogueCannonBullet", false), StaticValues.rogueCannon_ProjectileSpeed, 0.6f, 0.25f);
        }

        private static void CreateArtilleryProjectile()
        {
            // The starting blast radius is the same minimum value handed to TravelDamageIncrease
            // below. Gravity is switched on in addition to the downforce controller added by
            // CreateBaseProjectile.
            artilleryProjectilePrefab = CreateBaseProjectile(StaticValues.artillery_Min_BlastRange, Assets.mainCannonImpactExplosionEffect, "ArtilleryCannon", CreateGhostPrefab("CWH_ArtilleryCannonBullet", false), StaticValues.artillery_Projectile_Speed, 0.6f, StaticValues.artillery_Projectile_DropPower);
            Rigidbody rb = artilleryProjectilePrefab.GetComponent<Rigidbody>();
            rb.useGravity = true;
            // The damage coefficient range, the blast radius range with useDynamicBlastRadius on,
            // and the time cap are handed to the component, whose own code decides how they change
            // over the flight.
            TravelDamageIncrease cwhTDI = artilleryProjectilePrefab.AddComponent<TravelDamageIncrease>();
            cwhTDI.maxDamageCoefficient = StaticValues.artillery_Max_Damage_Coefficient;
            cwhTDI.minDamageCoefficient = StaticValues.artillery_Min_Damage_Coefficient;
            cwhTDI.useDynamicBlastRadius = true;
            cwhTDI.maxBlastRadius = StaticValues.artillery_Max_BlastRange;
            cwhTDI.minBlastRadius = StaticValues.artillery_Min_BlastRange;
            cwhTDI.maxLifeTime = StaticValues.artillery_MaxDamage_Time;

        }

        private static void CreateOppensNukeProjectile()
        {
            // Unlike the other cosmetic shells, speed is fixed at 150 and downforce is 0.5.
            oppensNukeProjectilePrefab = CreateBaseProjectile(StaticValues.PA_OppensNuke_BlastRadius, Assets.mainCannonImpactExplosionEffect, "OppensNuke", CreateGhostPrefab("CWH_OppensNuke", false), 150f, 0.6f, 0.5f);
        }

        private static void CreateCryoCannonProjectile()
        {
            cryoCannonProjectilePrefab = CreateBaseProjectile(StaticValues.cryoCannon_Blast_Radius, Assets.snowImpactEffect, "CryoCannon", CreateGhostPrefab("CryoCannonBullet", false), StaticValues.cryoCannon_ProjectileSpeed, 0.6f, 0.25f);
        }

        private static void CreateRapidAutoCannonProjectile()
        {
            // Uses a thinner 0.3 collider than the other cosmetic shells.
            rapidAutoCannonProjectilePrefab = CreateBaseProjectile(StaticValues.rapidAutoCannon_Blast_Radius, Assets.mainCannonImpactExplosionEffect, "RapidAutoCannon", CreateGhostPrefab("AutoCannonBullet", false), StaticValues.rapidAutoCannon_ProjectileSpeed, 0.3f, 0.25f);
        }

        private static void CreateCalliopeProjectile()
        {
            calliopeMissilePrefab = CreateBaseProjectile(StaticValues.calliope_Blast_Radius, Assets.largeMissleImpactEffect, "CalliopeMissile", CreateGhostPrefab("CalliopeMissileGhost", false), StaticValues.calliope_Projectile_Speed, 0.6f, 0.25f);

            // Only the damage range and time cap are set here; useDynamicBlastRadius keeps the
            // component's default, unlike the artillery setup.
            TravelDamageIncrease cwhTDI = calliopeMissilePrefab.gameObject.AddComponent<TravelDamageIncrease>();
            cwhTDI.maxDamageCoefficient = StaticValues.calliope_Max_Damage_Coefficient;
            cwhTDI.minDamageCoefficient = StaticValues.calliope_Min_Damage_Coefficient;
            cwhTDI.maxLifeTime = StaticValues.calliope_Max_Damage_FlightTime;
        }

        private static void CreateDBProjectile()
        {
            doubleBarrelCannonProjectilePrefab = CreateBaseProjectile(StaticValues.doubleBarrelCannon_BlastRadius, Assets.mainCannonImpactExplosionEffect, "DoubleBarrelCannon", CreateGhostPrefab("CWH_DoubleBarrelBullet", false), StaticValues.doubleBarrelCannon_ProjectileSpeed, 0.6f, 0.25f);
        }

        private static void CreateBlasticularProjectile()
        {
            blasticularProjectilePrefab = CreateBaseProjectile(StaticValues.blast_BlastRadius, Assets.mainCannonImpactExplosionEffect, "BlasticularCannon", CreateGhostPrefab("CWH_BlasticularBullet", false), StaticValues.blast_ProjectileSpeed, 0.6f, 0.25f);
        }

        private static void CreateBritProjectile()
        {
            britCannonProjectilePrefab = CreateBaseProjectile(StaticValues.britCannon_Blast_Radius, Assets.mainCannonImpactExplosionEffect, "BritCannon", CreateGhostPrefab("BritCannonBullet", false), StaticValues.britCannon_ProjectileSpeed, 0.6f, 0.25f);
            ProjectileController pc = britCannonProjectilePrefab.GetComponent<ProjectileController>();
            // A proc coefficient of 0.001 scales on-hit item effects down to almost nothing for
            // this shell.
            pc.procCoefficient = 0.001f;
        }

        private static void CreateBigBadProjectile()
        {
            // Starts from the minimum blast radius and minimum speed;
            // GigaCannonProjectileController is added last and works on the prefab as configured
            // here.
            bigBadCannonProjectilePrefab = CreateBaseProjectile(StaticValues.bigBadCannon_Min_BlastRadius, Assets.mainCannonImpactExplosionEffect, "BigBadCannon", CreateGhostPrefab("BigBadCannonBullet", false), StaticValues.bigBadCannon_Min_ProjectileSpeed, 0.6f, 0.25f);
            // Vector3.one × 1000 gives an extra blast force of (1000, 1000, 1000) on top of the
            // explosion's own force.
            bigBadCannonProjectilePrefab.gameObject.GetComponent<ProjectileImpactExplosion>().bonusBlastForce = Vector3.one * 1000f;
            bigBadCannonProjectilePrefab.gameObject.GetComponent<ProjectileImpactExplosion>().falloffModel = BlastAttack.FalloffModel.SweetSpot;

            bigBadCannonProjectilePrefab.gameObject.AddComponent<GigaCannonProjectileController>();
        }
        #endregion

        #region Other

        #region Setting Up Ghost Prefabs

        /// <summary>
        /// Defaults to converting the ghost's renderers to the Hopoo shader.
        /// </summary>
        public static GameObject CreateGhostPrefab(string ghostName)
        {
            return CreateGhostPrefab(ghostName, true);
        }

        /// <summary>
        /// Adds components directly to the loaded bundle asset rather than to a copy, so calling
        /// this twice for one name adds them twice. A missing asset is logged and returns null,
        /// which CreateBaseProjectile tolerates by keeping the clone's ghost.
        /// </summary>
        public static GameObject CreateGhostPrefab(string ghostName, bool convertMaterials)
        {
            GameObject ghostPrefab = Assets.mainAssetBundle.LoadAsset<GameObject>(ghostName);
            if (!ghostPrefab)
            {
                Log.Error("Unable to find " + ghostName + "!  Did you name your ghost projectile correctly?");
                return null;
            }
            NetworkIdentity networkIdentity = ghostPrefab.AddComponent<NetworkIdentity>();
            networkIdentity.localPlayerAuthority = true;
            ghostPrefab.AddComponent<ProjectileGhostController>();

            ghostPrefab.AddComponent<VFXAttributes>();

            if (convertMaterials)
                Assets.ConvertAllRenderersToHopooShader(ghostPrefab);

            return ghostPrefab;

        }
        #endregion

        #region Cloning Base Projectiles For Archive and Cosmetic

        /// <summary>
        /// The overloads below all end in the full version, with a false collider flag and a 0
        /// layer mask where none is given.
        /// </summary>
        public static GameObject CloneProjectilePrefab(string prefabName, string newPrefabName)
        {
            return CloneProjectilePrefab(prefabName, newPrefabName, false);
        }

        public static GameObject CloneProjectilePrefab(string prefabName, string newPrefabName, bool keepDefualtCollider)
        {
            return CloneProjectilePrefab(prefabName, newPrefabName, keepDefualtCollider, 0);
        }

        /// <summary>
        /// Any nonzero mask passed here leads to the layer controller being added.
        /// </summary>
        public static GameObject CloneProjectilePrefab(string prefabName, string newPrefabName, LayerMask forceLayer)
        {
            return CloneProjectilePrefab(prefabName, newPrefabName, false, forceLayer);
        }

        /// <summary>
        /// Clones either a base game projectile or the tank cannon projectile and adds the tank projectile base component
        /// </summary>
        /// <param name="prefabName">base game projectile to clone when useHopooProjectile is set</param>
        /// <param name="newPrefabName"></param>
        /// <param name="keepDefualtCollider">when false, a box collider is replaced by a sphere collider</param>
        /// <param name="forceLayer">when not 0, the projectile is kept on the projectile layer</param>
        /// <param name="useHopooProjectile"></param>
        /// <returns></returns>
        public static GameObject CloneProjectilePrefab(string prefabName, string newPrefabName, bool keepDefualtCollider, LayerMask forceLayer, bool useHopooProjectile = false)
        {
            // When useHopooProjectile is false, prefabName is not read and the bundle's
            // "BasicTankCannonProjectile" is cloned under the new name.
            GameObject newPrefab = null;

            // Base
            if (useHopooProjectile)
            {
                newPrefab = PrefabAPI.InstantiateClone(LegacyResourcesAPI.Load<GameObject>("Prefabs/Projectiles/" + prefabName), newPrefabName);
            }
            else { newPrefab = PrefabAPI.InstantiateClone(Assets.mainAssetBundle.LoadAsset<GameObject>("BasicTankCannonProjectile"), newPrefabName); }

            // Only whether the mask is nonzero matters: the controller is always set to the
            // "Projectile" layer index, whatever mask was passed.
            if (forceLayer != 0)
            {
                ObliteratorProjectileController opc = newPrefab.gameObject.AddComponent<ObliteratorProjectileController>();
                opc.forceLayer = LayerMask.NameToLayer("Projectile");
            }

            // Only a BoxCollider is swapped; a prefab with another collider type keeps it. The new
            // SphereCollider starts with Unity's default settings until a caller such as
            // CreateBaseProjectile sets its radius.
            if (!keepDefualtCollider)
            {
                if (newPrefab.GetComponent<BoxCollider>())
                {
                    GameObject.Destroy(newPrefab.GetComponent<BoxCollider>());
                    newPrefab.AddComponent<SphereCollider>();
                }
            }

            // Every clone made here gets TankProjectileBase, including the game-resource zone
            // clone.
            newPrefab.gameObject.AddComponent<TankProjectileBase>();

            return newPrefab;
        }

        #endregion
        #endregion
        #endregion
    }
}
