/*
 * Acts as the BepInEx plugin entry point. Awake runs once and builds the mod's content in a fixed
 * order: assets and config first, then models, states, buffs, projectiles, language tokens, item
 * displays, unlockables, sounds, network message types and survivor bodies, and finally content
 * packs and the Ancient Scepter extras when that plugin is loaded. Static properties report which
 * optional plugins are present by their plugin GUIDs. Update keeps firing a static event whose
 * handler looks up the networked player prefab and attaches a CheesePlayerHandler to it, and the
 * handler stops once the component is found on the prefab.
 */
using BepInEx;
using R2API;
using R2API.ContentManagement;
using R2API.Networking;
using R2API.Utils;
using RoR2.ExpansionManagement;
using RoR2.Networking;
using TanksMod.Content;
using TanksMod.Modules;
using TanksMod.Modules.Components;
using TanksMod.Modules.Components.FX;
using TanksMod.Modules.Networking;
using TanksMod.Modules.Networking.Skills;
using TanksMod.Modules.Survivors;
using UnityEngine;
using static TanksMod.Log;

namespace TanksMod
{
    /// <summary>
    /// Soft dependencies make BepInEx load these plugins first when they are present, so the
    /// is_..._Installed checks made during Awake give a reliable answer. The network attribute
    /// requires every player to run the same version of this mod.
    /// </summary>
    [BepInDependency("com.bepis.r2api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.rune580.riskofoptions", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("bubbet.riskui", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("com.TheTimeSweeper.BetterHudLite", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("AAAHIFU.CleanerHud", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("com.DestroyedClone.AncientScepter", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("com.TeamMoonstorm.Starstorm2", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("com.KingEnderBrine.ItemDisplayPlacementHelper", BepInDependency.DependencyFlags.SoftDependency)]
    [NetworkCompatibility(CompatibilityLevel.EveryoneMustHaveMod, VersionStrictness.EveryoneNeedSameModVersion)]
    [BepInPlugin(MODUID, MODNAME, MODVERSION)]
    [R2APISubmoduleDependency(nameof(PrefabAPI), nameof(LanguageAPI), nameof(SoundAPI), nameof(UnlockableAPI), nameof(NetworkingAPI), nameof(DirectorAPI))]

    public class TanksPlugin : BaseUnityPlugin
    {
        public const string MODUID = "com.pelmetix.TanksMod";
        public const string MODNAME = "TanksMod";
        public const string MODVERSION = "2.3.10";

        /// <summary>
        /// The expansion tokens in CreateTankDLC start with this same prefix text.
        /// </summary>
        public const string DEVELOPER_PREFIX = "PELMETIX";

        public static TanksPlugin instance;

        /// <summary>
        /// Created in CreateTankDLC during Awake, so it stays null until Awake has run.
        /// </summary>
        public static ExpansionDef tankExpansion;

        /// <summary>
        /// Each of these properties queries the chainloader's loaded-plugin table on every read,
        /// using the same GUID that appears in the matching BepInDependency attribute.
        /// </summary>
        public static bool is_Starstorm2_Mod_Installed
        {
            get
            {
                return BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey("com.TeamMoonstorm.Starstorm2");
            }
        }

        public static bool is_RiskOfOptions_Mod_Installed
        {
            get
            {
                return BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey("com.rune580.riskofoptions");
            }
        }


        public static bool is_RiskUI_Mod_Installed
        {
            get
            {
                return BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey("bubbet.riskui");
            }
        }

        public static bool is_BetterHudLite_Mod_Installed
        {
            get
            {
                return BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey("com.TheTimeSweeper.BetterHudLite");
            }
        }
        public static bool is_CleanerHud_Mod_Installed
        {
            get
            {
                return BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey("AAAHIFU.CleanerHud");
            }
        }
        public static bool is_StandaloneAncientScepter_Mod_Installed
        {
            get
            {
                return BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey("com.DestroyedClone.AncientScepter");
            }
        }
        public static bool is_ItemDisplayPlacementHelper_Mod_Installed
        {
            get
            {
                return BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey("com.KingEnderBrine.ItemDisplayPlacementHelper");
            }
        }

        /// <summary>
        /// Cached from NetworkManagerConfiguration.PlayerPrefab the first time that configuration
        /// object is found in the scene.
        /// </summary>
        public GameObject playerPrefabObj;
        /// <summary>
        /// Becomes true only on a handler call that finds CheesePlayerHandler already on the
        /// prefab. Adding the component happens on an earlier call and does not set this flag.
        /// </summary>
        public bool addedCheeseComponentToPlayer;

        /// <summary>
        /// Update raises this event every frame while the cheese flag is false.
        /// </summary>
        public static event System.Action PlayerPrefab;


        private void Awake()
        {
            instance = this;

            // Load assets and read config
            Assets.Initialize();
            // BepInEx's plugin ConfigFile is handed over before ReadConfig runs. Both steps come
            // after Assets.Initialize and before Log.Init, which reads enableDebugging, and before
            // the enable checks that decide which survivors are built.
            Modules.Config.myConfig = Config;
            Modules.Config.ReadConfig();
            // Anything logged through Log before this line is dropped, because _logSource is still
            // null.
            Log.Init(Logger);

            // Create DLC for tanks
            CreateTankDLC();

            // Init Rebuild system
            Rebuild.Init();

            //Build models and materials
            StaticBasicModels.Init();
            StaticXtraModels.Init();
            StaticNemesisModels.Init();
            StaticTextures.Init();

            // Configure states/buffs/projectiles
            State.RegisterStates();
            Buffs.RegisterBuffs();
            Projectiles.RegisterProjectiles();

            // Add tokens
            Tokens.AddTokens();
            Tokens.AddXtraTokens();
            Tokens.AddNemesisTokens();
            Tokens.AddCarTokens();

            // Give items visual displays
            ItemDisplays.Init();

            // Add unlockables
            Unlockables.RegisterUnlockables();

            // Called after the unlockables are registered and before the survivor bodies are
            // built.
            PerkSystem.Init();

            // Sound 
            Sounds.Init();

            TankShield.Init();

            // Networking Registrations
            RegisterMessages();

            // Create and Initialize Survivor and necessary content packs
            new BasicTank().Initialize();
            // Only BasicTank is built unconditionally. The other three bodies depend on their
            // config toggles, which ReadConfig has already loaded.
            if (Modules.Config.enableXtraTank.Value) new BasicXtraTank().Initialize();
            if (Modules.Config.enableNemesisTank.Value) new BasicNemesisTank().Initialize();
            if (Modules.Config.enableScoutCar.Value) new BasicCar().Initialize();
            // Spawn cards and then content packs are set up only after every enabled survivor has
            // been initialized.
            TankSpawnCards.Init();
            new ContentPacks().Initialize();

            // Runs last, so the scepter content is added after the mod's own content packs exist.
            RegisterDependencies();
        }

        private void Update()
        {
            // Cheese component
            if (!addedCheeseComponentToPlayer)
            {
                // The event is raised before the handler is added, so on the first frame there is
                // nothing to call. The handler first runs on the next frame's Invoke.
                PlayerPrefab?.Invoke();
                PlayerPrefab += AddComponentToPlayerPrefab;
            }
            else
            {
                // Each frame after the flag becomes true, this unsubscribes the handler once more.
                PlayerPrefab -= AddComponentToPlayerPrefab;
            }
        }

        private void RegisterDependencies()
        {
            // When the scepter plugin is absent, none of the _DEPENDENCIES scepter modules are
            // touched.
            if (is_StandaloneAncientScepter_Mod_Installed)
            {
                Log.Warning("StandaloneAncientScepter is installed.  Adding content.");

                // Scepter assets, projectiles, skills, tokens and states are registered in this
                // order, following the same sequence Awake uses for the base content.
                _DEPENDENCIES.StandaloneAncientScepter.Modules.Assets.PopulateAssets();
                _DEPENDENCIES.StandaloneAncientScepter.Modules.Projectiles.RegisterProjectiles();
                _DEPENDENCIES.StandaloneAncientScepter.Modules.Skills.RegisterSkills();
                _DEPENDENCIES.StandaloneAncientScepter.Modules.Tokens.AddTokens();
                _DEPENDENCIES.StandaloneAncientScepter.Modules.States.RegisterStates();
            }
        }

        /// <summary>
        /// Each message type used by the mod's networked skills and effects is registered with
        /// R2API here, before any survivor is built.
        /// </summary>
        private void RegisterMessages()
        {
            NetworkingAPI.RegisterMessageType<SendInputToBankRequest>();
            NetworkingAPI.RegisterMessageType<Fuel>();
            NetworkingAPI.RegisterMessageType<Velocity>();
            NetworkingAPI.RegisterMessageType<SendStuntStateNetworkRequest>();
            NetworkingAPI.RegisterMessageType<PerformCrashEffectsNetworkRequest>();
            NetworkingAPI.RegisterMessageType<SyncRootRotationNetworkRequest>();
            NetworkingAPI.RegisterMessageType<PerformRotateGroundRotationNetworkRequest>();
            NetworkingAPI.RegisterMessageType<PerformSetGroundRotationNetworkRequest>();
            NetworkingAPI.RegisterMessageType<PerformSoundNetworkRequest>();
            NetworkingAPI.RegisterMessageType<PerformThrusterLoopSoundNetworkRequest>();
            NetworkingAPI.RegisterMessageType<SendThrusterEffectsNetworkRequest>();
            NetworkingAPI.RegisterMessageType<SyncEmoteToggleNetworkRequest>();
            NetworkingAPI.RegisterMessageType<Minigun>();
            NetworkingAPI.RegisterMessageType<Shotgun>();
            NetworkingAPI.RegisterMessageType<PerformRamForceNetworkRequest>();
        }

        private void CreateTankDLC()
        {
            // The expansion is built at runtime from a ScriptableObject rather than loaded from a
            // bundle. Its tokens are given English text below through LanguageAPI.
            tankExpansion = ScriptableObject.CreateInstance<ExpansionDef>();
            tankExpansion.nameToken = "PELMETIX_TANK_EXPANSION_NAME";
            tankExpansion.descriptionToken = "PELMETIX_TANK_EXPANSION_DESCRIPTION";
            // Reads from the asset bundle, so Assets.Initialize must already have run.
            tankExpansion.iconSprite = Assets.mainAssetBundle.LoadAsset<Sprite>("Tank_DLC_icon");
            tankExpansion.disabledIconSprite = RoR2.LegacyResourcesAPI.Load<Sprite>("texUnlockIcon");

            ContentAddition.AddExpansionDef(tankExpansion);

            LanguageAPI.Add("PELMETIX_TANK_EXPANSION_NAME", "Celestial Tanks");
            LanguageAPI.Add("PELMETIX_TANK_EXPANSION_DESCRIPTION", "Adds content from the mod 'Celestial War Tank' to the game.");
        }

        /// <summary>
        /// Because of Update, this is called repeatedly until the component is confirmed. Example:
        /// on call one the config is found, the prefab is cached and the component is added; on
        /// call two the component is present, so the flag becomes true and Update begins
        /// unsubscribing.
        /// </summary>
        private void AddComponentToPlayerPrefab()
        {
            // Search if the network manager config is in the scene
            NetworkManagerConfiguration configNet = FindObjectOfType<NetworkManagerConfiguration>();
            // If the configuration object is not in the scene yet, a message is logged and this
            // call ends without changing the prefab.
            if (configNet)
            {
                // The prefab reference is cached once and kept for later calls.
                if (!playerPrefabObj)
                {
                    Log.Warning("Found Player Object!");
                    playerPrefabObj = configNet.PlayerPrefab;
                }
            }
            else
            {
                Log.Warning("Finding Network Manager Configuration...");
            }


            if (playerPrefabObj)
            {
                // Checking for the component first prevents a second CheesePlayerHandler from
                // being added on later calls.
                if (playerPrefabObj.GetComponent<CheesePlayerHandler>() == null)
                {
                    Log.Warning("Added CheesePlayerHandler to Player Object!");
                    playerPrefabObj.AddComponent<CheesePlayerHandler>();
                }
                else
                {
                    addedCheeseComponentToPlayer = true;
                }
            }

        }
    }

}
