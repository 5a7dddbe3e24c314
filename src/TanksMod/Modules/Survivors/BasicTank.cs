/*
 * Builds the tank survivor on top of the SurvivorBase hooks. InitializeCharacter reworks the body
 * prefab: it adds extra state machines, swaps in a tank motor and direction, attaches and links
 * the tank runtime components, then builds a doppelganger master. InitializeHitboxes,
 * InitializeSkills and InitializeSkins fill in the ram hitboxes, every skill family with its
 * unlockables, and one color skin per body color. Skill definitions live in static fields; the
 * unlockable loops compare against them by reference and the AI drivers store them as required
 * skills. Because CreateDoppelganger runs inside InitializeCharacter, each driver keeps whatever
 * its static skill field holds at that moment.
 */
using System.Linq;
using BepInEx.Configuration;
using R2API;
using RoR2;
using RoR2.Skills;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace TanksMod.Modules.Survivors
{
    /// <summary>
    /// Concrete survivor definition. The overrides supply names, body stats, renderer children and
    /// the main state to the base class, and the Initialize methods do the prefab work. Every
    /// skill, family and stat field here is static, so all instances share one value, and running
    /// initialization again overwrites it.
    /// </summary>
    internal class BasicTank : SurvivorBase
    {
        /// <summary>
        /// Prefix for the body's language tokens. bodyInfo appends NAME and SUBTITLE to it, so the
        /// name token becomes PELMETIX_BASICTANK_BODY_NAME, and InitializeSkins passes it to the
        /// skin helper. InitializeSkills builds its tokens from its own literal "PELMETIX" plus
        /// "_BASICTANK_BODY_...", which happens to give the same leading text. Changing this
        /// constant alone leaves every skill token unchanged.
        /// </summary>
        public const string BASICTANK_PREFIX = "PELMETIX_BASICTANK_BODY_";

        /// <summary>
        /// Name the base class receives for the body prefab. It differs from bodyInfo.bodyName
        /// ("BasicTankBody"), which is the string the doppelganger code uses to build the master's
        /// name.
        /// </summary>
        public override string prefabBodyName => "BasicTank";

        /// <summary>
        /// The token prefix is exposed through the same constant that bodyInfo and InitializeSkins
        /// use, so the survivor, body and skin tokens stay aligned when the constant changes.
        /// </summary>
        public override string survivorTokenPrefix => BASICTANK_PREFIX;

        /// <summary>
        /// Body stats and display data for the survivor. damage is 11, the same figure as the
        /// static baseDamage at the bottom of the class, but the two are separate literals, so
        /// editing one does not change the other. healthGrowth is 0. The crosshair is loaded by
        /// this initializer, which runs when the object is constructed, so Assets must already be
        /// able to load crosshairs at that point.
        /// </summary>
        public override BodyInfo bodyInfo { get; set; } = new BodyInfo
        {
            bodyName = "BasicTankBody",
            bodyNameToken = BASICTANK_PREFIX + "NAME",
            subtitleNameToken = BASICTANK_PREFIX + "SUBTITLE",

            bodyColor = Color.white,
            sortPosition = 100,

            crosshair = Assets.LoadCrosshair("Default"),

            damage = 11f,
            healthGrowth = 0f,
        };

        /// <summary>
        /// Names of the model children whose renderers are registered with the base class, handed
        /// over in this order: hull, turret, barrel, head. Each entry sets only childName and
        /// leaves the other CustomRendererInfo fields at their defaults.
        /// </summary>
        public override CustomRendererInfo[] customRendererInfos { get; set; } = new CustomRendererInfo[]
        {
            new CustomRendererInfo
            {
                childName = "TankHull",
            },
            new CustomRendererInfo
            {
                childName = "TankTurret",
            },
            new CustomRendererInfo
            {
                childName = "TankBarrel",
            },
            new CustomRendererInfo
            {
                childName = "Head",
            },
        };

        /// <summary>
        /// No unlockable is given for the survivor as a whole. The only unlock gating in this class
        /// is set per skill variant at the end of InitializeSkills.
        /// </summary>
        public override UnlockableDef characterUnlockableDef => null;

        /// <summary>
        /// Main state for the body's primary machine. The separate "Tank" machine added in
        /// InitializeCharacter runs States.Tank.Normal alongside it.
        /// </summary>
        public override System.Type characterMainState => typeof(States.GenericTankMain);

        /// <summary>
        /// Expression-bodied getter, so every read of this property creates a new item display
        /// object instead of returning a cached one.
        /// </summary>
        public override ItemDisplaysBase itemDisplays => new Characters.BasicTankItemDisplays();

        /// <summary>
        /// No config entry is supplied to switch the character on or off.
        /// </summary>
        public override ConfigEntry<bool> characterEnabledConfig => null;

        /// <summary>
        /// Master prefab built by InitializeDoppelganger as the last step of InitializeCharacter.
        /// It is virtual with a public setter, so the value can be replaced after that call.
        /// </summary>
        public virtual GameObject doppelgangerPrefab { get; set; }

        #region Body Colors

        public static GenericSkill bodyColors;
        /// <summary>
        /// glowColors, bodyOptions, turretOptions and textureOptions are assigned in
        /// InitializeSkills from the StaticColors, StaticBasicModels and StaticTextures helpers.
        /// Each one holds the GenericSkill slot the helper created on the body.
        /// </summary>
        public static GenericSkill glowColors;
        public static GenericSkill bodyOptions;
        public static GenericSkill turretOptions;
        public static GenericSkill textureOptions;

        #endregion

        #region SkillDefs

        // selfdestruct
        public static RoR2.Skills.PassiveItemSkillDef SelfDestruct_GiveDioOnStart_Item;

        /* Primary */
        public static SkillDef shootSkillDef;
        /// <summary>
        /// Every skill field below is assigned in InitializeSkills and then read in two places. The
        /// unlockable loops compare family variants against these fields by reference, and
        /// CreateDoppelganger stores them as AI required skills. A field read before
        /// InitializeSkills assigns it is still null.
        /// </summary>
        public static SkillDef shootShotgunSkillDef;
        public static SkillDef grenadeLauncherSkillDef;
        public static SkillDef microMissleLauncherSkillDef;
        public static SkillDef flamethrowerSkillDef;
        public static SkillDef ultrantennaSkillDef;
        /* Secondary */
        public static SkillDef cannonSkillDef;
        /// <summary>
        /// Secondary definitions. Every one names Weapon2 as its activation machine, so a cannon
        /// can run alongside a primary on Weapon. Most use PrioritySkill as their interrupt
        /// priority; French Gun, AA Cannon, Obliterator and Auto Cannon use Any instead.
        /// </summary>
        public static SkillDef howitzerCannonSkillDef;
        public static SkillDef knockerCannonSkillDef;
        public static SkillDef piercingCannonSkillDef;
        public static SkillDef frenchGunSkillDef;
        public static SkillDef minigunSkillDef;
        public static SkillDef basicCannonSkillDef;
        /// <summary>
        /// Typed as SteppedSkillDef, not SkillDef, so InitializeSkills can set stepCount and
        /// stepGraceDuration on it right after creation without a cast.
        /// </summary>
        public static RoR2.Skills.SteppedSkillDef aaCannonSkillDef;
        public static SkillDef artillaryCannonSkillDef;
        public static SkillDef celestialCannonSkillDef;
        public static SkillDef obliteratorCannonSkillDef;
        public static SkillDef autoCannonSkillDef;
        /* Utility */
        public static SkillDef plowSkillDef;
        /// <summary>
        /// Utility definitions. All of them name the Dash machine, which idles in EntityStates.Idle
        /// until one of these skills puts it into its own state.
        /// </summary>
        public static SkillDef spikesSkillDef;
        public static SkillDef turboSkillDef;
        public static SkillDef superJumpSkillDef;
        public static SkillDef bullDozerSkillDef;
        public static SkillDef ripDozerSkillDef;
        public static SkillDef trencherSkillDef;
        /* Special */
        public static SkillDef landmineSkillDef;
        /// <summary>
        /// Special definitions. All of them run on Weapon3, the machine created for this purpose in
        /// InitializeCharacter, so a special does not occupy the primary or secondary machines.
        /// </summary>
        public static SkillDef mineFieldWallSkillDef;
        public static SkillDef barrelLauncherSkillDef;
        public static SkillDef missleLauncherSkillDef;
        public static SkillDef selfDestructSkillDef;
        public static SkillDef evadeSkillDef;
        /* Weapon Passives */
        public static SkillDef flightThrustersDef;
        /// <summary>
        /// Three choices for the separate engine passive family created near the end of
        /// InitializeSkills. Their infos set only names, tokens and icons.
        /// </summary>
        public static SkillDef burstThrustersDef;
        public static SkillDef hoverThrustersDef;
        /* Empty SkillDefs */
        public static SkillDef emptyPrimarySkillDef;
        /// <summary>
        /// Placeholder definitions with zero stock. The three empties are added to the primary,
        /// utility and special families after the real skills; disabledSkillDef is built the same
        /// way but runs SkillStates.Disabled.
        /// </summary>
        public static SkillDef emptyUtilitySkillDef;
        public static SkillDef emptySpecialSkillDef;
        public static SkillDef disabledSkillDef;

        #endregion

        /// <summary>
        /// Runs the base setup first, because every later step reads bodyPrefab or displayPrefab.
        /// It then adds four networked state machines, replaces the stock motor and direction with
        /// tank versions, attaches and cross-links the tank components, gives the display prefab
        /// its visual subset, sets the landing sounds, and finally builds the doppelganger master,
        /// so the master is made before InitializeSkills runs if the base calls them in that order.
        /// </summary>
        public override void InitializeCharacter()
        {
            base.InitializeCharacter();

            // "Tank" machine: both its initial and main state are States.Tank.Normal, so tank
            // logic keeps running in its own machine whatever the body's main machine and the
            // weapon machines are doing.
            EntityStateMachine entityStateMachine = bodyPrefab.AddComponent<EntityStateMachine>();
            entityStateMachine.customName = "Tank";
            NetworkStateMachine networkStateMachine = bodyPrefab.GetComponent<NetworkStateMachine>();
            // Adding the machine to NetworkStateMachine.stateMachines is what puts it in the
            // networked set; a machine added to the object but not listed here is not synced.
            // Append plus ToArray builds a new array each time, so after the four blocks the array
            // has grown by four entries, in this order: Tank, Weapon2, Weapon3, Dash.
            networkStateMachine.stateMachines = networkStateMachine.stateMachines.Append(entityStateMachine).ToArray<EntityStateMachine>();
            entityStateMachine.initialStateType = new EntityStates.SerializableEntityStateType(typeof(States.Tank.Normal));
            entityStateMachine.mainStateType = new EntityStates.SerializableEntityStateType(typeof(States.Tank.Normal));

            // The variable says Weapon1, but the machine is named "Weapon2", which is the name
            // every secondary skill def uses as its activationStateMachineName. Renaming this
            // string without changing those defs would leave the secondaries pointing at a machine
            // that does not exist.
            EntityStateMachine entityStateMachineWeapon1 = bodyPrefab.AddComponent<EntityStateMachine>();
            entityStateMachineWeapon1.customName = "Weapon2";
            NetworkStateMachine networkStateMachineWeapon1 = bodyPrefab.GetComponent<NetworkStateMachine>();
            // The body's NetworkStateMachine is fetched again here, but it is the same component
            // as above, so this append adds to the array built by the previous block.
            networkStateMachineWeapon1.stateMachines = networkStateMachineWeapon1.stateMachines.Append(entityStateMachineWeapon1).ToArray<EntityStateMachine>();
            entityStateMachineWeapon1.initialStateType = new EntityStates.SerializableEntityStateType(typeof(EntityStates.Idle));
            entityStateMachineWeapon1.mainStateType = new EntityStates.SerializableEntityStateType(typeof(EntityStates.Idle));

            // Likewise "Weapon3" is the machine every special skill def names. It idles in
            // EntityStates.Idle between activations.
            EntityStateMachine entityStateMachineWeapon2 = bodyPrefab.AddComponent<EntityStateMachine>();
            entityStateMachineWeapon2.customName = "Weapon3";
            NetworkStateMachine networkStateMachineWeapon2 = bodyPrefab.GetComponent<NetworkStateMachine>();
            networkStateMachineWeapon2.stateMachines = networkStateMachineWeapon2.stateMachines.Append(entityStateMachineWeapon2).ToArray<EntityStateMachine>();
            entityStateMachineWeapon2.initialStateType = new EntityStates.SerializableEntityStateType(typeof(EntityStates.Idle));
            entityStateMachineWeapon2.mainStateType = new EntityStates.SerializableEntityStateType(typeof(EntityStates.Idle));

            // "Dash" is the machine named by every utility skill def, so ram, jump and dozer
            // skills run separately from both weapon machines.
            EntityStateMachine entityStateMachine2EscapeSense = bodyPrefab.AddComponent<EntityStateMachine>();
            entityStateMachine2EscapeSense.customName = "Dash";
            NetworkStateMachine networkStateMachine2EscapeSense = bodyPrefab.GetComponent<NetworkStateMachine>();
            networkStateMachine2EscapeSense.stateMachines = networkStateMachine2EscapeSense.stateMachines.Append(entityStateMachine2EscapeSense).ToArray<EntityStateMachine>();
            entityStateMachine2EscapeSense.initialStateType = new EntityStates.SerializableEntityStateType(typeof(EntityStates.Idle));
            entityStateMachine2EscapeSense.mainStateType = new EntityStates.SerializableEntityStateType(typeof(EntityStates.Idle));
            #region Death

            // Replaces the death state the body would otherwise enter with States.DeathState. This
            // assumes the body already carries a CharacterDeathBehavior from the base setup.
            CharacterDeathBehavior characterDeathBehavior = bodyPrefab.GetComponent<CharacterDeathBehavior>();
            characterDeathBehavior.deathState = new EntityStates.SerializableEntityStateType(typeof(States.DeathState));

            #endregion Death

            // The stock CharacterMotor is destroyed, a TankMotor is added, and the body's
            // characterMotor field is pointed at the new one. Because that assignment compiles,
            // TankMotor is a CharacterMotor type. Object.Destroy takes effect at the end of the
            // frame rather than at once, so the field assignment, not the removal, is what decides
            // which motor the body uses.
            CharacterBody characterBody = bodyPrefab.GetComponent<CharacterBody>();
            UnityEngine.Object.Destroy(bodyPrefab.GetComponent<CharacterMotor>());
            TanksMod.Modules.Components.BasicTank.TankMotor characterMotor = bodyPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.TankMotor>();
            characterBody.characterMotor = characterMotor;
            // Same swap for facing: CharacterDirection is destroyed and a TankDirection is
            // assigned to characterBody.characterDirection, which the assignment shows is a
            // CharacterDirection type.
            UnityEngine.Object.Destroy(bodyPrefab.GetComponent<CharacterDirection>());
            TanksMod.Modules.Components.BasicTank.TankDirection characterDirection = bodyPrefab.AddComponent<TanksMod.Modules.Components.BasicTank.TankDirection>();
            characterBody.characterDirection = characterDirection;

            // Components that only the body receives. Later the display prefab gets VisualRuntime,
            // ColorRuntime, MeshRuntime and TankConfiguration, but never the motion, sound, emote,
            // controller, fuel, bonus or network pieces.
            bodyPrefab.gameObject.AddComponent<RootMotionAccumulator>();
            bodyPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.VisualRuntime>();
            bodyPrefab.gameObject.AddComponent<TanksMod.Modules.Components.ColorRuntime>();
            bodyPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.MeshRuntime>();
            bodyPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.SoundRuntime>();
            bodyPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.EmoteRuntime>();

            // References to these three are kept so they can be wired to each other below.
            // TankBonuses and TankNetwork are added without keeping a reference.
            TanksMod.Modules.Components.BasicTank.TankConfiguration robTankConfiguration = bodyPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.TankConfiguration>();
            TanksMod.Modules.Components.BasicTank.TankController robTankController = bodyPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.TankController>();
            TanksMod.Modules.Components.BasicTank.TankFuel robTankFuel = bodyPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.TankFuel>();
            bodyPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.TankBonuses>();
            bodyPrefab.AddComponent<TanksMod.Modules.Components.BasicTank.TankNetwork>();

            // The links are set on the prefab's components before any copy exists. Config and
            // controller point at each other, and so do controller and fuel. Config has no direct
            // link to fuel and reaches it only through the controller.
            robTankConfiguration.controller = robTankController;
            robTankController.config = robTankConfiguration;
            robTankController.fuel = robTankFuel;
            robTankFuel.controller = robTankController;


            #region Display

            // The character-select display prefab gets the visual, color, mesh and configuration
            // components but no controller, so its TankConfiguration is left without the
            // controller link that the body's copy receives.
            displayPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.VisualRuntime>();
            displayPrefab.gameObject.AddComponent<TanksMod.Modules.Components.ColorRuntime>();
            displayPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.MeshRuntime>();
            displayPrefab.gameObject.AddComponent<TanksMod.Modules.Components.BasicTank.TankConfiguration>();

            #endregion Display

            #region Landing Sounds

            // Sets the two sound event names the body's SfxLocator plays on landing and on fall
            // damage. The prefab must already carry an SfxLocator from the base setup.
            SfxLocator sfxLocator = bodyPrefab.GetComponent<SfxLocator>();
            sfxLocator.landingSound = "Play_LandingSound";
            sfxLocator.fallDamageSound = "Play_FallImpactSound";

            #endregion Landing Sounds

            // "Merc" picks the master to copy; CreateDoppelganger turns it into the path
            // Prefabs/CharacterMasters/MercMonsterMaster. The two-argument overload passes
            // isMonster as false. The drivers built here read the static skill defs as they are at
            // this point.
            doppelgangerPrefab = this.InitializeDoppelganger(this.bodyPrefab, "Merc");
        }

        /// <summary>
        /// Helper that performs the same four steps as each block at the top of
        /// InitializeCharacter, using one state type for both the initial and the main state. For
        /// example, CreateEntityStateMachine("Dash", typeof(EntityStates.Idle)) builds the same
        /// machine as the Dash block.
        /// </summary>
        private void CreateEntityStateMachine(string customName, System.Type type)
        {
            EntityStateMachine entityStateMachine = bodyPrefab.AddComponent<EntityStateMachine>();
            entityStateMachine.customName = customName;
            NetworkStateMachine networkStateMachine = bodyPrefab.GetComponent<NetworkStateMachine>();
            // Like the blocks above, this builds a new array with the machine appended, so the
            // machine is networked only once this assignment has run.
            networkStateMachine.stateMachines = networkStateMachine.stateMachines.Append(entityStateMachine).ToArray();
            entityStateMachine.initialStateType = new EntityStates.SerializableEntityStateType(type);
            entityStateMachine.mainStateType = new EntityStates.SerializableEntityStateType(type);
        }

        /// <summary>
        /// Registers the two ram hitbox groups. Each transform is found by child name through the
        /// body's ChildLocator and set up on the model object under the same name.
        /// </summary>
        public override void InitializeHitboxes()
        {
            // GetComponentInChildren returns the first ChildLocator on the body or its
            // descendants. Both transforms are looked up in that one locator.
            ChildLocator childLocator = bodyPrefab.GetComponentInChildren<ChildLocator>();
            //for Idle Ram
            Transform dashRamTransform = childLocator.FindChild("DashRam");
            // The third argument is the hitbox group name; any code that looks up the dash ram
            // group has to use this exact string, "DashRam".
            Prefabs.SetupHitbox(prefabCharacterModel.gameObject, dashRamTransform, "DashRam");
            //for SuperJump
            Transform superJumpRamTransform = childLocator.FindChild("SuperJumpRam");
            // Same for the super jump, under the group name "SuperJumpRam".
            Prefabs.SetupHitbox(prefabCharacterModel.gameObject, superJumpRamTransform, "SuperJumpRam");


        }

        /// <summary>
        /// Creates the skill families, then the passive entry, the placeholder defs, every primary,
        /// secondary, utility and special def, the engine passive family and the cosmetic families,
        /// and finally attaches unlockables to chosen variants. Each Create call is followed by an
        /// Add call for its slot, so the Add calls reach each slot helper in the order written
        /// here. The closing loops need every def already assigned.
        /// </summary>
        public override void InitializeSkills()
        {
            // Must come first: every Add*Skills call below adds to these families, and the
            // SkillLocator lookups at the end read the primary, secondary, utility and special
            // families from the body.
            Skills.CreateSkillFamilies(bodyPrefab, true);

            // Literal prefix for every skill token in this method. It equals the start of
            // BASICTANK_PREFIX but is a separate string; for example, prefix +
            // "_BASICTANK_BODY_PASSIVE_NAME" gives PELMETIX_BASICTANK_BODY_PASSIVE_NAME.
            string prefix = "PELMETIX";

            // Passive description shown for the body, with its own tokens and the "Passive" icon
            // from the main asset bundle. enabled is true, so the entry is active.
            SkillLocator.PassiveSkill passive = new SkillLocator.PassiveSkill
            {
                enabled = true,
                skillNameToken = prefix + "_BASICTANK_BODY_PASSIVE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_PASSIVE_DESCRIPTION",
                icon = Assets.mainAssetBundle.LoadAsset<Sprite>("Passive")
            };

            // Hands the passive to the skills helper for the body prefab; it is separate from the
            // engine passive family created further down.
            Skills.AddPassiveSkills(bodyPrefab, passive);

            SkillLocator.PassiveSkill passive2 = new SkillLocator.PassiveSkill
            {
                enabled = true,
                skillNameToken = prefix + "_BASICTANK_BODY_PASSIVE2_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_PASSIVE2_DESCRIPTION",
                icon = Assets.mainAssetBundle.LoadAsset<Sprite>("Passive2")
            };

                    #region emptySkills
            // Placeholder primary: zero max stock, zero required and zero consumed stock, running
            // SkillStates.Empty on the Weapon machine. Because requiredStock is 0, the def needs
            // no stock to activate, and with baseMaxStock 0 there is never any stock to hold. The
            // three empty defs differ only in their tokens.
            SkillDefInfo emptyPrimarySkillDefInfo = new SkillDefInfo
            {
                skillName = "Empty",
                skillNameToken = prefix + "_BASICTANK_BODY_EMPTY_PRIMARY_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_EMPTY_PRIMARY_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Empty"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.Empty)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 0,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = false,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 0,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
            };
            // Creating a def does not put it in a family. The three empties are added to their
            // slots only after all the real skills, near the end of this method.
            emptyPrimarySkillDef = Skills.CreateSkillDef(emptyPrimarySkillDefInfo);

            // Utility placeholder with the same zero-stock settings as the primary one. It also
            // names the Weapon machine, not Dash like the real utilities.
            SkillDefInfo emptyUtilitySkillDefInfo = new SkillDefInfo
            {
                skillName = "Empty",
                skillNameToken = prefix + "_BASICTANK_BODY_EMPTY_UTILITY_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_EMPTY_UTILITY_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Empty"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.Empty)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 0,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = false,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 0,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
            };
            emptyUtilitySkillDef = Skills.CreateSkillDef(emptyUtilitySkillDefInfo);

            // Special placeholder, again identical apart from tokens and again on the Weapon
            // machine rather than Weapon3.
            SkillDefInfo emptySpecialSkillDefInfo = new SkillDefInfo
            {
                skillName = "Empty",
                skillNameToken = prefix + "_BASICTANK_BODY_EMPTY_SPECIAL_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_EMPTY_SPECIAL_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Empty"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.Empty)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 0,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = false,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 0,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
            };
            emptySpecialSkillDef = Skills.CreateSkillDef(emptySpecialSkillDefInfo);

            // Disabled placeholder: the same zero-stock layout as the empties, but it runs
            // SkillStates.Disabled and uses the "Disabled" icon and a DISABLED skill name.
            SkillDefInfo disabledSkillDefInfo = new SkillDefInfo
            {
                skillName = "DISABLED",
                skillNameToken = prefix + "_BASICTANK_BODY_DISABLED_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_DISABLED_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Disabled"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.Disabled)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 0,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = false,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 0,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
            };
            disabledSkillDef = Skills.CreateSkillDef(disabledSkillDefInfo);
            #endregion
            #region Primaries

            // Machine gun primary: one stock, a zero recharge interval and
            // resetCooldownTimerOnUse, so the stock is back almost as soon as it is spent.
            // mustKeyPress is false, so holding the key keeps firing. Any, its interrupt priority,
            // is the lowest InterruptPriority value; it is what this skill's state uses when it
            // tries to replace whatever the Weapon machine is running.
            SkillDefInfo shootSkillDefInfo = new SkillDefInfo
            {
                skillName = "Machine_Gun",
                skillNameToken = prefix + "_BASICTANK_BODY_PRIMARY_MACHINEGUNS_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_PRIMARY_MACHINEGUNS_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("MachineGunIcon"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._PRIMARY.MachineGun)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 1,
                baseRechargeInterval = 0f,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Any,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            // Created through the generic overload as a SteppedSkillDef but stored in the plain
            // SkillDef field. dontAllowPastMaxStocks is set after creation because this info block
            // does not set it.
            shootSkillDef = Skills.CreateSkillDef<RoR2.Skills.SteppedSkillDef>(shootSkillDefInfo);
            shootSkillDef.dontAllowPastMaxStocks = true;
            Skills.AddPrimarySkills(bodyPrefab, shootSkillDef);

            // Shotgun primary. Its maximum stock and recharge interval come from StaticValues, but
            // rechargeStock and stockToConsume are both 0. So activating neither spends stock, a
            // recharge adds none, and requiredStock 1 only demands that at least one stock be
            // present. Any change to the count has to come from outside this def.
            SkillDefInfo shootShotgunSkillDefInfo = new SkillDefInfo
            {
                skillName = "Shotgun",
                skillNameToken = prefix + "_BASICTANK_BODY_PRIMARY_SHOTGUN_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_PRIMARY_SHOTGUN_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Shotgun"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._PRIMARY.Shotgun.IdleShotgun)),
                activationStateMachineName = "Weapon",
                baseMaxStock = StaticValues.shotgun_Ammo_Count,
                baseRechargeInterval = StaticValues.shotgun_Reload_Time,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Any,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 1,
                stockToConsume = 0
            };
            // As with every primary, dontAllowPastMaxStocks is forced on after creation, whether
            // or not the info set it.
            shootShotgunSkillDef = Skills.CreateSkillDef(shootShotgunSkillDefInfo);
            shootShotgunSkillDef.dontAllowPastMaxStocks = true;
            Skills.AddPrimarySkills(bodyPrefab, shootShotgunSkillDef);

            // Grenade launcher: five stock, one spent per shot, and rechargeStock 5, so each
            // completed recharge adds a full magazine's worth. The cooldown starts only when the
            // firing state ends, and mustKeyPress means each shot needs a fresh press.
            SkillDefInfo grenadeLauncherSkillDefInfo = new SkillDefInfo
            {
                skillName = "Grenade_Launcher",
                skillNameToken = prefix + "_BASICTANK_BODY_PRIMARY_GRENADELAUNCHER_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_PRIMARY_GRENADELAUNCHER_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("GrenadeLauncher"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._PRIMARY.GrenadeLauncher)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 5,
                baseRechargeInterval = StaticValues.grenade_launcher_reload_time,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Any,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 5,
                requiredStock = 1,
                stockToConsume = 1
            };
            grenadeLauncherSkillDef = Skills.CreateSkillDef(grenadeLauncherSkillDefInfo);
            grenadeLauncherSkillDef.dontAllowPastMaxStocks = true;
            Skills.AddPrimarySkills(bodyPrefab, grenadeLauncherSkillDef);

            // Micro missiles: two stock, one spent per press, one regained per recharge of
            // StaticValues.micro_missle_launcher_reload_time. Its interrupt priority is Skill, one
            // step above Any. dontAllowPastMaxStocks is set both in the info and again after
            // creation.
            SkillDefInfo microMissleLauncherSkillDefInfo = new SkillDefInfo
            {
                skillName = "Micro_Missle_Launcher",
                skillNameToken = prefix + "_BASICTANK_BODY_PRIMARY_MICRO_MISSLE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_PRIMARY_MICRO_MISSLE_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("MicroMissleLauncher"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._PRIMARY.MicroMissleLauncher)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 2,
                baseRechargeInterval = StaticValues.micro_missle_launcher_reload_time,
                dontAllowPastMaxStocks = true,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Skill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            microMissleLauncherSkillDef = Skills.CreateSkillDef(microMissleLauncherSkillDefInfo);
            microMissleLauncherSkillDef.dontAllowPastMaxStocks = true;
            Skills.AddPrimarySkills(bodyPrefab, microMissleLauncherSkillDef);

            // Flamethrower: the info sets no baseRechargeInterval, so that value is whatever
            // SkillDefInfo defaults to. Its interrupt priority is Skill and mustKeyPress is true.
            SkillDefInfo flamethrowerSkillDefInfo = new SkillDefInfo
            {
                skillName = "Flamethrower",
                skillNameToken = prefix + "_BASICTANK_BODY_PRIMARY_FLAMETHROWER_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_PRIMARY_FLAMETHROWER_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Flamethrower"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._PRIMARY.Flamethrower)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 1,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            flamethrowerSkillDef = Skills.CreateSkillDef(flamethrowerSkillDefInfo);
            flamethrowerSkillDef.dontAllowPastMaxStocks = true;
            Skills.AddPrimarySkills(bodyPrefab, flamethrowerSkillDef);

            // Ultrantenna primary: activation starts the chain at ActivateSelfShock. It has one
            // stock with its reload time from StaticValues, and the cooldown begins when the state
            // ends.
            SkillDefInfo ultrantennaSkillDefInfo = new SkillDefInfo
            {
                skillName = "Ultrantenna",
                skillNameToken = prefix + "_BASICTANK_BODY_PRIMARY_ULTRANTENNA_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_PRIMARY_ULTRANTENNA_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Ultrantenna"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._PRIMARY.Ultrantenna.ActivateSelfShock)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.ultrantenna_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Any,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            ultrantennaSkillDef = Skills.CreateSkillDef(ultrantennaSkillDefInfo);
            ultrantennaSkillDef.dontAllowPastMaxStocks = true;
            Skills.AddPrimarySkills(bodyPrefab, ultrantennaSkillDef);

            #endregion Primaries
            #region Secondaries

            // Crit cannon on Weapon2: one shot, reload from StaticValues.mainCannon_ReloadTime,
            // and the cooldown starts when the firing state ends. Its interrupt priority is
            // PrioritySkill, above Skill and Any, as for most secondaries.
            SkillDefInfo cannonSkillDefInfo = new SkillDefInfo
            {
                skillName = "Crit_Cannon",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_CANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_CANNON_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("120MMCannonIcon"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.CritCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.mainCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            // Secondary defs are not given dontAllowPastMaxStocks after creation the way the
            // primaries are; each keeps whatever its info block sets.
            cannonSkillDef = Skills.CreateSkillDef(cannonSkillDefInfo);
            Skills.AddSecondarySkills(bodyPrefab, cannonSkillDef);

            // Howitzer starts in ChargeHowitzerCannon, so activation begins a charge rather than
            // an immediate shot. The AI driver for it holds the button for a fixed time to fit
            // this.
            SkillDefInfo howitzerCannonSkillDefInfo = new SkillDefInfo
            {
                skillName = "Howitzer",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_HOWITZER_CANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_HOWITZER_CANNON_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("HowitzerCannonIcon"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.HowitzerCannon.ChargeHowitzerCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.howitzerCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            howitzerCannonSkillDef = Skills.CreateSkillDef(howitzerCannonSkillDefInfo);
            Skills.AddSecondarySkills(bodyPrefab, howitzerCannonSkillDef);


            // The def is named Knocker_Cannon, but its tokens, icon and reload value carry
            // CROMWELL and cromwellCannon names. Renaming one side means updating the language
            // entries, the asset and the StaticValues member to match.
            SkillDefInfo knockerCannonSkillDefInfo = new SkillDefInfo
            {
                skillName = "Knocker_Cannon",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_CROMWELL_CANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_CROMWELL_CANNON_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("CromwellCannon"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.KnockerCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.cromwellCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            knockerCannonSkillDef = Skills.CreateSkillDef(knockerCannonSkillDefInfo);
            Skills.AddSecondarySkills(bodyPrefab, knockerCannonSkillDef);

            // Piercing cannon activates CalibratePiercingCannon first. Its tokens, icon and reload
            // field use T62 and tSixtyTwo names, unlike the def name.
            SkillDefInfo piercingCannonSkillDefInfo = new SkillDefInfo
            {
                skillName = "Piercing_Cannon",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_T62_CANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_T62_CANNON_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("T62Cannon"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.PiercingCannon.CalibratePiercingCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.tSixtyTwoCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            piercingCannonSkillDef = Skills.CreateSkillDef(piercingCannonSkillDefInfo);
            Skills.AddSecondarySkills(bodyPrefab, piercingCannonSkillDef);

            // French gun: a fixed one-second recharge, Any interrupt priority, and mustKeyPress
            // false, so holding the key fires again each time the single stock comes back.
            SkillDefInfo frenchGunSkillDefInfo = new SkillDefInfo
            {
                skillName = "French_Gun",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_FRENCHGUN_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_FRENCHGUN_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("FrenchGun"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.FrenchGun)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = 1f,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            frenchGunSkillDef = Skills.CreateSkillDef(frenchGunSkillDefInfo);
            Skills.AddSecondarySkills(bodyPrefab, frenchGunSkillDef);

            // Minigun starts in Minigun_WhineUp. No baseRechargeInterval is set, so that comes
            // from the SkillDefInfo default. Holding the key is allowed (mustKeyPress false),
            // which suits a wind-up weapon.
            SkillDefInfo minigunSkillDefInfo = new SkillDefInfo
            {
                skillName = "Minigun",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_MINIGUN_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_MINIGUN_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Minigun"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.Minigun.Minigun_WhineUp)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            minigunSkillDef = Skills.CreateSkillDef(minigunSkillDefInfo);
            Skills.AddSecondarySkills(bodyPrefab, minigunSkillDef);

            // Basic cannon uses MAUS tokens, the "MausCannon" icon and
            // StaticValues.mausCannon_ReloadTime. Otherwise it has the same one-shot PrioritySkill
            // layout as the crit cannon.
            SkillDefInfo basicCannonSkillDefInfo = new SkillDefInfo
            {
                skillName = "Basic_Cannon",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_MAUS_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_MAUS_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("MausCannon"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.BasicCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.mausCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            basicCannonSkillDef = Skills.CreateSkillDef(basicCannonSkillDefInfo);
            Skills.AddSecondarySkills(bodyPrefab, basicCannonSkillDef);

            // AA cannon: zero recharge interval, Any interrupt priority and hold-to-fire. It is
            // built as a stepped def so the firing state can read which step of a sequence it is
            // on.
            SkillDefInfo aaCannonSkillDefInfo = new SkillDefInfo
            {
                skillName = "AA_Cannon",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_AA_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_AA_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("AACannon"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.AACannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = 0f,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Any,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            aaCannonSkillDef = Skills.CreateSkillDef<RoR2.Skills.SteppedSkillDef>(aaCannonSkillDefInfo);
            // With four steps and a five-second grace period, successive uses run through steps 0,
            // 1, 2 and 3 and then wrap to 0. A pause longer than five seconds between uses
            // restarts the sequence at step 0.
            aaCannonSkillDef.stepCount = 4;
            aaCannonSkillDef.stepGraceDuration = 5f;
            Skills.AddSecondarySkills(bodyPrefab, aaCannonSkillDef);

            // Cannon MK II fires through ShootSplashCannon in the ArtilleryCannon namespace. Its
            // reload comes from StaticValues.cannonMKII_ReloadTime.
            SkillDefInfo artillaryCannonSkillDefInfo = new SkillDefInfo
            {
                skillName = "Cannon_MK_II",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_CANNON_MKII_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_CANNON_MKII_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("CannonMKII"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.ArtilleryCannon.ShootSplashCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.cannonMKII_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            artillaryCannonSkillDef = Skills.CreateSkillDef(artillaryCannonSkillDefInfo);
            Skills.AddSecondarySkills(bodyPrefab, artillaryCannonSkillDef);

            // Celestial cannon starts at CelestialCannonCharge with a zero recharge interval and
            // mustKeyPress true. Its variant is gated by Unlockables.celestialCannonUnlockableDef
            // in the secondary loop at the end of this method.
            SkillDefInfo celestialCannonSkillDefInfo = new SkillDefInfo
            {
                skillName = "Celestial_Cannon",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_CELESTIAL_CANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_CELESTIAL_CANNON_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("CelestialCannon"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.CelestialCannon.CelestialCannonCharge)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = 0f,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            celestialCannonSkillDef = Skills.CreateSkillDef(celestialCannonSkillDefInfo);
            Skills.AddSecondarySkills(bodyPrefab, celestialCannonSkillDef);

            // Obliterator starts at ChargeObliteratorCannon and uses Any as its interrupt
            // priority, unlike the PrioritySkill cannons. Its variant is gated by
            // Unlockables.obliteratorUnlockableDef at the end of this method.
            SkillDefInfo obliteratorCannonSkillDefInfo = new SkillDefInfo
            {
                skillName = "Obliterator",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_OBLITERATOR_CANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_OBLITERATOR_CANNON_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("ObliteratorCannon"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.ObliteratorCannon.ChargeObliteratorCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.obliteratorCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            obliteratorCannonSkillDef = Skills.CreateSkillDef(obliteratorCannonSkillDefInfo);
            Skills.AddSecondarySkills(bodyPrefab, obliteratorCannonSkillDef);

            // Auto cannon: four stock, one spent per shot, and mustKeyPress false, so holding
            // fires until the magazine is empty. rechargeStock is 1000, far above the four-shot
            // maximum, so a single completed recharge restores more than the magazine can hold.
            SkillDefInfo autoCannonSkillDefInfo = new SkillDefInfo
            {
                skillName = "Auto_Cannon",
                skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_AUTO_CANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_AUTO_CANNON_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("AutoCannon"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SECONDARY.AutoCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 4,
                baseRechargeInterval = StaticValues.autoCannon_ReloadTime,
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
            };
            autoCannonSkillDef = Skills.CreateSkillDef(autoCannonSkillDefInfo);
            Skills.AddSecondarySkills(bodyPrefab, autoCannonSkillDef);

            #endregion Secondaries
            #region Utilities

            // Plow dash on the Dash machine: two charges, but stockToConsume 0, so activation
            // through this def spends none. forceSprintDuringState keeps the body sprinting while
            // the state runs.
            SkillDefInfo plowSkillDefInfo = new SkillDefInfo
            {
                skillName = "Dash_Plow",
                skillNameToken = prefix + "_BASICTANK_BODY_UTILITY_DASHRAM_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_UTILITY_DASHRAM_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("DashRamPlow"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank.DashRam.Plow)),
                activationStateMachineName = "Dash",
                baseMaxStock = 2,
                baseRechargeInterval = StaticValues.dashRam_Cooldown,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = true,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 0
            };
            // Utility defs are added in this order: Plow, Spikes, Turbo, Super Jump, Bull Dozer,
            // Rip Dozer, Trencher, and the empty utility last.
            plowSkillDef = Skills.CreateSkillDef(plowSkillDefInfo);
            Skills.AddUtilitySkills(bodyPrefab, plowSkillDef);

            // Spikes dash has zero maximum, required and consumed stock and a zero interval, so
            // this def never gates activation on stock or cooldown.
            SkillDefInfo spikesSkillDefInfo = new SkillDefInfo
            {
                skillName = "Dash_Spikes",
                skillNameToken = prefix + "_BASICTANK_BODY_UTILITY_DASHRAM_BLEED_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_UTILITY_DASHRAM_BLEED_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("DashRamSpike"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank.DashRam.Spikes)),
                activationStateMachineName = "Dash",
                baseMaxStock = 0,
                baseRechargeInterval = 0f,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = true,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 0,
                stockToConsume = 0
            };
            spikesSkillDef = Skills.CreateSkillDef(spikesSkillDefInfo);
            Skills.AddUtilitySkills(bodyPrefab, spikesSkillDef);

            // Turbo: one charge, its cooldown from StaticValues.dashRam_Constant_Cooldown, and it
            // forces sprint for the whole state.
            SkillDefInfo turboSkillDefInfo = new SkillDefInfo
            {
                skillName = "Turbo",
                skillNameToken = prefix + "_BASICTANK_BODY_UTILITY_DASHRAM_CONSTANT_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_UTILITY_DASHRAM_CONSTANT_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("DashRamBoosterTank"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank.DashRam.Turbo)),
                activationStateMachineName = "Dash",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.dashRam_Constant_Cooldown,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = true,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            turboSkillDef = Skills.CreateSkillDef(turboSkillDefInfo);
            Skills.AddUtilitySkills(bodyPrefab, turboSkillDef);

            // Super jump, like Spikes, has zero stock settings. Unlike the dashes, it does not
            // force sprint and uses the Any interrupt priority.
            SkillDefInfo superJumpSkillDefInfo = new SkillDefInfo
            {
                skillName = "Super_Jump",
                skillNameToken = prefix + "_BASICTANK_BODY_UTILITY_SUPERJUMP_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_UTILITY_SUPERJUMP_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("SuperJump"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank.Utility.SuperJump)),
                activationStateMachineName = "Dash",
                baseMaxStock = 0,
                baseRechargeInterval = 0f,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Any,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 0,
                stockToConsume = 0
            };
            superJumpSkillDef = Skills.CreateSkillDef(superJumpSkillDefInfo);
            Skills.AddUtilitySkills(bodyPrefab, superJumpSkillDef);

            // Bull Dozer uses MA tokens and StaticValues.ma_Cooldown. It sets
            // dontAllowPastMaxStocks in the info because the utility defs are not adjusted after
            // creation.
            SkillDefInfo bullDozerSkillDefInfo = new SkillDefInfo
            {
                skillName = "Bull_Dozer",
                skillNameToken = prefix + "_BASICTANK_BODY_UTILITY_MA_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_UTILITY_MA_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("BullDozer"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank.Utility.BullDozer)),
                activationStateMachineName = "Dash",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.ma_Cooldown,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = true,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                dontAllowPastMaxStocks = true,
            };
            bullDozerSkillDef = Skills.CreateSkillDef(bullDozerSkillDefInfo);
            Skills.AddUtilitySkills(bodyPrefab, bullDozerSkillDef);

            // Rip Dozer activation starts at RipDozerCharging. The utility loop at the end of this
            // method gates the variant behind Unlockables.ripDozerUnlockableDef.
            SkillDefInfo ripDozerSkillDefInfo = new SkillDefInfo
            {
                skillName = "Rip_Dozer",
                skillNameToken = prefix + "_BASICTANK_BODY_UTILITY_RIP_DOZER_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_UTILITY_RIP_DOZER_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Ripdozer"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._UTILITY.RipDozer.RipDozerCharging)),
                activationStateMachineName = "Dash",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.rd_Cooldown,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = true,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            ripDozerSkillDef = Skills.CreateSkillDef(ripDozerSkillDefInfo);
            Skills.AddUtilitySkills(bodyPrefab, ripDozerSkillDef);

            // Trencher starts with Burrow and uses a fixed five-second recharge that begins when
            // the skill's state ends.
            SkillDefInfo trencherSkillDefInfo = new SkillDefInfo
            {
                skillName = "Trencher",
                skillNameToken = prefix + "_BASICTANK_BODY_UTILITY_TRENCHER_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_UTILITY_TRENCHER_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Trencher"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._UTILITY.Trencher.Burrow)),
                activationStateMachineName = "Dash",
                baseMaxStock = 1,
                baseRechargeInterval = 5f,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            trencherSkillDef = Skills.CreateSkillDef(trencherSkillDefInfo);
            Skills.AddUtilitySkills(bodyPrefab, trencherSkillDef);
            #endregion Utilities
            #region Specials


            // Landmine is the only special whose skillName is its name token instead of a plain
            // name. beginSkillCooldownOnSkillEnd is false, so its cooldown starts at activation
            // rather than when the drop state finishes.
            SkillDefInfo landmineSkillDefInfo = new SkillDefInfo
            {
                skillName = prefix + "_BASICTANK_BODY_SPECIAL_LANDMINE_NAME",
                skillNameToken = prefix + "_BASICTANK_BODY_SPECIAL_LANDMINE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SPECIAL_LANDMINE_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("LandmineIcon"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SPECIAL.DropLandmine)),
                activationStateMachineName = "Weapon3",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.landmine_CooldownTime,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            landmineSkillDef = Skills.CreateSkillDef(landmineSkillDefInfo);
            Skills.AddSpecialSkills(bodyPrefab, landmineSkillDef);

            // Mini landmines: six stock, but stockToConsume is 0, so activating this def spends
            // none. Activation starts at AimMiniMines, and the tokens use MINDFIELD_WALL names.
            SkillDefInfo mineFieldWallSkillDefInfo = new SkillDefInfo
            {
                skillName = "MiniLandmines",
                skillNameToken = prefix + "_BASICTANK_BODY_SPECIAL_MINDFIELD_WALL_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SPECIAL_MINDFIELD_WALL_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("MiniLandmines"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SPECIAL.MiniLandmines.AimMiniMines)),
                activationStateMachineName = "Weapon3",
                baseMaxStock = 6,
                baseRechargeInterval = StaticValues.landmine_Mini_CooldownTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Skill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
            };
            mineFieldWallSkillDef = Skills.CreateSkillDef(mineFieldWallSkillDefInfo);
            Skills.AddSpecialSkills(bodyPrefab, mineFieldWallSkillDef);

            // The barrel launcher's skillName is also its name token. Its interrupt priority is
            // Any and its cooldown begins at activation.
            SkillDefInfo barrelLauncherSkillDefInfo = new SkillDefInfo
            {
                skillName = prefix + "_BASICTANK_BODY_SPECIAL_BARREL_NAME",
                skillNameToken = prefix + "_BASICTANK_BODY_SPECIAL_BARREL_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SPECIAL_BARREL_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("BarrelLauncher"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SPECIAL.BarrelLauncher)),
                activationStateMachineName = "Weapon3",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.barrel_CooldownTime,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            barrelLauncherSkillDef = Skills.CreateSkillDef(barrelLauncherSkillDefInfo);
            Skills.AddSpecialSkills(bodyPrefab, barrelLauncherSkillDef);

            // Self destruct: one stock on a fixed 100-second recharge. cancelSprintingOnActivation
            // is true, so using it stops any sprint.
            SkillDefInfo selfDestructSkillDefInfo = new SkillDefInfo
            {
                skillName = "Self_Destruct",
                skillNameToken = prefix + "_BASICTANK_BODY_SPECIAL_SELF_DESTRUCT_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SPECIAL_SELF_DESTRUCT_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("SelfDestruct"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SPECIAL.SelfDestruct)),
                activationStateMachineName = "Weapon3",
                baseMaxStock = 1,
                baseRechargeInterval = 100f,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Skill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = true,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            selfDestructSkillDef = Skills.CreateSkillDef(selfDestructSkillDefInfo);
            Skills.AddSpecialSkills(bodyPrefab, selfDestructSkillDef);

            // Missile launcher begins at AimMissleLauncher, cancels sprinting on activation, and
            // its cooldown starts when the state chain ends.
            SkillDefInfo missleLauncherSkillDefInfo = new SkillDefInfo
            {
                skillName = "Missle_Launcher",
                skillNameToken = prefix + "_BASICTANK_BODY_SPECIAL_MISSLE_LAUNCHER_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SPECIAL_MISSLE_LAUNCHER_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("MissleLauncher"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SPECIAL.MissleLauncher.AimMissleLauncher)),
                activationStateMachineName = "Weapon3",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.ml_CooldownTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = true,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            missleLauncherSkillDef = Skills.CreateSkillDef(missleLauncherSkillDefInfo);
            Skills.AddSpecialSkills(bodyPrefab, missleLauncherSkillDef);

            // Evade: one stock, its cooldown from StaticValues.evade_CooldownTime, and the Skill
            // interrupt priority like most specials.
            SkillDefInfo evadeSkillDefInfo = new SkillDefInfo
            {
                skillName = "Evade",
                skillNameToken = prefix + "_BASICTANK_BODY_SPECIAL_EVADE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SPECIAL_EVADE_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Evade"),

                activationState = new EntityStates.SerializableEntityStateType(typeof(SkillStates.BasicTank._SPECIAL.Evade)),
                activationStateMachineName = "Weapon3",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.evade_CooldownTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = EntityStates.InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1
            };
            evadeSkillDef = Skills.CreateSkillDef(evadeSkillDefInfo);
            Skills.AddSpecialSkills(bodyPrefab, evadeSkillDef);
            #endregion Specials

            // The placeholders are added after every real option, so they reach the slot helpers
            // last. The secondary slot gets no empty entry.
            Skills.AddPrimarySkills(bodyPrefab, emptyPrimarySkillDef);
            Skills.AddUtilitySkills(bodyPrefab, emptyUtilitySkillDef);
            Skills.AddSpecialSkills(bodyPrefab, emptySpecialSkillDef);

            // Creates a further skill slot on the body with its own family, named
            // "BodyEnginePassiveFamily", which holds the three thruster choices.
            GenericSkill enginePassive = Skills.CreateGenericSkillWithSkillFamily(bodyPrefab, "BodyEnginePassiveFamily", true);

            // The thruster infos set only names, tokens and icons; every other SkillDefInfo field
            // keeps its default.
            flightThrustersDef = Skills.CreateSkillDef(new SkillDefInfo
            {
                skillName = "Flight_Thrusters",
                skillNameToken = prefix + "_BASICTANK_BODY_FLIGHT_PASSIVE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_FLIGHT_PASSIVE_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Passive_Thrust")
            });
            // Adds to the family through the GenericSkill's _skillFamily member, not through the
            // slot helpers used for the four main slots.
            Skills.AddSkillToFamily(enginePassive._skillFamily, flightThrustersDef);

            burstThrustersDef = Skills.CreateSkillDef(new SkillDefInfo
            {
                skillName = "Burst_Thrusters",
                skillNameToken = prefix + "_BASICTANK_BODY_BURST_PASSIVE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_BURST_PASSIVE_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Passive_PulseJump")
            });
            Skills.AddSkillToFamily(enginePassive._skillFamily, burstThrustersDef);

            hoverThrustersDef = Skills.CreateSkillDef(new SkillDefInfo
            {
                skillName = "Hover_Thrusters",
                skillNameToken = prefix + "_BASICTANK_BODY_HOVER_PASSIVE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_HOVER_PASSIVE_DESCRIPTION",
                skillIcon = Assets.mainAssetBundle.LoadAsset<Sprite>("Passive_Hover")
            });
            Skills.AddSkillToFamily(enginePassive._skillFamily, hoverThrustersDef);

            // The body model family comes from StaticBasicModels. Its variants are then scanned
            // and given unlockables by skill name.
            bodyOptions = TanksMod.Modules.Components.StaticBasicModels.CreateBodyModelFamily(prefix, bodyPrefab);
            SkillFamily bodyOptionsFamily = bodyOptions.skillFamily;
            // Each Variant is copied out of the array, changed, and written back at the end of the
            // iteration; the change takes effect only through that final assignment.
            for (int i = 0; i < bodyOptionsFamily.variants.Length; i++)
            {
                SkillFamily.Variant variant = bodyOptionsFamily.variants[i];
                SkillDef skillDef = variant.skillDef;
                switch (skillDef.skillName)
                {
                    // Only the variant whose skillName is exactly this string is gated, by
                    // Unlockables.Bunker_Body_UnlockableDef, and that unlockable is also
                    // registered with the family. A change to the name in the model helper must be
                    // matched here, or the bunker body falls to the default case.
                    case "PELMETIX_BASICTANK_BODY_BUNKER_NAME":
                        variant.unlockableDef = Unlockables.Bunker_Body_UnlockableDef;
                        Skills.AddUnlockablesToFamily(bodyOptionsFamily, Unlockables.Bunker_Body_UnlockableDef);
                        break;
                    // Every other body variant has its unlockable cleared to null. So this loop
                    // also removes any unlockable the helper may have set on them.
                    default: variant.unlockableDef = null; break;
                }

                // Gated variants are logged at warning level and ungated ones at info level. Both
                // messages include the skill name, and the gated ones also include the
                // unlockable's cachedName.
                if (variant.unlockableDef != null)
                {
                    Log.Warning("H&T Varient: " + skillDef.skillName + " unlockable is " + variant.unlockableDef.cachedName + ".");
                }
                else { Log.Info("H&T Varient: " + skillDef.skillName + " unlockable is null."); }

                // Writes the changed copy back into the family; without this the assignment above
                // would be lost.
                bodyOptionsFamily.variants[i] = variant;
            }

            // The turret, glow color and texture families are created here but get no unlockable
            // pass; their variants stay as the helpers made them.
            turretOptions = TanksMod.Modules.Components.StaticBasicModels.CreateTurretModelFamily(prefix, bodyPrefab);
            glowColors = TanksMod.Modules.Components.StaticColors.CreateGlowColorFamily(prefix, bodyPrefab);
            textureOptions = TanksMod.Modules.Components.StaticTextures.CreateTextureSkillFamily(prefix, bodyPrefab);

            // Reads the four main slots' families from the body's SkillLocator. This works only
            // because CreateSkillFamilies ran at the top of the method.
            SkillFamily primarySkillFamily = bodyPrefab.GetComponent<SkillLocator>().primary.skillFamily;
            SkillFamily secondarySkillFamily = bodyPrefab.GetComponent<SkillLocator>().secondary.skillFamily;
            SkillFamily utilitySkillFamily = bodyPrefab.GetComponent<SkillLocator>().utility.skillFamily;
            SkillFamily specialSkillFamily = bodyPrefab.GetComponent<SkillLocator>().special.skillFamily;

            // The secondaries are matched by reference against the static defs created above. Only
            // Celestial and Obliterator receive unlockables; unlike the body loop, the other
            // variants keep whatever unlockable they already had rather than being set to null.
            for (int i = 0; i < secondarySkillFamily.variants.Length; i++)
            {
                SkillFamily.Variant variant = secondarySkillFamily.variants[i];
                SkillDef skillDef = variant.skillDef;
                if (skillDef == celestialCannonSkillDef) variant.unlockableDef = Unlockables.celestialCannonUnlockableDef;
                if (skillDef == obliteratorCannonSkillDef) variant.unlockableDef = Unlockables.obliteratorUnlockableDef;

                if (variant.unlockableDef != null)
                {
                    Log.Warning("Secondary Varient: " + skillDef.skillName + " unlockable is " + variant.unlockableDef.cachedName + ".");
                }
                else { Log.Info("Secondary Varient: " + skillDef.skillName + " unlockable is null."); }

                // Writes the copied variant back, as in the body loop.
                secondarySkillFamily.variants[i] = variant;
            }
            // Same pattern for utilities, with only Rip Dozer gated. This loop does not log, and
            // the primary and special families get no unlockable pass.
            for (int i = 0; i < utilitySkillFamily.variants.Length; i++)
            {
                SkillFamily.Variant variant = utilitySkillFamily.variants[i];
                SkillDef skillDef = variant.skillDef;
                if (skillDef == ripDozerSkillDef) variant.unlockableDef = Unlockables.ripDozerUnlockableDef;
                utilitySkillFamily.variants[i] = variant;
            }
        }

        #region Skins

        /// <summary>
        /// Creates one skin per BodyColors enum member and installs them all on a new
        /// ModelSkinController on the model. Each skin is built by the skins helper from the
        /// model's base renderer infos, a per-color token and the "BaseNewDirty" argument.
        /// </summary>
        public override void InitializeSkins()
        {
            // The controller is added to the model object, not the body root, and receives its
            // whole skin array in one assignment at the end.
            ModelSkinController skinController = prefabCharacterModel.gameObject.AddComponent<ModelSkinController>();
            // The base renderer infos built from customRendererInfos are the starting point the
            // helper receives for every color.
            CharacterModel.RendererInfo[] defaultRendererinfos = prefabCharacterModel.baseRendererInfos;

            System.Collections.Generic.List<SkinDef> skins = new System.Collections.Generic.List<SkinDef>();

            // Enum.GetNames returns the member names sorted by their underlying values, so skin
            // order, and with it each skin's index, follows the enum's values.
            string[] enumNames = System.Enum.GetNames(typeof(TanksMod.Modules.Components.StaticColors.BodyColors));
            for (int i = 0; i < enumNames.Length; i++)
            {
                // Each name is parsed back to its enum value so ColorBodyValue can map it to a
                // Color.
                TanksMod.Modules.Components.StaticColors.BodyColors bodyColor = (TanksMod.Modules.Components.StaticColors.BodyColors)System.Enum.Parse(typeof(TanksMod.Modules.Components.StaticColors.BodyColors), enumNames[i]);

                Color color = TanksMod.Modules.Components.StaticColors.ColorBodyValue(bodyColor);
                // The name token is BASICTANK_PREFIX together with the member name and
                // "_SKIN_NAME". For a member called Red that would give the suffix
                // "Red_SKIN_NAME", and the helper combines the prefix with it.
                skins.Add(Skins.CreateSkinColor(prefabCharacterModel, defaultRendererinfos, BASICTANK_PREFIX, enumNames[i] + "_SKIN_NAME", "BaseNewDirty", color));
            }

            // Assigning the array makes the skins the controller's full list; its order matches
            // the enum order above.
            skinController.skins = skins.ToArray();
        }

        #endregion Skins

        #region doppelganger

        /// <summary>
        /// Convenience overload that passes isMonster as false. InitializeCharacter calls this with
        /// the body prefab and "Merc".
        /// </summary>
        public virtual GameObject InitializeDoppelganger(GameObject prefab, string clone)
        {
            return InitializeDoppelganger(prefab, clone, false);
        }

        public virtual GameObject InitializeDoppelganger(GameObject prefab, string clone, bool isMonster)
        {
            // The master name is bodyInfo.bodyName plus "MonsterMaster", which gives
            // "BasicTankBodyMonsterMaster" for this body.
            return CreateDoppelganger(prefab, bodyInfo.bodyName + "MonsterMaster", clone, isMonster);
        }

        /// <summary>
        /// Three-argument overload of CreateDoppelganger; it passes isMonster as false.
        /// </summary>
        private GameObject CreateDoppelganger(GameObject bodyPrefab, string masterName, string masterToCopy)
        {
            return CreateDoppelganger(bodyPrefab, masterName, masterToCopy, false);
        }

        /// <summary>
        /// Clones an existing monster master, points it at the tank body, removes its copied AI
        /// drivers and adds tank drivers. A driver is picked only when the body's skill in its slot
        /// matches its required def, and the drivers are tried in the order they are added. So
        /// within each slot the order below decides priority, and the skill-less Chase driver at
        /// the end is the fallback. The master is renamed and registered before it is returned.
        /// </summary>
        private GameObject CreateDoppelganger(GameObject bodyPrefab, string masterName, string masterToCopy, bool isMonster)
        {
            // Loads the master from Prefabs/CharacterMasters/<masterToCopy>MonsterMaster and
            // clones it under masterName. The true argument asks PrefabAPI to register the clone
            // for networking. With "Merc" the path is Prefabs/CharacterMasters/MercMonsterMaster.
            GameObject masterPrefab = PrefabAPI.InstantiateClone(LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterMasters/" + masterToCopy + "MonsterMaster"), masterName, true);
            // Points the cloned master at the tank body, so it spawns the tank instead of the body
            // it was copied from.
            masterPrefab.GetComponent<CharacterMaster>().bodyPrefab = bodyPrefab;
            // DestroyImmediate is needed here: plain Destroy is deferred to the end of the frame,
            // so the copied drivers would still sit on the prefab next to the new ones and be
            // tried first.
            foreach (RoR2.CharacterAI.AISkillDriver ai in masterPrefab.GetComponentsInChildren<RoR2.CharacterAI.AISkillDriver>())
            {
                Object.DestroyImmediate(ai);
            }
            RoR2.CharacterAI.BaseAI baseAI = masterPrefab.GetComponent<RoR2.CharacterAI.BaseAI>();
            // fullVision lets the AI see enemies regardless of its usual vision limits.
            baseAI.fullVision = true;
            // Adds the tank-specific AI component. isMonster is set only when requested and
            // otherwise keeps its default.
            Components.BasicTank.TankAIMaster tankAI = masterPrefab.AddComponent<Components.BasicTank.TankAIMaster>();
            if (isMonster) tankAI.isMonster = true;
            // Every driver sets the same large group of fields. Health fraction bounds of negative
            // to positive infinity switch off health gating. driverUpdateTimerOverride -1 keeps
            // the default re-selection timing, while positive values keep a driver selected for
            // that many seconds. noRepeat, where set, stops a driver from being chosen twice in a
            // row.
            RoR2.CharacterAI.AISkillDriver shootSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            shootSkillDriver.customName = "Machine Gun";
            shootSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            shootSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            // With activationRequiresAimConfirmation on, the button is pressed only once the aim
            // is on target; selectionRequiresTargetLoS requires line of sight before the driver
            // can be picked at all.
            shootSkillDriver.activationRequiresAimConfirmation = true;
            shootSkillDriver.activationRequiresTargetLoS = false;
            shootSkillDriver.selectionRequiresTargetLoS = true;
            // The machine gun driver is selectable against targets up to 100 units away, chasing
            // them and holding the button.
            shootSkillDriver.maxDistance = 100;
            shootSkillDriver.minDistance = 0;
            shootSkillDriver.requireSkillReady = true;
            shootSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            shootSkillDriver.ignoreNodeGraph = false;
            shootSkillDriver.moveInputScale = 1;
            shootSkillDriver.driverUpdateTimerOverride = -1;
            shootSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            shootSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            shootSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            shootSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            shootSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            shootSkillDriver.noRepeat = true;
            shootSkillDriver.skillSlot = SkillSlot.Primary;
            shootSkillDriver.requiredSkill = shootSkillDef;
            // The shotgun has a shorter reach: it is only selected within 40 units and holds the
            // button while chasing.
            RoR2.CharacterAI.AISkillDriver shootShotgunSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            shootShotgunSkillDriver.customName = "Shotgun";
            shootShotgunSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            shootShotgunSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            shootShotgunSkillDriver.activationRequiresAimConfirmation = true;
            shootShotgunSkillDriver.activationRequiresTargetLoS = false;
            shootShotgunSkillDriver.selectionRequiresTargetLoS = true;
            shootShotgunSkillDriver.maxDistance = 40;
            shootShotgunSkillDriver.minDistance = 0;
            shootShotgunSkillDriver.requireSkillReady = true;
            shootShotgunSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            shootShotgunSkillDriver.ignoreNodeGraph = false;
            shootShotgunSkillDriver.moveInputScale = 1;
            shootShotgunSkillDriver.driverUpdateTimerOverride = -1;
            shootShotgunSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            shootShotgunSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            shootShotgunSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            shootShotgunSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            shootShotgunSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            shootShotgunSkillDriver.noRepeat = true;
            shootShotgunSkillDriver.skillSlot = SkillSlot.Primary;
            shootShotgunSkillDriver.requiredSkill = shootShotgunSkillDef;
            // The grenade launcher works within 25 units. TapContinuous presses repeatedly instead
            // of holding, which matches the def's mustKeyPress.
            RoR2.CharacterAI.AISkillDriver grenadeLauncherSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            grenadeLauncherSkillDriver.customName = "Grenade Launcher";
            grenadeLauncherSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            grenadeLauncherSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            grenadeLauncherSkillDriver.activationRequiresAimConfirmation = true;
            grenadeLauncherSkillDriver.activationRequiresTargetLoS = false;
            grenadeLauncherSkillDriver.selectionRequiresTargetLoS = true;
            grenadeLauncherSkillDriver.maxDistance = 25;
            grenadeLauncherSkillDriver.minDistance = 0;
            grenadeLauncherSkillDriver.requireSkillReady = true;
            grenadeLauncherSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            grenadeLauncherSkillDriver.ignoreNodeGraph = false;
            grenadeLauncherSkillDriver.moveInputScale = 1;
            grenadeLauncherSkillDriver.driverUpdateTimerOverride = -1;
            grenadeLauncherSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            grenadeLauncherSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            grenadeLauncherSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            grenadeLauncherSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            grenadeLauncherSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            grenadeLauncherSkillDriver.noRepeat = true;
            grenadeLauncherSkillDriver.skillSlot = SkillSlot.Primary;
            grenadeLauncherSkillDriver.requiredSkill = grenadeLauncherSkillDef;
            // Micro missiles have no range limit and tap repeatedly, matching the def's need for a
            // fresh press per shot.
            RoR2.CharacterAI.AISkillDriver microMissleLauncherSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            microMissleLauncherSkillDriver.customName = "Micro Missle Launcher";
            microMissleLauncherSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            microMissleLauncherSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            microMissleLauncherSkillDriver.activationRequiresAimConfirmation = true;
            microMissleLauncherSkillDriver.activationRequiresTargetLoS = false;
            microMissleLauncherSkillDriver.selectionRequiresTargetLoS = true;
            microMissleLauncherSkillDriver.maxDistance = float.PositiveInfinity;
            microMissleLauncherSkillDriver.minDistance = 0;
            microMissleLauncherSkillDriver.requireSkillReady = true;
            microMissleLauncherSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            microMissleLauncherSkillDriver.ignoreNodeGraph = false;
            microMissleLauncherSkillDriver.moveInputScale = 1;
            microMissleLauncherSkillDriver.driverUpdateTimerOverride = -1;
            microMissleLauncherSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            microMissleLauncherSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            microMissleLauncherSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            microMissleLauncherSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            microMissleLauncherSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            microMissleLauncherSkillDriver.noRepeat = true;
            microMissleLauncherSkillDriver.skillSlot = SkillSlot.Primary;
            microMissleLauncherSkillDriver.requiredSkill = microMissleLauncherSkillDef;
            // The flamethrower is selected only within 15 units, chasing the target and holding
            // the button down.
            RoR2.CharacterAI.AISkillDriver flamethrowerSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            flamethrowerSkillDriver.customName = "Flamethrower";
            flamethrowerSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            flamethrowerSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            flamethrowerSkillDriver.activationRequiresAimConfirmation = true;
            flamethrowerSkillDriver.activationRequiresTargetLoS = false;
            flamethrowerSkillDriver.selectionRequiresTargetLoS = true;
            flamethrowerSkillDriver.maxDistance = 15;
            flamethrowerSkillDriver.minDistance = 0;
            flamethrowerSkillDriver.requireSkillReady = true;
            flamethrowerSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            flamethrowerSkillDriver.ignoreNodeGraph = false;
            flamethrowerSkillDriver.moveInputScale = 1;
            flamethrowerSkillDriver.driverUpdateTimerOverride = -1;
            flamethrowerSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            flamethrowerSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            flamethrowerSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            flamethrowerSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            flamethrowerSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            flamethrowerSkillDriver.noRepeat = true;
            flamethrowerSkillDriver.skillSlot = SkillSlot.Primary;
            flamethrowerSkillDriver.requiredSkill = flamethrowerSkillDef;
            // The ultrantenna driver needs no aim confirmation and no line of sight and works
            // within 5 units. It is the only primary driver that can be picked without seeing the
            // target.
            RoR2.CharacterAI.AISkillDriver ultrantennaSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            ultrantennaSkillDriver.customName = "Ultrantenna";
            ultrantennaSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            ultrantennaSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            ultrantennaSkillDriver.activationRequiresAimConfirmation = false;
            ultrantennaSkillDriver.activationRequiresTargetLoS = false;
            ultrantennaSkillDriver.selectionRequiresTargetLoS = false;
            ultrantennaSkillDriver.maxDistance = 5;
            ultrantennaSkillDriver.minDistance = 0;
            ultrantennaSkillDriver.requireSkillReady = true;
            ultrantennaSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            ultrantennaSkillDriver.ignoreNodeGraph = false;
            ultrantennaSkillDriver.moveInputScale = 1;
            ultrantennaSkillDriver.driverUpdateTimerOverride = -1;
            ultrantennaSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            ultrantennaSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            ultrantennaSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            ultrantennaSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            ultrantennaSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            ultrantennaSkillDriver.noRepeat = true;
            ultrantennaSkillDriver.skillSlot = SkillSlot.Primary;
            ultrantennaSkillDriver.requiredSkill = ultrantennaSkillDef;
            // Secondary drivers mostly strafe around the target instead of chasing it, within 100
            // units unless noted. The crit cannon taps to match its mustKeyPress def.
            RoR2.CharacterAI.AISkillDriver fireCannonSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireCannonSkillDriver.customName = "Crit Cannon";
            fireCannonSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            fireCannonSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireCannonSkillDriver.activationRequiresAimConfirmation = true;
            fireCannonSkillDriver.activationRequiresTargetLoS = false;
            fireCannonSkillDriver.selectionRequiresTargetLoS = true;
            fireCannonSkillDriver.maxDistance = 100;
            fireCannonSkillDriver.minDistance = 0;
            fireCannonSkillDriver.requireSkillReady = true;
            fireCannonSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireCannonSkillDriver.ignoreNodeGraph = false;
            fireCannonSkillDriver.moveInputScale = 1;
            fireCannonSkillDriver.driverUpdateTimerOverride = -1;
            fireCannonSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            fireCannonSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireCannonSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireCannonSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireCannonSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireCannonSkillDriver.skillSlot = SkillSlot.Secondary;
            fireCannonSkillDriver.requiredSkill = cannonSkillDef;
            // The howitzer holds the button, and its override of 3 keeps the driver selected for
            // three seconds. This keeps the charge state fed with a held input long enough to
            // fire.
            RoR2.CharacterAI.AISkillDriver fireHowitzerCannonSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireHowitzerCannonSkillDriver.customName = "Howitzer Cannon";
            fireHowitzerCannonSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            fireHowitzerCannonSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireHowitzerCannonSkillDriver.activationRequiresAimConfirmation = true;
            fireHowitzerCannonSkillDriver.activationRequiresTargetLoS = false;
            fireHowitzerCannonSkillDriver.selectionRequiresTargetLoS = true;
            fireHowitzerCannonSkillDriver.maxDistance = 100;
            fireHowitzerCannonSkillDriver.minDistance = 0;
            fireHowitzerCannonSkillDriver.requireSkillReady = true;
            fireHowitzerCannonSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireHowitzerCannonSkillDriver.ignoreNodeGraph = false;
            fireHowitzerCannonSkillDriver.moveInputScale = 1;
            fireHowitzerCannonSkillDriver.driverUpdateTimerOverride = 3;
            fireHowitzerCannonSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            fireHowitzerCannonSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireHowitzerCannonSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireHowitzerCannonSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireHowitzerCannonSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireHowitzerCannonSkillDriver.skillSlot = SkillSlot.Secondary;
            fireHowitzerCannonSkillDriver.requiredSkill = howitzerCannonSkillDef;
            // The knocker cannon taps within 100 units, strafing, with default re-selection
            // timing.
            RoR2.CharacterAI.AISkillDriver fireKnockerCannonSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireKnockerCannonSkillDriver.customName = "Knocker Cannon";
            fireKnockerCannonSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            fireKnockerCannonSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireKnockerCannonSkillDriver.activationRequiresAimConfirmation = true;
            fireKnockerCannonSkillDriver.activationRequiresTargetLoS = false;
            fireKnockerCannonSkillDriver.selectionRequiresTargetLoS = true;
            fireKnockerCannonSkillDriver.maxDistance = 100;
            fireKnockerCannonSkillDriver.minDistance = 0;
            fireKnockerCannonSkillDriver.requireSkillReady = true;
            fireKnockerCannonSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireKnockerCannonSkillDriver.ignoreNodeGraph = false;
            fireKnockerCannonSkillDriver.moveInputScale = 1;
            fireKnockerCannonSkillDriver.driverUpdateTimerOverride = -1;
            fireKnockerCannonSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            fireKnockerCannonSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireKnockerCannonSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireKnockerCannonSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireKnockerCannonSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireKnockerCannonSkillDriver.skillSlot = SkillSlot.Secondary;
            fireKnockerCannonSkillDriver.requiredSkill = knockerCannonSkillDef;
            // The piercing cannon uses the same tap layout, so its calibrate state receives
            // repeated presses rather than a hold.
            RoR2.CharacterAI.AISkillDriver firePiercingCannonSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            firePiercingCannonSkillDriver.customName = "Piercing Cannon";
            firePiercingCannonSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            firePiercingCannonSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            firePiercingCannonSkillDriver.activationRequiresAimConfirmation = true;
            firePiercingCannonSkillDriver.activationRequiresTargetLoS = false;
            firePiercingCannonSkillDriver.selectionRequiresTargetLoS = true;
            firePiercingCannonSkillDriver.maxDistance = 100;
            firePiercingCannonSkillDriver.minDistance = 0;
            firePiercingCannonSkillDriver.requireSkillReady = true;
            firePiercingCannonSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            firePiercingCannonSkillDriver.ignoreNodeGraph = false;
            firePiercingCannonSkillDriver.moveInputScale = 1;
            firePiercingCannonSkillDriver.driverUpdateTimerOverride = -1;
            firePiercingCannonSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            firePiercingCannonSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            firePiercingCannonSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            firePiercingCannonSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            firePiercingCannonSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            firePiercingCannonSkillDriver.skillSlot = SkillSlot.Secondary;
            firePiercingCannonSkillDriver.requiredSkill = piercingCannonSkillDef;
            // The French gun taps although its def allows holding. It is selectable within 100
            // units.
            RoR2.CharacterAI.AISkillDriver fireFrenchGunSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireFrenchGunSkillDriver.customName = "French Gun";
            fireFrenchGunSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            fireFrenchGunSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireFrenchGunSkillDriver.activationRequiresAimConfirmation = true;
            fireFrenchGunSkillDriver.activationRequiresTargetLoS = false;
            fireFrenchGunSkillDriver.selectionRequiresTargetLoS = true;
            fireFrenchGunSkillDriver.maxDistance = 100;
            fireFrenchGunSkillDriver.minDistance = 0;
            fireFrenchGunSkillDriver.requireSkillReady = true;
            fireFrenchGunSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireFrenchGunSkillDriver.ignoreNodeGraph = false;
            fireFrenchGunSkillDriver.moveInputScale = 1;
            fireFrenchGunSkillDriver.driverUpdateTimerOverride = -1;
            fireFrenchGunSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            fireFrenchGunSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireFrenchGunSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireFrenchGunSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireFrenchGunSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireFrenchGunSkillDriver.skillSlot = SkillSlot.Secondary;
            fireFrenchGunSkillDriver.requiredSkill = frenchGunSkillDef;
            // The minigun holds for three seconds, matching its wind-up start state. noRepeat is
            // set after requiredSkill, so the driver cannot be chosen twice in a row.
            RoR2.CharacterAI.AISkillDriver fireMinigunSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireMinigunSkillDriver.customName = "Minigun";
            fireMinigunSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            fireMinigunSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireMinigunSkillDriver.activationRequiresAimConfirmation = true;
            fireMinigunSkillDriver.activationRequiresTargetLoS = false;
            fireMinigunSkillDriver.selectionRequiresTargetLoS = true;
            fireMinigunSkillDriver.maxDistance = 100;
            fireMinigunSkillDriver.minDistance = 0;
            fireMinigunSkillDriver.requireSkillReady = true;
            fireMinigunSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireMinigunSkillDriver.ignoreNodeGraph = false;
            fireMinigunSkillDriver.moveInputScale = 1;
            fireMinigunSkillDriver.driverUpdateTimerOverride = 3;
            fireMinigunSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            fireMinigunSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireMinigunSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireMinigunSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireMinigunSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireMinigunSkillDriver.skillSlot = SkillSlot.Secondary;
            fireMinigunSkillDriver.requiredSkill = minigunSkillDef;
            fireMinigunSkillDriver.noRepeat = true;
            // The basic cannon uses the common strafe-and-tap layout at 100 units.
            RoR2.CharacterAI.AISkillDriver fireBasicCannonSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireBasicCannonSkillDriver.customName = "Basic Cannon";
            fireBasicCannonSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            fireBasicCannonSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireBasicCannonSkillDriver.activationRequiresAimConfirmation = true;
            fireBasicCannonSkillDriver.activationRequiresTargetLoS = false;
            fireBasicCannonSkillDriver.selectionRequiresTargetLoS = true;
            fireBasicCannonSkillDriver.maxDistance = 100;
            fireBasicCannonSkillDriver.minDistance = 0;
            fireBasicCannonSkillDriver.requireSkillReady = true;
            fireBasicCannonSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireBasicCannonSkillDriver.ignoreNodeGraph = false;
            fireBasicCannonSkillDriver.moveInputScale = 1;
            fireBasicCannonSkillDriver.driverUpdateTimerOverride = -1;
            fireBasicCannonSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            fireBasicCannonSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireBasicCannonSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireBasicCannonSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireBasicCannonSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireBasicCannonSkillDriver.skillSlot = SkillSlot.Secondary;
            fireBasicCannonSkillDriver.requiredSkill = basicCannonSkillDef;
            // The AA cannon has unlimited range and holds for one second, with noRepeat. A second
            // spent holding lets the stepped def advance through its steps within the five-second
            // grace period.
            RoR2.CharacterAI.AISkillDriver fireAACannonSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireAACannonSkillDriver.customName = "AA Cannon";
            fireAACannonSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            fireAACannonSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireAACannonSkillDriver.activationRequiresAimConfirmation = true;
            fireAACannonSkillDriver.activationRequiresTargetLoS = false;
            fireAACannonSkillDriver.selectionRequiresTargetLoS = true;
            fireAACannonSkillDriver.maxDistance = float.PositiveInfinity;
            fireAACannonSkillDriver.minDistance = 0;
            fireAACannonSkillDriver.requireSkillReady = true;
            fireAACannonSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireAACannonSkillDriver.ignoreNodeGraph = false;
            fireAACannonSkillDriver.moveInputScale = 1;
            fireAACannonSkillDriver.driverUpdateTimerOverride = 1;
            fireAACannonSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            fireAACannonSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireAACannonSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireAACannonSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireAACannonSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireAACannonSkillDriver.skillSlot = SkillSlot.Secondary;
            fireAACannonSkillDriver.requiredSkill = aaCannonSkillDef;
            fireAACannonSkillDriver.noRepeat = true;
            // The artillery cannon is selectable only within 20 units despite strafing, the
            // shortest range among the secondaries.
            RoR2.CharacterAI.AISkillDriver fireArtillaryCannonSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireArtillaryCannonSkillDriver.customName = "Artillary Cannon";
            fireArtillaryCannonSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            fireArtillaryCannonSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireArtillaryCannonSkillDriver.activationRequiresAimConfirmation = true;
            fireArtillaryCannonSkillDriver.activationRequiresTargetLoS = false;
            fireArtillaryCannonSkillDriver.selectionRequiresTargetLoS = true;
            fireArtillaryCannonSkillDriver.maxDistance = 20;
            fireArtillaryCannonSkillDriver.minDistance = 0;
            fireArtillaryCannonSkillDriver.requireSkillReady = true;
            fireArtillaryCannonSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireArtillaryCannonSkillDriver.ignoreNodeGraph = false;
            fireArtillaryCannonSkillDriver.moveInputScale = 1;
            fireArtillaryCannonSkillDriver.driverUpdateTimerOverride = -1;
            fireArtillaryCannonSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            fireArtillaryCannonSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireArtillaryCannonSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireArtillaryCannonSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireArtillaryCannonSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireArtillaryCannonSkillDriver.skillSlot = SkillSlot.Secondary;
            fireArtillaryCannonSkillDriver.requiredSkill = artillaryCannonSkillDef;
            // The Celestial cannon has two drivers. This tap one comes first, so within 100 units
            // it is tried before the hold one. Its 0.2-second override gives only a brief press,
            // and noRepeat forces the next selection to move on, which lets the hold driver below
            // be chosen next.
            RoR2.CharacterAI.AISkillDriver fireCelestialCannonTapSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireCelestialCannonTapSkillDriver.customName = "Celestial Cannon Tap";
            fireCelestialCannonTapSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            fireCelestialCannonTapSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireCelestialCannonTapSkillDriver.activationRequiresAimConfirmation = true;
            fireCelestialCannonTapSkillDriver.activationRequiresTargetLoS = false;
            fireCelestialCannonTapSkillDriver.selectionRequiresTargetLoS = true;
            fireCelestialCannonTapSkillDriver.maxDistance = 100;
            fireCelestialCannonTapSkillDriver.minDistance = 0;
            fireCelestialCannonTapSkillDriver.requireSkillReady = true;
            fireCelestialCannonTapSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireCelestialCannonTapSkillDriver.ignoreNodeGraph = false;
            fireCelestialCannonTapSkillDriver.moveInputScale = 1;
            fireCelestialCannonTapSkillDriver.driverUpdateTimerOverride = 0.2f;
            fireCelestialCannonTapSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            fireCelestialCannonTapSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireCelestialCannonTapSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireCelestialCannonTapSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireCelestialCannonTapSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireCelestialCannonTapSkillDriver.skillSlot = SkillSlot.Secondary;
            fireCelestialCannonTapSkillDriver.requiredSkill = celestialCannonSkillDef;
            fireCelestialCannonTapSkillDriver.noRepeat = true;
            // The hold variant of the Celestial cannon has unlimited range and holds for two
            // seconds, giving the charge state time to build before release. Beyond 100 units it
            // is the only Celestial driver that can be picked.
            RoR2.CharacterAI.AISkillDriver fireCelestialCannonHoldSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireCelestialCannonHoldSkillDriver.customName = "Celestial Cannon Hold";
            fireCelestialCannonHoldSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            fireCelestialCannonHoldSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireCelestialCannonHoldSkillDriver.activationRequiresAimConfirmation = true;
            fireCelestialCannonHoldSkillDriver.activationRequiresTargetLoS = false;
            fireCelestialCannonHoldSkillDriver.selectionRequiresTargetLoS = true;
            fireCelestialCannonHoldSkillDriver.maxDistance = float.PositiveInfinity;
            fireCelestialCannonHoldSkillDriver.minDistance = 0;
            fireCelestialCannonHoldSkillDriver.requireSkillReady = true;
            fireCelestialCannonHoldSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireCelestialCannonHoldSkillDriver.ignoreNodeGraph = false;
            fireCelestialCannonHoldSkillDriver.moveInputScale = 1;
            fireCelestialCannonHoldSkillDriver.driverUpdateTimerOverride = 2f;
            fireCelestialCannonHoldSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            fireCelestialCannonHoldSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireCelestialCannonHoldSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireCelestialCannonHoldSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireCelestialCannonHoldSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireCelestialCannonHoldSkillDriver.skillSlot = SkillSlot.Secondary;
            fireCelestialCannonHoldSkillDriver.requiredSkill = celestialCannonSkillDef;
            // The Obliterator chases rather than strafes, with unlimited range and a three-second
            // hold to cover its charge state.
            RoR2.CharacterAI.AISkillDriver fireObliteratorCannonSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireObliteratorCannonSkillDriver.customName = "Obliterator Cannon";
            fireObliteratorCannonSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            fireObliteratorCannonSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireObliteratorCannonSkillDriver.activationRequiresAimConfirmation = true;
            fireObliteratorCannonSkillDriver.activationRequiresAimTargetLoS = false;
            fireObliteratorCannonSkillDriver.selectionRequiresTargetLoS = true;
            fireObliteratorCannonSkillDriver.maxDistance = float.PositiveInfinity;
            fireObliteratorCannonSkillDriver.minDistance = 0;
            fireObliteratorCannonSkillDriver.requireSkillReady = true;
            fireObliteratorCannonSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireObliteratorCannonSkillDriver.ignoreNodeGraph = false;
            fireObliteratorCannonSkillDriver.moveInputScale = 1;
            fireObliteratorCannonSkillDriver.driverUpdateTimerOverride = 3;
            fireObliteratorCannonSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            fireObliteratorCannonSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireObliteratorCannonSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireObliteratorCannonSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireObliteratorCannonSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireObliteratorCannonSkillDriver.skillSlot = SkillSlot.Secondary;
            fireObliteratorCannonSkillDriver.requiredSkill = obliteratorCannonSkillDef;
            // The auto cannon chases with unlimited range and holds for three seconds, which lets
            // its four-shot magazine empty under a held button.
            RoR2.CharacterAI.AISkillDriver fireAutoCannonSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            fireAutoCannonSkillDriver.customName = "Auto Cannon";
            fireAutoCannonSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            fireAutoCannonSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            fireAutoCannonSkillDriver.activationRequiresAimConfirmation = true;
            fireAutoCannonSkillDriver.activationRequiresAimTargetLoS = false;
            fireAutoCannonSkillDriver.selectionRequiresTargetLoS = true;
            fireAutoCannonSkillDriver.maxDistance = float.PositiveInfinity;
            fireAutoCannonSkillDriver.minDistance = 0;
            fireAutoCannonSkillDriver.requireSkillReady = true;
            fireAutoCannonSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            fireAutoCannonSkillDriver.ignoreNodeGraph = false;
            fireAutoCannonSkillDriver.moveInputScale = 1;
            fireAutoCannonSkillDriver.driverUpdateTimerOverride = 3;
            fireAutoCannonSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            fireAutoCannonSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            fireAutoCannonSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            fireAutoCannonSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            fireAutoCannonSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            fireAutoCannonSkillDriver.skillSlot = SkillSlot.Secondary;
            fireAutoCannonSkillDriver.requiredSkill = autoCannonSkillDef;
            // Utility drivers require the body to be on the ground, aim at the current enemy and
            // ignore the node graph, so they move straight at the target. The plow taps within 20
            // units and re-selects after half a second.
            RoR2.CharacterAI.AISkillDriver plowSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            plowSkillDriver.customName = "Plow";
            plowSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            plowSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            plowSkillDriver.activationRequiresAimConfirmation = true;
            plowSkillDriver.activationRequiresTargetLoS = false;
            plowSkillDriver.selectionRequiresTargetLoS = true;
            plowSkillDriver.selectionRequiresOnGround = true;
            plowSkillDriver.maxDistance = 20;
            plowSkillDriver.minDistance = 0;
            plowSkillDriver.requireSkillReady = true;
            plowSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            plowSkillDriver.ignoreNodeGraph = true;
            plowSkillDriver.moveInputScale = 1;
            plowSkillDriver.driverUpdateTimerOverride = 0.5f;
            plowSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            plowSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            plowSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            plowSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            plowSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            plowSkillDriver.skillSlot = SkillSlot.Utility;
            plowSkillDriver.requiredSkill = plowSkillDef;
            // Spikes can be used from farther out than the plow, up to 50 units, with the same
            // half-second tapping.
            RoR2.CharacterAI.AISkillDriver spikesSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            spikesSkillDriver.customName = "Spikes";
            spikesSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            spikesSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            spikesSkillDriver.activationRequiresAimConfirmation = true;
            spikesSkillDriver.activationRequiresTargetLoS = false;
            spikesSkillDriver.selectionRequiresTargetLoS = true;
            spikesSkillDriver.selectionRequiresOnGround = true;
            spikesSkillDriver.maxDistance = 50;
            spikesSkillDriver.minDistance = 0;
            spikesSkillDriver.requireSkillReady = true;
            spikesSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            spikesSkillDriver.ignoreNodeGraph = true;
            spikesSkillDriver.moveInputScale = 1;
            spikesSkillDriver.driverUpdateTimerOverride = 0.5f;
            spikesSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            spikesSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            spikesSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            spikesSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            spikesSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            spikesSkillDriver.skillSlot = SkillSlot.Utility;
            spikesSkillDriver.requiredSkill = spikesSkillDef;
            // Turbo holds for two seconds at up to 100 units, keeping the sprint-forcing state
            // active while it closes in.
            RoR2.CharacterAI.AISkillDriver turboSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            turboSkillDriver.customName = "Turbo";
            turboSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            turboSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            turboSkillDriver.activationRequiresAimConfirmation = true;
            turboSkillDriver.activationRequiresTargetLoS = false;
            turboSkillDriver.selectionRequiresTargetLoS = true;
            turboSkillDriver.selectionRequiresOnGround = true;
            turboSkillDriver.maxDistance = 100;
            turboSkillDriver.minDistance = 0;
            turboSkillDriver.requireSkillReady = true;
            turboSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            turboSkillDriver.ignoreNodeGraph = true;
            turboSkillDriver.moveInputScale = 1;
            turboSkillDriver.driverUpdateTimerOverride = 2f;
            turboSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            turboSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            turboSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            turboSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            turboSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            turboSkillDriver.skillSlot = SkillSlot.Utility;
            turboSkillDriver.requiredSkill = turboSkillDef;
            // Super jump has three drivers sharing one def, tried in this order: near (stop
            // moving, no sprint, within 20), toward (chase with sprint, within 100), away (flee
            // with sprint, within 10). Each uses a 0.1-second override, so the choice is revisited
            // almost every moment.
            RoR2.CharacterAI.AISkillDriver superJumpNearSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            superJumpNearSkillDriver.customName = "Super Jump No Sprint";
            superJumpNearSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.Stop;
            superJumpNearSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            superJumpNearSkillDriver.activationRequiresAimConfirmation = true;
            superJumpNearSkillDriver.activationRequiresTargetLoS = false;
            superJumpNearSkillDriver.selectionRequiresTargetLoS = true;
            superJumpNearSkillDriver.selectionRequiresOnGround = true;
            superJumpNearSkillDriver.maxDistance = 20;
            superJumpNearSkillDriver.minDistance = 0;
            superJumpNearSkillDriver.requireSkillReady = true;
            superJumpNearSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            superJumpNearSkillDriver.ignoreNodeGraph = true;
            superJumpNearSkillDriver.moveInputScale = 1;
            superJumpNearSkillDriver.driverUpdateTimerOverride = 0.1f;
            superJumpNearSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            superJumpNearSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            superJumpNearSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            superJumpNearSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            superJumpNearSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            superJumpNearSkillDriver.skillSlot = SkillSlot.Utility;
            superJumpNearSkillDriver.requiredSkill = superJumpSkillDef;
            superJumpNearSkillDriver.shouldSprint = false;
            // The toward variant chases with sprint, so the jump is launched while moving at the
            // target.
            RoR2.CharacterAI.AISkillDriver superJumpTowardSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            superJumpTowardSkillDriver.customName = "Super Jump Toward";
            superJumpTowardSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            superJumpTowardSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            superJumpTowardSkillDriver.activationRequiresAimConfirmation = true;
            superJumpTowardSkillDriver.activationRequiresTargetLoS = false;
            superJumpTowardSkillDriver.selectionRequiresTargetLoS = true;
            superJumpTowardSkillDriver.selectionRequiresOnGround = true;
            superJumpTowardSkillDriver.maxDistance = 100;
            superJumpTowardSkillDriver.minDistance = 0;
            superJumpTowardSkillDriver.requireSkillReady = true;
            superJumpTowardSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            superJumpTowardSkillDriver.ignoreNodeGraph = true;
            superJumpTowardSkillDriver.moveInputScale = 1;
            superJumpTowardSkillDriver.driverUpdateTimerOverride = 0.1f;
            superJumpTowardSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            superJumpTowardSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            superJumpTowardSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            superJumpTowardSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            superJumpTowardSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            superJumpTowardSkillDriver.skillSlot = SkillSlot.Utility;
            superJumpTowardSkillDriver.requiredSkill = superJumpSkillDef;
            superJumpTowardSkillDriver.shouldSprint = true;
            // The away variant flees from the target with sprint at very close range, so the jump
            // carries the tank away.
            RoR2.CharacterAI.AISkillDriver superJumpAwaySkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            superJumpAwaySkillDriver.customName = "Super Jump Away";
            superJumpAwaySkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.FleeMoveTarget;
            superJumpAwaySkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            superJumpAwaySkillDriver.activationRequiresAimConfirmation = true;
            superJumpAwaySkillDriver.activationRequiresTargetLoS = false;
            superJumpAwaySkillDriver.selectionRequiresTargetLoS = true;
            superJumpAwaySkillDriver.selectionRequiresOnGround = true;
            superJumpAwaySkillDriver.maxDistance = 10;
            superJumpAwaySkillDriver.minDistance = 0;
            superJumpAwaySkillDriver.requireSkillReady = true;
            superJumpAwaySkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            superJumpAwaySkillDriver.ignoreNodeGraph = true;
            superJumpAwaySkillDriver.moveInputScale = 1;
            superJumpAwaySkillDriver.driverUpdateTimerOverride = 0.1f;
            superJumpAwaySkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            superJumpAwaySkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            superJumpAwaySkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            superJumpAwaySkillDriver.minUserHealthFraction = float.NegativeInfinity;
            superJumpAwaySkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            superJumpAwaySkillDriver.skillSlot = SkillSlot.Utility;
            superJumpAwaySkillDriver.requiredSkill = superJumpSkillDef;
            superJumpAwaySkillDriver.shouldSprint = true;
            // The Bull Dozer holds for two seconds at up to 100 units, chasing straight at the
            // enemy.
            RoR2.CharacterAI.AISkillDriver bullDozerSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            bullDozerSkillDriver.customName = "BullDozer";
            bullDozerSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            bullDozerSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            bullDozerSkillDriver.activationRequiresAimConfirmation = true;
            bullDozerSkillDriver.activationRequiresTargetLoS = false;
            bullDozerSkillDriver.selectionRequiresTargetLoS = true;
            bullDozerSkillDriver.selectionRequiresOnGround = true;
            bullDozerSkillDriver.maxDistance = 100;
            bullDozerSkillDriver.minDistance = 0;
            bullDozerSkillDriver.requireSkillReady = true;
            bullDozerSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            bullDozerSkillDriver.ignoreNodeGraph = true;
            bullDozerSkillDriver.moveInputScale = 1;
            bullDozerSkillDriver.driverUpdateTimerOverride = 2f;
            bullDozerSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            bullDozerSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            bullDozerSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            bullDozerSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            bullDozerSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            bullDozerSkillDriver.skillSlot = SkillSlot.Utility;
            bullDozerSkillDriver.requiredSkill = bullDozerSkillDef;
            // The Rip Dozer uses the same hold layout; the button stays down through
            // RipDozerCharging for the two-second window.
            RoR2.CharacterAI.AISkillDriver ripDozerSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            ripDozerSkillDriver.customName = "RipDozer";
            ripDozerSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            ripDozerSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            ripDozerSkillDriver.activationRequiresAimConfirmation = true;
            ripDozerSkillDriver.activationRequiresTargetLoS = false;
            ripDozerSkillDriver.selectionRequiresTargetLoS = true;
            ripDozerSkillDriver.selectionRequiresOnGround = true;
            ripDozerSkillDriver.maxDistance = 100;
            ripDozerSkillDriver.minDistance = 0;
            ripDozerSkillDriver.requireSkillReady = true;
            ripDozerSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            ripDozerSkillDriver.ignoreNodeGraph = true;
            ripDozerSkillDriver.moveInputScale = 1;
            ripDozerSkillDriver.driverUpdateTimerOverride = 2f;
            ripDozerSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            ripDozerSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            ripDozerSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            ripDozerSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            ripDozerSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            ripDozerSkillDriver.skillSlot = SkillSlot.Utility;
            ripDozerSkillDriver.requiredSkill = ripDozerSkillDef;
            // Trencher is driven the same way: a two-second hold while chasing on the ground.
            RoR2.CharacterAI.AISkillDriver trencherSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            trencherSkillDriver.customName = "Trencher";
            trencherSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            trencherSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            trencherSkillDriver.activationRequiresAimConfirmation = true;
            trencherSkillDriver.activationRequiresTargetLoS = false;
            trencherSkillDriver.selectionRequiresTargetLoS = true;
            trencherSkillDriver.selectionRequiresOnGround = true;
            trencherSkillDriver.maxDistance = 100;
            trencherSkillDriver.minDistance = 0;
            trencherSkillDriver.requireSkillReady = true;
            trencherSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            trencherSkillDriver.ignoreNodeGraph = true;
            trencherSkillDriver.moveInputScale = 1;
            trencherSkillDriver.driverUpdateTimerOverride = 2f;
            trencherSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            trencherSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            trencherSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            trencherSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            trencherSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            trencherSkillDriver.skillSlot = SkillSlot.Utility;
            trencherSkillDriver.requiredSkill = trencherSkillDef;
            // Special drivers aim at the current enemy. The landmine drop is selected within 14
            // units while chasing and re-selects every half second.
            RoR2.CharacterAI.AISkillDriver landmineNearSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            landmineNearSkillDriver.customName = "Drop Landmine";
            landmineNearSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            landmineNearSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            landmineNearSkillDriver.activationRequiresAimConfirmation = true;
            landmineNearSkillDriver.activationRequiresTargetLoS = false;
            landmineNearSkillDriver.selectionRequiresTargetLoS = true;
            landmineNearSkillDriver.maxDistance = 14;
            landmineNearSkillDriver.minDistance = 0;
            landmineNearSkillDriver.requireSkillReady = true;
            landmineNearSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            landmineNearSkillDriver.ignoreNodeGraph = false;
            landmineNearSkillDriver.moveInputScale = 1;
            landmineNearSkillDriver.driverUpdateTimerOverride = 0.5f;
            landmineNearSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            landmineNearSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            landmineNearSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            landmineNearSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            landmineNearSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            landmineNearSkillDriver.skillSlot = SkillSlot.Special;
            landmineNearSkillDriver.requiredSkill = landmineSkillDef;
            // Mini landmines are selected within 14 units, strafing rather than chasing, with
            // default re-selection timing.
            RoR2.CharacterAI.AISkillDriver mineFieldWallNearSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            mineFieldWallNearSkillDriver.customName = "Drop Mini Landmines";
            mineFieldWallNearSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            mineFieldWallNearSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            mineFieldWallNearSkillDriver.activationRequiresAimConfirmation = true;
            mineFieldWallNearSkillDriver.activationRequiresTargetLoS = false;
            mineFieldWallNearSkillDriver.selectionRequiresTargetLoS = true;
            mineFieldWallNearSkillDriver.maxDistance = 14;
            mineFieldWallNearSkillDriver.minDistance = 0;
            mineFieldWallNearSkillDriver.requireSkillReady = true;
            mineFieldWallNearSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            mineFieldWallNearSkillDriver.ignoreNodeGraph = false;
            mineFieldWallNearSkillDriver.moveInputScale = 1;
            mineFieldWallNearSkillDriver.driverUpdateTimerOverride = -1;
            mineFieldWallNearSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            mineFieldWallNearSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            mineFieldWallNearSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            mineFieldWallNearSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            mineFieldWallNearSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            mineFieldWallNearSkillDriver.skillSlot = SkillSlot.Special;
            mineFieldWallNearSkillDriver.requiredSkill = mineFieldWallSkillDef;
            // The barrel launcher strafes within 24 units and taps, matching its mustKeyPress def.
            RoR2.CharacterAI.AISkillDriver barrelLauncherSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            barrelLauncherSkillDriver.customName = "Send Barrel";
            barrelLauncherSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.StrafeMovetarget;
            barrelLauncherSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            barrelLauncherSkillDriver.activationRequiresAimConfirmation = true;
            barrelLauncherSkillDriver.activationRequiresTargetLoS = false;
            barrelLauncherSkillDriver.selectionRequiresTargetLoS = true;
            barrelLauncherSkillDriver.maxDistance = 24;
            barrelLauncherSkillDriver.minDistance = 0;
            barrelLauncherSkillDriver.requireSkillReady = true;
            barrelLauncherSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            barrelLauncherSkillDriver.ignoreNodeGraph = false;
            barrelLauncherSkillDriver.moveInputScale = 1;
            barrelLauncherSkillDriver.driverUpdateTimerOverride = -1;
            barrelLauncherSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            barrelLauncherSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            barrelLauncherSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            barrelLauncherSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            barrelLauncherSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            barrelLauncherSkillDriver.skillSlot = SkillSlot.Special;
            barrelLauncherSkillDriver.requiredSkill = barrelLauncherSkillDef;
            // Self destruct chases into 14 units and taps, keeping the driver for two seconds once
            // chosen.
            RoR2.CharacterAI.AISkillDriver explodeSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            explodeSkillDriver.customName = "Explode";
            explodeSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            explodeSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            explodeSkillDriver.activationRequiresAimConfirmation = true;
            explodeSkillDriver.activationRequiresTargetLoS = false;
            explodeSkillDriver.selectionRequiresTargetLoS = true;
            explodeSkillDriver.maxDistance = 14;
            explodeSkillDriver.minDistance = 0;
            explodeSkillDriver.requireSkillReady = true;
            explodeSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            explodeSkillDriver.ignoreNodeGraph = false;
            explodeSkillDriver.moveInputScale = 1;
            explodeSkillDriver.driverUpdateTimerOverride = 2;
            explodeSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            explodeSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            explodeSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            explodeSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            explodeSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            explodeSkillDriver.skillSlot = SkillSlot.Special;
            explodeSkillDriver.requiredSkill = selfDestructSkillDef;
            // The missile launcher is the only driver with a minimum distance: it needs the target
            // at least 10 units away and flees while holding for two seconds.
            RoR2.CharacterAI.AISkillDriver missleLauncherSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            missleLauncherSkillDriver.customName = "Fire Missles";
            missleLauncherSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.FleeMoveTarget;
            missleLauncherSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            missleLauncherSkillDriver.activationRequiresAimConfirmation = true;
            missleLauncherSkillDriver.activationRequiresTargetLoS = false;
            missleLauncherSkillDriver.selectionRequiresTargetLoS = true;
            missleLauncherSkillDriver.maxDistance = float.PositiveInfinity;
            missleLauncherSkillDriver.minDistance = 10;
            missleLauncherSkillDriver.requireSkillReady = true;
            missleLauncherSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            missleLauncherSkillDriver.ignoreNodeGraph = false;
            missleLauncherSkillDriver.moveInputScale = 1;
            missleLauncherSkillDriver.driverUpdateTimerOverride = 2;
            missleLauncherSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            missleLauncherSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            missleLauncherSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            missleLauncherSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            missleLauncherSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            missleLauncherSkillDriver.skillSlot = SkillSlot.Special;
            missleLauncherSkillDriver.requiredSkill = missleLauncherSkillDef;
            // Evade flees from targets within 14 units and taps, staying selected for two seconds.
            RoR2.CharacterAI.AISkillDriver evadeSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            evadeSkillDriver.customName = "Evade";
            evadeSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.FleeMoveTarget;
            evadeSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            evadeSkillDriver.activationRequiresAimConfirmation = true;
            evadeSkillDriver.activationRequiresTargetLoS = false;
            evadeSkillDriver.selectionRequiresTargetLoS = true;
            evadeSkillDriver.maxDistance = 14;
            evadeSkillDriver.minDistance = 0;
            evadeSkillDriver.requireSkillReady = true;
            evadeSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtCurrentEnemy;
            evadeSkillDriver.ignoreNodeGraph = false;
            evadeSkillDriver.moveInputScale = 1;
            evadeSkillDriver.driverUpdateTimerOverride = 2;
            evadeSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.TapContinuous;
            evadeSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            evadeSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            evadeSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            evadeSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            evadeSkillDriver.skillSlot = SkillSlot.Special;
            evadeSkillDriver.requiredSkill = evadeSkillDef;
            // Fallback driver with no skill slot, unlimited range and no aim requirement. Added
            // last, it is reached only when no skill driver above qualifies, and it then simply
            // chases the current enemy.
            RoR2.CharacterAI.AISkillDriver chaseSkillDriver = masterPrefab.AddComponent<RoR2.CharacterAI.AISkillDriver>();
            chaseSkillDriver.customName = "Chase";
            chaseSkillDriver.movementType = RoR2.CharacterAI.AISkillDriver.MovementType.ChaseMoveTarget;
            chaseSkillDriver.moveTargetType = RoR2.CharacterAI.AISkillDriver.TargetType.CurrentEnemy;
            chaseSkillDriver.activationRequiresAimConfirmation = false;
            chaseSkillDriver.activationRequiresTargetLoS = false;
            chaseSkillDriver.maxDistance = float.PositiveInfinity;
            chaseSkillDriver.minDistance = 0;
            chaseSkillDriver.aimType = RoR2.CharacterAI.AISkillDriver.AimType.AtMoveTarget;
            chaseSkillDriver.ignoreNodeGraph = false;
            chaseSkillDriver.moveInputScale = 1;
            chaseSkillDriver.driverUpdateTimerOverride = -1;
            chaseSkillDriver.buttonPressType = RoR2.CharacterAI.AISkillDriver.ButtonPressType.Hold;
            chaseSkillDriver.minTargetHealthFraction = float.NegativeInfinity;
            chaseSkillDriver.maxTargetHealthFraction = float.PositiveInfinity;
            chaseSkillDriver.minUserHealthFraction = float.NegativeInfinity;
            chaseSkillDriver.maxUserHealthFraction = float.PositiveInfinity;
            chaseSkillDriver.skillSlot = SkillSlot.None;
            // The final name wraps masterName again. With the default arguments it becomes
            // "TankBasicTankBodyMonsterMasterMaster", replacing the name given at clone time.
            masterPrefab.name = "Tank" + masterName + "Master";

            // Registers the master with the mod's content so it can be spawned. It must run after
            // all drivers are added, because the prefab is registered in its finished state.
            Content.AddMasterPrefab(masterPrefab);

            return masterPrefab;
        }
        #endregion

        /// <summary>
        /// Static base stats. baseDamage repeats the 11 in bodyInfo.damage as a separate literal,
        /// so the two have to be kept in step by hand.
        /// </summary>
        public static float baseDamage = 11f;

        /// <summary>
        /// Base maximum health value, held as a static shared by every instance.
        /// </summary>
        public static float baseHealth = 225f;

        /// <summary>
        /// Base armor value, also shared static state.
        /// </summary>
        public static float baseArmor = 30f;

        /// <summary>
        /// Base health regeneration value, also shared static state.
        /// </summary>
        public static float baseRegen = 0.5f;

        private static UnlockableDef masterySkinUnlockableDef;
    }
}
