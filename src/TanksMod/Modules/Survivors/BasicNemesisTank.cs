/*
 * Builds a tank survivor on top of SurvivorBase, filling the base class's bodyPrefab and
 * displayPrefab through one override per concern: stats come from bodyInfo, InitializeCharacter
 * adds state machines and tank components, InitializeHitboxes registers ram hitboxes,
 * InitializeSkills creates skill slots and extra option families, and InitializeSkins builds one
 * color skin per body color. The stock motor is swapped for a TankMotor, and the tank components
 * are wired to one another by direct references. The static GenericSkill fields keep the option
 * families created in InitializeSkills for other code to read. A doppelganger AI master is cloned
 * from an existing monster master and registered as content.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using RoR2;
using RoR2.Skills;
using EntityStates;
using BepInEx.Configuration;
using UnityEngine.Networking;
using System;
using TanksMod.SkillStates.BasicNemesisTank;
using TanksMod.Modules.Characters;
using TanksMod.Modules.Components;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.Modules.Survivors
{
    class BasicNemesisTank : SurvivorBase
    {
        //used when building your character using the prefab builder in R2API
        public override string prefabBodyName => "BasicNemesisTank";

        //used when parsing language tokens
        public override string survivorTokenPrefix => BASICTANK_PREFIX;

        /// <summary>
        /// Static, so one value is shared by every instance; InitializeSkills assigns glowColors,
        /// bodyOptions, turretOptions and textureOptions, and a later call replaces the earlier
        /// value.
        /// </summary>
        public static GenericSkill bodyColors;
        public static GenericSkill glowColors;
        public static GenericSkill bodyOptions;
        public static GenericSkill turretOptions;
        public static GenericSkill textureOptions;

        /// <summary>
        /// A null unlockable, display set and config entry leave those features off for this
        /// survivor; GenericTankMain is the body's main state.
        /// </summary>
        public override UnlockableDef characterUnlockableDef { get => null; }
        public override System.Type characterMainState => typeof(States.GenericTankMain);

        public override ItemDisplaysBase itemDisplays => null;

        /// <summary>
        /// These are read once, when bodyInfo is initialized, so changing them later does not alter
        /// the stats already placed in bodyInfo.
        /// </summary>
        public static float baseDamage = 11f;
        public static float baseHealth = 225f;
        public static float baseArmor = 30f;
        public static float baseRegen = 0.5f;

        /// <summary>
        /// Also passed to the skin builder in InitializeSkins as the token prefix for each skin
        /// name.
        /// </summary>
        public const string BASICTANK_PREFIX = "PELMETIX_BASIC_NEMESIS_TANK_BODY_";

        public override BepInEx.Configuration.ConfigEntry<bool> characterEnabledConfig => null;
        private static UnlockableDef masterySkinUnlockableDef;
        /// <summary>
        /// Set at the end of InitializeCharacter to the master prefab returned by
        /// InitializeDoppelganger.
        /// </summary>
        public virtual GameObject doppelgangerPrefab { get; set; }

        /// <summary>
        /// Growth values are computed from the base stats rather than auto-derived: health grows by
        /// 225 × 0.225 = 50.625 per level and damage by 11 × 0.18 = 1.98. jumpCount is 0, so the
        /// body gets no jumps.
        /// </summary>
        public override BodyInfo bodyInfo { get; set; } = new BodyInfo
        {
            bodyName = "BasicNemesisTankBody",
            bodyNameToken = "PELMETIX_BASIC_NEMESIS_TANK_BODY_NAME",

            subtitleNameToken = "PELMETIX_BASIC_NEMESIS_TANK_BODY_SUBTITLE",
            characterPortrait = Assets.mainAssetBundle.LoadAsset<Texture>("basicnemesistankicon"),
            bodyColor = new Color(1f, 0.8f, 0f),
            crosshair = Assets.LoadCrosshair("Standard"),
            maxHealth = baseHealth,
            healthRegen = baseRegen,
            armor = baseArmor,
            moveSpeed = 6.5f,
            acceleration = 40f,
            damage = baseDamage,
            attackSpeed = 1f,
            crit = 1f,
            jumpPower = 5f,
            jumpCount = 0,

            autoCalculateLevelStats = false,
            healthGrowth = (baseHealth * 0.225f),
            damageGrowth = (baseDamage * 0.18f),
            regenGrowth = 0.1f,
            flags = CharacterBody.BodyFlags.Mechanical | CharacterBody.BodyFlags.ImmuneToExecutes | CharacterBody.BodyFlags.SprintAnyDirection,

            aimOriginPosition = new Vector3(0, 1.25f, 0)
        };


        public override void InitializeCharacter()
        {
            base.InitializeCharacter();

            // The "Tank" machine is appended to NetworkStateMachine's list so it is networked like
            // the others; Append plus ToArray builds a new array because the field is a fixed-size
            // array. With Normal as both its initial and main state, it returns to Normal when
            // another state ends.
            EntityStateMachine stateMachine = bodyPrefab.AddComponent<EntityStateMachine>();
            stateMachine.customName = "Tank";
            NetworkStateMachine networkStateMachine = bodyPrefab.GetComponent<NetworkStateMachine>();
            networkStateMachine.stateMachines = networkStateMachine.stateMachines.Append(stateMachine).ToArray();
            stateMachine.initialStateType = new SerializableEntityStateType(typeof(States.Tank.Normal));
            stateMachine.mainStateType = new SerializableEntityStateType(typeof(States.Tank.Normal));

            // Idle machines give skills and states a named slot to run in; each name must be
            // unique on the body for lookups by name to find the right one.
            CreateEntityStateMachine("Weapon2", typeof(EntityStates.Idle));
            CreateEntityStateMachine("Weapon3", typeof(EntityStates.Idle));
            CreateEntityStateMachine("Dash", typeof(EntityStates.Idle));

            var deathBehavior = bodyPrefab.GetComponent<CharacterDeathBehavior>();
            // Replaces the default death state so this body dies through the mod's own DeathState.
            deathBehavior.deathState = new SerializableEntityStateType(typeof(States.DeathState));

            var body = bodyPrefab.GetComponent<CharacterBody>();

            // Tank motor & controller & fuel

            UnityEngine.Object.Destroy(bodyPrefab.GetComponent<CharacterMotor>());

            // The removed CharacterMotor is replaced here, and the body's characterMotor is
            // pointed at the TankMotor so CharacterBody code moves the tank through it.
            TankMotor motor = bodyPrefab.gameObject.AddComponent<TankMotor>();

            body.characterMotor = motor;

            bodyPrefab.gameObject.AddComponent<RootMotionAccumulator>();

            bodyPrefab.gameObject.AddComponent<VisualRuntime>();
            //added for weapon colors
            bodyPrefab.gameObject.AddComponent<ColorRuntime>();
            bodyPrefab.gameObject.AddComponent<MeshRuntime>();
            bodyPrefab.gameObject.AddComponent<SoundRuntime>();

            // Every component is added before any references are set, because the assignments
            // below need the instances to exist.
            TankConfiguration config = bodyPrefab.gameObject.AddComponent<TankConfiguration>();

            TankController controller = bodyPrefab.gameObject.AddComponent<TankController>();
            TankFuel fuel = bodyPrefab.gameObject.AddComponent<TankFuel>();
            bodyPrefab.gameObject.AddComponent<TankBonuses>();

            // internals setup
            config.controller = controller;
            // Controller, config and fuel refer to each other directly rather than looking each
            // other up, so these assignments must run for the tank to function.
            controller.config = config;
            controller.fuel = fuel;

            fuel.controller = controller;

            //these are on the display prefab so the MDL can have the same stuff
            displayPrefab.gameObject.AddComponent<VisualRuntime>();
            // The display prefab gets the visual and config components but no controller or fuel,
            // as it only shows the model.
            displayPrefab.gameObject.AddComponent<ColorRuntime>();
            displayPrefab.gameObject.AddComponent<MeshRuntime>();
            displayPrefab.gameObject.AddComponent<TankConfiguration>();

            var sfxLocator = bodyPrefab.GetComponent<SfxLocator>();
            // Sound event names played on landing and on fall damage.
            sfxLocator.landingSound = "Play_LandingSound";
            sfxLocator.fallDamageSound = "Play_FallImpactSound";

            // Runs last so the cloned master points at the fully set up body prefab; "Merc"
            // chooses which monster master is copied.
            doppelgangerPrefab = InitializeDoppelganger(bodyPrefab, "Merc");
        }

        /// <summary>
        /// Same pattern as the Tank machine above, for any state type; each call adds another
        /// machine and appends it to the networked list.
        /// </summary>
        private void CreateEntityStateMachine(string customName, Type type)
        {
            EntityStateMachine stateMachine = bodyPrefab.AddComponent<EntityStateMachine>();
            stateMachine.customName = customName;
            NetworkStateMachine networkStateMachine = bodyPrefab.GetComponent<NetworkStateMachine>();
            networkStateMachine.stateMachines = networkStateMachine.stateMachines.Append(stateMachine).ToArray();
            stateMachine.initialStateType = new SerializableEntityStateType(type);
            stateMachine.mainStateType = new SerializableEntityStateType(type);
        }

        public override void InitializeHitboxes()
        {
            // Each hitbox group is registered on the model under the same name as the child
            // transform it is built from.
            var childLocator = bodyPrefab.GetComponentInChildren<ChildLocator>();

            var ramHitboxActive = childLocator.FindChild("DashRam");
            Prefabs.SetupHitbox(prefabCharacterModel.gameObject, ramHitboxActive, "DashRam");

            var superHitboxActive = childLocator.FindChild("SuperJumpRam");
            Prefabs.SetupHitbox(prefabCharacterModel.gameObject, superHitboxActive, "SuperJumpRam");
        }

        public override void InitializeSkills()
        {
            Skills.CreateSkillFamilies(bodyPrefab, true);
            string prefix = "PELMETIX";

            SkillLocator.PassiveSkill passiveSkill = new SkillLocator.PassiveSkill
            {
                enabled = true,
                skillNameToken = prefix + "_BASIC_NEMESIS_TANK_BODY_PASSIVE_NAME",
                skillDescriptionToken = prefix + "_BASIC_NEMESIS_TANK_BODY_PASSIVE_DESCRIPTION",
                icon = Assets.mainAssetBundle.LoadAsset<Sprite>("Passive")
            };

            Skills.AddPassiveSkills(bodyPrefab, passiveSkill);

            // The primary holds 20 charges, each use costing one. Since rechargeStock (1000)
            // exceeds the maximum, a single recharge refills all 20, and resetCooldownTimerOnUse
            // restarts the 7-second timer on every shot, so the refill only lands after 7 seconds
            // without firing.
            var primarySkilldefs = new SkillDef[]
            {
                Skills.CreateSkillDef<SkillDef>(new SkillDefInfo
                {
                    skillName = "Blaster",
                    skillNameToken = "BASIC_NEMESIS_TANK_BODY_PRIMARY_LASERGUN_NAME",
                    skillDescriptionToken = "BASIC_NEMESIS_TANK_BODY_PRIMARY_LASERGUN_DESCRIPTION",
                    skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("GrenadeLauncher"),
                    activationState = new SerializableEntityStateType(typeof(TanksMod.SkillStates.BasicNemesisTank._PRIMARY.Blaster)),
                    activationStateMachineName = "Weapon",
                    baseMaxStock = 20,
                    baseRechargeInterval = 7f,
                    beginSkillCooldownOnSkillEnd = true,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = false,
                    interruptPriority = EntityStates.InterruptPriority.Any,
                    resetCooldownTimerOnUse = true,
                    isCombatSkill = true,
                    mustKeyPress = false,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 1000,
                    requiredStock = 1,
                    stockToConsume = 1
                })
            };

            Skills.AddPrimarySkills(bodyPrefab, primarySkilldefs);

            // The other three slots set only a name and text tokens, leaving every other
            // SkillDefInfo field at its default.
            var secondarySkillDefs = new SkillDef[]
            {
                Skills.CreateSkillDef<SkillDef>(new SkillDefInfo { skillName = "Laser Cannon", skillNameToken = "BASIC_NEMESIS_TANK_BODY_SECONDARY_LASERCANNON_NAME", skillDescriptionToken = "BASIC_NEMESIS_TANK_BODY_SECONDARY_LASERCANNON_DESCRIPTION" })
            };

            Skills.AddSecondarySkills(bodyPrefab, secondarySkillDefs);

            var utilitySkillDefs = new SkillDef[]
            {
                Skills.CreateSkillDef<SkillDef>(new SkillDefInfo { skillName = "Haphazardly", skillNameToken = "BASIC_NEMESIS_TANK_BODY_UTILITY_HAZARDJUMP_NAME", skillDescriptionToken = "BASIC_NEMESIS_TANK_BODY_UTILITY_HAZARDJUMP_DESCRIPTION" })
            };

            Skills.AddUtilitySkills(bodyPrefab, utilitySkillDefs);

            var specialSkillDefs = new SkillDef[]
             {
                Skills.CreateSkillDef<SkillDef>(new SkillDefInfo { skillName = "Migitator", skillNameToken = "BASIC_NEMESIS_TANK_BODY_SPECIAL_BAITANDSWITCH_NAME", skillDescriptionToken = "BASIC_NEMESIS_TANK_BODY_SPECIAL_BAITANDSWITCH_DESCRIPTION" })
             };

            Skills.AddSpecialSkills(bodyPrefab, specialSkillDefs);

            // The option families are created after the four standard slots and stored in the
            // static fields.
            bodyOptions = StaticNemesisModels.CreateBodyModelFamily(prefix, bodyPrefab);

            turretOptions = StaticNemesisModels.CreateTurretModelFamily(prefix, bodyPrefab);

            glowColors = StaticColors.CreateGlowColorFamily(prefix, bodyPrefab);

            textureOptions = StaticTextures.CreateTextureSkillFamily(prefix, bodyPrefab);
        }

        public override void InitializeSkins()
        {
            // Skins are attached through this controller on the model object; it starts empty and
            // receives its array at the end.
            ModelSkinController skinControllerNotActuallyNecessary = prefabCharacterModel.gameObject.AddComponent<ModelSkinController>();

            CharacterModel.RendererInfo[] defaultRendererinfos = prefabCharacterModel.baseRendererInfos;

            List<SkinDef> skins = new List<SkinDef>();

            // Enum.GetNames returns names in order of their underlying values, and Enum.Parse
            // turns each name back into its value so ColorBodyValue can map it to a color; the
            // skins therefore follow the enum's value order.
            foreach(string color in Enum.GetNames(typeof(StaticColors.BodyColors)))
            {
                StaticColors.BodyColors enumValue = (StaticColors.BodyColors)Enum.Parse(typeof(StaticColors.BodyColors), color);
                Color bodyColor = StaticColors.ColorBodyValue(enumValue);

                skins.Add(Skins.CreateSkinColor(prefabCharacterModel, defaultRendererinfos, BASICTANK_PREFIX, color + "_SKIN_NAME", "BaseNewDirty", bodyColor)); //odd name to not conflict with the olditem
            }

            skinControllerNotActuallyNecessary.skins = skins.ToArray();
        }

        public virtual GameObject InitializeDoppelganger(GameObject prefab, string clone)
        {
            // With the default bodyInfo, the master is named "BasicNemesisTankBodyMonsterMaster".
            return CreateDoppelganger(prefab, bodyInfo.bodyName + "MonsterMaster", clone);
        }
        private GameObject CreateDoppelganger(GameObject bodyPrefab, string masterName, string masterToCopy)
        {
            // Clones the template master at "Prefabs/CharacterMasters/" + masterToCopy +
            // "MonsterMaster", for "Merc" that is MercMonsterMaster, with network registration on,
            // then points it at this body.
            GameObject masterPrefab = R2API.PrefabAPI.InstantiateClone(LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterMasters/" + masterToCopy + "MonsterMaster"), masterName, true);

            masterPrefab.GetComponent<CharacterMaster>().bodyPrefab = bodyPrefab;

            // Strips every skill driver copied from the template so its skill-use rules do not
            // drive this body; DestroyImmediate removes them at once rather than at frame end.
            foreach (RoR2.CharacterAI.AISkillDriver aiskillDriver in masterPrefab.GetComponentsInChildren<RoR2.CharacterAI.AISkillDriver>())
            {
                UnityEngine.Object.DestroyImmediate(aiskillDriver);
            }
            RoR2.CharacterAI.BaseAI baseAI = masterPrefab.GetComponent<RoR2.CharacterAI.BaseAI>();
            baseAI.fullVision = true;

            // The tank AI component is added after the copied drivers are gone and full vision is
            // on.
            masterPrefab.AddComponent<TankAIMaster>();

            // With the default names this becomes "TankBasicNemesisTankBodyMonsterMasterMaster",
            // replacing the name given to the clone.
            masterPrefab.gameObject.name = "Tank" + masterName + "Master";

            // Registers the master as content before it is returned to InitializeCharacter.
            Content.AddMasterPrefab(masterPrefab);

            return masterPrefab;
        }
    }
}
