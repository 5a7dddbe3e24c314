/*
 * Builds a drivable tank character for Risk of Rain 2 on top of the SurvivorBase setup. It
 * supplies the body's stats and reworks the body prefab in several steps. InitializeCharacter
 * swaps the stock motor for a TankMotor, adds six named networked state machines and the tank
 * runtime components, and builds an AI master from the Merc master. InitializeHitboxes wires the
 * hull hurt boxes, InitializeSkills creates every skill definition and fills the body's slots, and
 * InitializeSkins makes one colour skin per BodyColors value. Skill definitions are kept in static
 * fields so other code can reach them. Each definition names a state machine by string, so those
 * names must match the machines built in InitializeCharacter.
 */
using BepInEx.Configuration;
using EntityStates;
using EntityStates.ScavMonster;
using R2API;
using RoR2;
using RoR2.CharacterAI;
using RoR2.Skills;
using System;
using System.Collections.Generic;
using System.Linq;
using TanksMod.Modules;
using TanksMod.Modules.Characters;
using TanksMod.Modules.Components;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.User;
using TanksMod.SkillStates;
using TanksMod.SkillStates.BasicXtraTank;
using TanksMod.SkillStates.BasicXtraTank._POWERCYCLE;
using TanksMod.SkillStates.BasicXtraTank._PRIMARY;
using TanksMod.SkillStates.BasicXtraTank._SECONDARY;
using TanksMod.SkillStates.BasicXtraTank._SECONDARY.ArtilleryCannon;
using TanksMod.SkillStates.BasicXtraTank._SECONDARY.DoubleBarrelCannon;
using TanksMod.SkillStates.BasicXtraTank._SPECIAL;
using TanksMod.SkillStates.BasicXtraTank._SPECIAL.Blasticular;
using TanksMod.SkillStates.BasicXtraTank._UTILITY;
using TanksMod.SkillStates.BasicXtraTank._UTILITY.PowerCycle;
using TanksMod.States;
using TanksMod.States.Tank;
using TanksMod.States.Tank.XTRA;
using UnityEngine;
using UnityEngine.Rendering;
using static TanksMod.TanksPlugin;
using static TanksMod.Modules.Components.StaticColors;

namespace TanksMod.Modules.Survivors
{
    /// <summary>
    /// Survivor definition for the tank. Its overrides modify the shared bodyPrefab and
    /// displayPrefab in place, and its static fields hold the skill definitions and cosmetic slots
    /// that InitializeSkills produces.
    /// </summary>
    internal class BasicXtraTank : SurvivorBase
    {
        public override string prefabBodyName => "BasicXtraTank";
        /// <summary>
        /// Instance initializer that reads the static base stats below when the object is built.
        /// With 1250 health and 11 damage, healthGrowth is 1250 × 0.225 = 281.25 per level and
        /// damageGrowth is 11 × 0.18 = 1.98 per level. Regen growth is zero, and jumpCount of 0
        /// gives the body no jumps.
        /// </summary>
        public override BodyInfo bodyInfo { get; set; } = new BodyInfo
        {
            bodyName = "BasicXtraTankBody",
            bodyNameToken = "PELMETIX_BASICTANK_XTRA_BODY_NAME",
            subtitleNameToken = "PELMETIX_BASICTANK_XTRA_BODY_SUBTITLE",
            characterPortrait = Assets.mainAssetBundle.LoadAsset<Texture>("XtraTankIcon"),
            bodyColor = new Color(1, 0.8f, 0),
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

            healthGrowth = baseHealth * 0.225f,
            damageGrowth = baseDamage * 0.18f,
            regenGrowth = 0f,

            flags = CharacterBody.BodyFlags.Mechanical | CharacterBody.BodyFlags.ImmuneToExecutes | CharacterBody.BodyFlags.SprintAnyDirection,

            cameraPivotPosition = new Vector3(0, 2.5f, 0),
            aimOriginPosition = new Vector3(0f, 2.5f, 0),

            cameraParamsDepth = -15f,
        };

        /// <summary>
        /// Base stats copied into bodyInfo when the instance is built. Because floats are copied by
        /// value, changing these fields afterwards does not alter an existing bodyInfo.
        /// </summary>
        public static float baseDamage = 11f;
        public static float baseHealth = 1250;
        public static float baseArmor = 100;
        public static float baseRegen = 0.1f;

        /// <summary>
        /// Cosmetic selection slots. InitializeSkills fills bodyOptions, turretOptions, glowColors
        /// and textureOptions from the model, colour and texture helpers.
        /// </summary>
        public static GenericSkill bodyColors;
        public static GenericSkill glowColors;
        public static GenericSkill bodyOptions;
        public static GenericSkill turretOptions;
        public static GenericSkill textureOptions;

        /// <summary>
        /// Loadout definitions assigned by InitializeSkills. They are static, so running that
        /// method again overwrites them for every instance. Calliope and Blasticular use
        /// SteppedSkillDef so that a step count can be set on them after creation.
        /// </summary>
        public static SkillDef bobSempleTurretSkillDef;
        public static SteppedSkillDef calliopeSkillDef;
        public static SkillDef autoCannonSkillDef;
        public static SkillDef rogueCannonSkillDef;
        public static SkillDef artillaryCannonSkillDef;
        public static SkillDef cryoCannonSkillDef;
        public static SkillDef doubleBarrelCannonSkillDef;
        public static SkillDef britCannonSkillDef;
        public static SkillDef bigBadCannonSkillDef;
        public static SkillDef jetsSkillDef;
        public static SkillDef powerCycleSkillDef;
        public static SkillDef shieldsSkillDef;
        public static SteppedSkillDef blasticularSkillDef;

        /// <summary>
        /// Zero-stock placeholders that run the Empty state. InitializeSkills adds them to the
        /// primary, secondary, utility and special slots only after each slot's real options.
        /// </summary>
        public static SkillDef emptyPrimarySkillDef;
        public static SkillDef emptySecondarySkillDef;
        public static SkillDef emptyUtilitySkillDef;
        public static SkillDef emptySpecialSkillDef;

        /// <summary>
        /// InitializeSkills builds these six but never passes them to an Add*Skills call. They stay
        /// reachable through these fields. The pc_ definitions target the "PowerCycle" state
        /// machine.
        /// </summary>
        public static SkillDef pa_empSkillDef;
        public static SkillDef pa_oppensNukeSkillDef;
        public static SkillDef pa_OverclockSkillDef;
        public static SkillDef pc_offenseBoostSkillDef;
        public static SkillDef pc_mobilityBoostSkillDef;
        public static SkillDef pc_defenseBoostSkillDef;

        /// <summary>
        /// Token prefix for this body. The skill tokens built from "PELMETIX" +
        /// "_BASICTANK_XTRA_BODY_" spell out the same string, and InitializeSkins passes this
        /// constant directly to each skin.
        /// </summary>
        public const string BASICTANK_PREFIX = "PELMETIX_BASICTANK_XTRA_BODY_";

        private static UnlockableDef masterySkinUnlockableDef;

        public override string survivorTokenPrefix => BASICTANK_PREFIX;

        public override UnlockableDef characterUnlockableDef => null;

        public override Type characterMainState => typeof(GenericTankMain);

        public override ItemDisplaysBase itemDisplays => null;

        public override ConfigEntry<bool> characterEnabledConfig => null;

        /// <summary>
        /// Set at the end of InitializeCharacter. It holds the AI master prefab returned by
        /// CreateDoppelganger, not a body prefab.
        /// </summary>
        public virtual GameObject doppelgangerPrefab { get; set; }

        public override void InitializeCharacter()
        {
            // Must run first, because every later line reads components from bodyPrefab and
            // displayPrefab.
            base.InitializeCharacter();
            bodyPrefab.GetComponent<Interactor>().maxInteractionDistance = 7;
            // Each block below follows the same pattern. It adds an EntityStateMachine, appends it
            // to the NetworkStateMachine's list, and sets the initial and main states to the same
            // type. Append plus ToArray builds a new array that is assigned back, because the
            // existing array cannot grow.
            var stateMachine = bodyPrefab.AddComponent<EntityStateMachine>();
            stateMachine.customName = "Tank";
            // The skill definitions in InitializeSkills find their machines by these custom names
            // ("Weapon2", "Weapon3", "Dash", "PowerCycle"). Renaming a machine here without
            // renaming it there leaves that skill without its machine.
            var netsm = bodyPrefab.GetComponent<NetworkStateMachine>();
            netsm.stateMachines = netsm.stateMachines.Append(stateMachine).ToArray();
            stateMachine.initialStateType = new SerializableEntityStateType(typeof(Normal));
            stateMachine.mainStateType = new SerializableEntityStateType(typeof(Normal));

            var xtra = bodyPrefab.AddComponent<EntityStateMachine>();
            xtra.customName = "XTRA";
            // GetComponent returns the same NetworkStateMachine as before, so this append extends
            // the array that already holds "Tank".
            var xtraSkillSM = bodyPrefab.GetComponent<NetworkStateMachine>();
            xtraSkillSM.stateMachines = xtraSkillSM.stateMachines.Append(xtra).ToArray();
            xtra.initialStateType = new SerializableEntityStateType(typeof(TanksMod.States.Tank.XTRA.XtraPassive));
            xtra.mainStateType = new SerializableEntityStateType(typeof(TanksMod.States.Tank.XTRA.XtraPassive));

            var powerCycle = bodyPrefab.AddComponent<EntityStateMachine>();
            powerCycle.customName = "PowerCycle";
            var powerCycleSkillSM = bodyPrefab.GetComponent<NetworkStateMachine>();
            powerCycleSkillSM.stateMachines = powerCycleSkillSM.stateMachines.Append(powerCycle).ToArray();
            // The PowerCycle machine starts in Mobility, the same state that
            // pc_mobilityBoostSkillDef activates, so mobility is the mode the body spawns in.
            powerCycle.initialStateType = new SerializableEntityStateType(typeof(Mobility));
            powerCycle.mainStateType = new SerializableEntityStateType(typeof(Mobility));

            // "Weapon2" hosts every secondary cannon defined in InitializeSkills.
            var stateMachine2 = bodyPrefab.AddComponent<EntityStateMachine>();
            stateMachine2.customName = "Weapon2";
            var netsm2 = bodyPrefab.GetComponent<NetworkStateMachine>();
            netsm2.stateMachines = netsm2.stateMachines.Append(stateMachine2).ToArray();
            stateMachine2.initialStateType = new SerializableEntityStateType(typeof(Idle));
            stateMachine2.mainStateType = new SerializableEntityStateType(typeof(Idle));

            // "Weapon3" is shared by Power Cycle, Shields and Blasticular. One machine runs one
            // state at a time, so these cannot run side by side.
            var stateMachine3 = bodyPrefab.AddComponent<EntityStateMachine>();
            stateMachine3.customName = "Weapon3";
            var netsm3 = bodyPrefab.GetComponent<NetworkStateMachine>();
            netsm3.stateMachines = netsm3.stateMachines.Append(stateMachine3).ToArray();
            stateMachine3.initialStateType = new SerializableEntityStateType(typeof(Idle));
            stateMachine3.mainStateType = new SerializableEntityStateType(typeof(Idle));


            // "Dash" is the machine used by the Jets utility.
            var stateMachineD = bodyPrefab.AddComponent<EntityStateMachine>();
            stateMachineD.customName = "Dash";
            var netsmD = bodyPrefab.GetComponent<NetworkStateMachine>();
            netsmD.stateMachines = netsmD.stateMachines.Append(stateMachineD).ToArray();
            stateMachineD.initialStateType = new SerializableEntityStateType(typeof(Idle));
            stateMachineD.mainStateType = new SerializableEntityStateType(typeof(Idle));

            // Replaces the death state with the mod's own DeathState type.
            var deathBehavior = bodyPrefab.GetComponent<CharacterDeathBehavior>();
            deathBehavior.deathState = new SerializableEntityStateType(typeof(TanksMod.States.DeathState));

            var charBody = bodyPrefab.GetComponent<CharacterBody>();

            // The stock CharacterMotor is removed and a TankMotor takes its place. The body's
            // characterMotor reference is pointed at the new component below so the body does not
            // keep the destroyed one.
            UnityEngine.Object.Destroy(bodyPrefab.GetComponent<CharacterMotor>());

            TankMotor tankMotor = bodyPrefab.gameObject.AddComponent<TankMotor>();

            charBody.characterMotor = tankMotor;
            // Automatic model-transform updating is turned off. A RootMotionAccumulator is added
            // on the next line.
            bodyPrefab.GetComponent<ModelLocator>().autoUpdateModelTransform = false;
            var rma = bodyPrefab.gameObject.AddComponent<RootMotionAccumulator>();

            // Visual, colour and mesh runtimes on the body. The same three, plus a
            // TankConfiguration, are added to the display prefab further down.
            var visualRuntime = bodyPrefab.gameObject.AddComponent<VisualRuntime>();
            var colorable = bodyPrefab.gameObject.AddComponent<ColorRuntime>();
            var meshableComponent = bodyPrefab.gameObject.AddComponent<MeshRuntime>();

            var soundRuntime = bodyPrefab.gameObject.AddComponent<SoundRuntime>();
            // Sound event names and a lerp speed handed to SoundRuntime. The crash and horn values
            // come from the shared Sounds entries.
            soundRuntime.engineSound = "Play_XtraEngine";
            soundRuntime.lerpSpeed = 10;
            soundRuntime.crashImpactSFX = Sounds.xtraCrashImpactSound;
            soundRuntime.horn = Sounds.xtraHorn;
            soundRuntime.thrusterLoopSound = "Play_ThrusterLargeLoopSound";


            // Core tank components. Only configuration, controller and fuel receive
            // cross-references below, and TankBonuses and TankNetwork are left without references
            // here.
            var tankRuntime = bodyPrefab.gameObject.AddComponent<TankConfiguration>();
            var controller = bodyPrefab.gameObject.AddComponent<TankController>();

            var fuel = bodyPrefab.gameObject.AddComponent<TankFuel>();
            var bonus = bodyPrefab.gameObject.AddComponent<TankBonuses>();
            var netcheese = bodyPrefab.gameObject.AddComponent<TankNetwork>();

            // Two-way links: configuration↔controller and controller↔fuel. Each side needs a
            // reference to the other.
            tankRuntime.controller = controller;
            controller.config = tankRuntime;
            controller.fuel = fuel;
            fuel.controller = controller;

            // The display prefab gets only the visual, colour, mesh and configuration components.
            // It has no controller, fuel, sound or motor.
            var tankDisplayComponents = displayPrefab.gameObject.AddComponent<VisualRuntime>();
            var colorableDisplay = displayPrefab.gameObject.AddComponent<ColorRuntime>();
            var meshableComponentDisplay = displayPrefab.gameObject.AddComponent<MeshRuntime>();
            var tankRuntimeDisplay = displayPrefab.gameObject.AddComponent<TankConfiguration>();

            var sfxLocator = bodyPrefab.GetComponent<RoR2.SfxLocator>();

            // Landing and fall-damage sound events played through the body's SfxLocator.
            sfxLocator.landingSound = "Play_LandingSound";
            sfxLocator.fallDamageSound = "Play_FallImpactSound";

            // Runs last, after the body prefab is fully set up. "Merc" selects
            // "Prefabs/CharacterMasters/MercMonsterMaster" as the template, and the clone is named
            // "BasicXtraTankBodyMonsterMaster".
            doppelgangerPrefab = InitializeDoppelganger(bodyPrefab, "Merc");
        }

        /// <summary>
        /// Adds or updates a networked state machine by name. If none with customName exists, it
        /// adds and registers one. Otherwise it logs a warning, makes sure the existing machine is
        /// in the network list without adding it twice, and overwrites its initial and main states.
        /// </summary>
        private void CreateStateMachine(string customName, SerializableEntityStateType initial, SerializableEntityStateType main)
        {
            // Find returns null when no machine matches. The `!` uses UnityEngine.Object's
            // implicit bool conversion, so this branch runs when no machine has this name. If
            // several share the name, Find picks the first one.
            if (!bodyPrefab.GetComponents<EntityStateMachine>().ToList().Find(x => x.customName == customName))
            {
                var newStateMachine = bodyPrefab.AddComponent<EntityStateMachine>();
                newStateMachine.customName = customName;
                var netstateMachines = bodyPrefab.GetComponent<NetworkStateMachine>();
                netstateMachines.stateMachines = netstateMachines.stateMachines.Append(newStateMachine).ToArray();
                newStateMachine.initialStateType = initial;
                newStateMachine.mainStateType = main;
            }
            else
            {
                Log.Warning("Entity State Machine " + customName + " already exists.  Replacing state types.");
                var stateMachine = bodyPrefab.GetComponents<EntityStateMachine>().ToList().Find(x => x.customName == customName);
                var netstateMachines = bodyPrefab.GetComponent<NetworkStateMachine>();
                // The Contains check keeps a machine that is already networked from appearing
                // twice in the array.
                if (!netstateMachines.stateMachines.Contains(stateMachine)) netstateMachines.stateMachines = netstateMachines.stateMachines.Append(stateMachine).ToArray();
                stateMachine.initialStateType = initial;
                stateMachine.mainStateType = main;
            }
        }

        /// <summary>
        /// Wires hurt boxes on every hull listed by the model's ComponentsHandler. Each
        /// HurtBoxGroup found under a hull takes the "MainHurtbox" child as its main box, and each
        /// of its boxes is moved to the entityPrecise layer, given the collider on its own object,
        /// and linked to the body's HealthComponent.
        /// </summary>
        public override void InitializeHitboxes()
        {
            var healthComponent = bodyPrefab.GetComponent<HealthComponent>();
            var modelLocator = bodyPrefab.GetComponent<ModelLocator>();
            var childLocator = modelLocator.modelTransform.GetComponent<ChildLocator>();
            var modelComponents = modelLocator.modelTransform.GetComponent<TanksMod.Modules.Components.BasicTank.ComponentsHandler>().hulls;
            foreach (var entityCustom in modelComponents)
            {
                foreach (var hbg in entityCustom.GetComponentsInChildren<HurtBoxGroup>())
                {
                    // The same "MainHurtbox" child is looked up again for each group, so every
                    // group under every hull shares one main hurt box.
                    hbg.mainHurtBox = childLocator.FindChild("MainHurtbox").GetComponent<HurtBox>();
                    foreach (var hb in hbg.hurtBoxes)
                    {
                        hb.gameObject.layer = LayerIndex.entityPrecise.intVal;
                        // The collider is taken from the hurt box's own GameObject. A box whose
                        // object has no Collider gets a null collider.
                        hb.collider = hb.GetComponent<Collider>();
                        hb.healthComponent = healthComponent;
                    }
                }
            }
        }


        public override void InitializeSkills()
        {
            // Creates the skill families before any Add*Skills call below places definitions into
            // them.
            Skills.CreateSkillFamilies(bodyPrefab, true);

            // Combined with "_BASICTANK_XTRA_BODY_", this gives the same text as BASICTANK_PREFIX,
            // e.g. "PELMETIX_BASICTANK_XTRA_BODY_EMPTY_PRIMARY_NAME".
            string prefix = "PELMETIX";

            //Blank Skills and Passives
            SkillDefInfo info;
            SkillDefInfo info1;
            SkillDefInfo infoPC;
            SkillLocator.PassiveSkill passive = new SkillLocator.PassiveSkill();


            // The four empty definitions differ only in their tokens. All run Empty on the
            // "Weapon" machine with zero max, required and consumed stock.
            info = new SkillDefInfo
            {
                skillName = "Empty",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_EMPTY_PRIMARY_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_EMPTY_PRIMARY_DESCRIPTION",
                skillIcon = Assets.LoadIcon("Empty"),
                activationState = new SerializableEntityStateType(typeof(Empty)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 0,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = false,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 0,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[] { }
            };
            emptyPrimarySkillDef = Skills.CreateSkillDef(info);

            info = new SkillDefInfo
            {
                skillName = "Empty",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_EMPTY_SECONDARY_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_EMPTY_SECONDARY_DESCRIPTION",
                skillIcon = Assets.LoadIcon("Empty"),
                activationState = new SerializableEntityStateType(typeof(Empty)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 0,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = false,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 0,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[] { }
            };
            emptySecondarySkillDef = Skills.CreateSkillDef(info);

            info = new SkillDefInfo
            {
                skillName = "Empty",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_EMPTY_UTILITY_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_EMPTY_UTILITY_DESCRIPTION",
                skillIcon = Assets.LoadIcon("Empty"),
                activationState = new SerializableEntityStateType(typeof(Empty)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 0,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = false,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 0,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[] { }
            };
            emptyUtilitySkillDef = Skills.CreateSkillDef(info);

            info = new SkillDefInfo
            {
                skillName = "Empty",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_EMPTY_SPECIAL_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_EMPTY_SPECIAL_DESCRIPTION",
                skillIcon = Assets.LoadIcon("Empty"),
                activationState = new SerializableEntityStateType(typeof(Empty)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 0,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Skill,
                resetCooldownTimerOnUse = false,
                isCombatSkill = false,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 0,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[] { }
            };
            emptySpecialSkillDef = Skills.CreateSkillDef(info);

            // Replaces the blank PassiveSkill declared above with the enabled passive that is
            // registered on the next call.
            passive = new SkillLocator.PassiveSkill
            {
                enabled = true,
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_PASSIVE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_PASSIVE_DESCRIPTION",
                icon = Assets.LoadIcon("XtraPassive"),
            };
            Skills.AddPassiveSkills(bodyPrefab, passive);


            //PRIMARY SKILLS
            info = new SkillDefInfo
            {
                skillName = "Bob_Semple_Turret",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_PRIMARY_BOBSEMPLETURRET_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_PRIMARY_BOBSEMPLETURRET_DESCRIPTION",
                skillIcon = Assets.LoadIcon("BobSempleTurret"),
                activationState = new SerializableEntityStateType(typeof(BobSempleTurret)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 1,
                baseRechargeInterval = 0,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                keywordTokens = new string[]
                {
                }
            };

            // The generic CreateSkillDef<SkillDef> is used here. The Calliope and Blasticular
            // calls below pass SteppedSkillDef instead so their step settings can be assigned.
            bobSempleTurretSkillDef = Skills.CreateSkillDef<SkillDef>(info);
            Skills.AddPrimarySkills(bodyPrefab, bobSempleTurretSkillDef);

            info1 = new SkillDefInfo
            {
                skillName = "Calliope",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_PRIMARY_CALLIOPE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_PRIMARY_CALLIOPE_DESCRIPTION",
                skillIcon = Assets.LoadIcon("Calliope"),
                activationState = new SerializableEntityStateType(typeof(Calliope)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 22,
                baseRechargeInterval = StaticValues.calliope_Reload_Time_Per_Rocket,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[]
                {

                }
            };

            // The step count is set to 22 to match baseMaxStock of 22, giving one step per rocket
            // in a full load. The grace duration is 0.1 seconds.
            calliopeSkillDef = Skills.CreateSkillDef<SteppedSkillDef>(info1);
            calliopeSkillDef.stepCount = 22;
            calliopeSkillDef.stepGraceDuration = 0.1f;
            Skills.AddPrimarySkills(bodyPrefab, calliopeSkillDef);

            // Max stock and reload time come from StaticValues. rechargeStock of 12 and
            // resetCooldownTimerOnUse make this the only primary that refills several rounds at
            // once and restarts its timer on each shot.
            info1 = new SkillDefInfo
            {
                skillName = "Rapid_Auto_Cannon",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_PRIMARY_AUTOCANNONTURRET_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_PRIMARY_AUTOCANNONTURRET_DESCRIPTION",
                skillIcon = Assets.LoadIcon("AutoCannonTurret"),
                activationState = new SerializableEntityStateType(typeof(RapidAutoCannon)),
                activationStateMachineName = "Weapon",
                baseMaxStock = StaticValues.rapidAutoCannon_AmmoCount,
                baseRechargeInterval = StaticValues.rapidAutoCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 12,
                requiredStock = 1,
                stockToConsume = 1,
                keywordTokens = new string[]
                {

                }
            };

            autoCannonSkillDef = Skills.CreateSkillDef<SkillDef>(info1);
            Skills.AddPrimarySkills(bodyPrefab, autoCannonSkillDef);



            info1 = new SkillDefInfo
            {
                skillName = "EMP",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_PRIMARY_EMP_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_PRIMARY_EMP_DESCRIPTION",
                skillIcon = Assets.LoadIcon("Shields_EMP"),
                activationState = new SerializableEntityStateType(typeof(PA_EMP)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 1,
                baseRechargeInterval = 1,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = true,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                keywordTokens = new string[]
                {

                }
            };

            // Built with fullRestockOnAssign and a 1-second interval but kept out of the primary
            // slot, so it is reachable only through pa_empSkillDef.
            pa_empSkillDef = Skills.CreateSkillDef<SkillDef>(info1);


            //SECONDARY SKILLS

            info1 = new SkillDefInfo
            {
                skillName = "Rogue_Cannon",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_ROGUECANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_ROGUECANNON_DESCRIPTION",
                skillIcon = Assets.LoadIcon("RogueCannon"),
                activationState = new SerializableEntityStateType(typeof(RogueCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.rogueCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                keywordTokens = new string[]
                {

                }
            };

            // Every secondary below runs on the "Weapon2" machine. Apart from Big Bad Cannon, each
            // requires a fresh key press for every shot.
            rogueCannonSkillDef = Skills.CreateSkillDef<SkillDef>(info1);
            Skills.AddSecondarySkills(bodyPrefab, rogueCannonSkillDef);

            info1 = new SkillDefInfo
            {
                skillName = "Artillary_Cannon",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_ARTCANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_ARTCANNON_DESCRIPTION",
                skillIcon = Assets.LoadIcon("ArtillaryCannon"),
                activationState = new SerializableEntityStateType(typeof(AimArtilleryCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.artillery_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                keywordTokens = new string[]
                {

                }
            };
            // The activation state is AimArtilleryCannon, so this skill enters an aiming state
            // rather than firing at once.
            artillaryCannonSkillDef = Skills.CreateSkillDef<SkillDef>(info1);
            Skills.AddSecondarySkills(bodyPrefab, artillaryCannonSkillDef);

            info1 = new SkillDefInfo
            {
                skillName = "Cryo_Cannon",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_CRYOCANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_CRYOCANNON_DESCRIPTION",
                skillIcon = Assets.LoadIcon("CryoCannon"),
                activationState = new SerializableEntityStateType(typeof(CryoCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.cryoCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                keywordTokens = new string[]
                {

                }
            };

            cryoCannonSkillDef = Skills.CreateSkillDef<SkillDef>(info1);
            Skills.AddSecondarySkills(bodyPrefab, cryoCannonSkillDef);

            info1 = new SkillDefInfo
            {
                skillName = "Double_Barrel_Cannon",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_DOUBLEBARREL_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_DOUBLEBARREL_DESCRIPTION",
                skillIcon = Assets.LoadIcon("DoubleBarrelCannon"),
                activationState = new SerializableEntityStateType(typeof(DoubleBarrelCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.doubleBarrelCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                keywordTokens = new string[]
                {

                }
            };

            doubleBarrelCannonSkillDef = Skills.CreateSkillDef<SkillDef>(info1);
            Skills.AddSecondarySkills(bodyPrefab, doubleBarrelCannonSkillDef);


            info1 = new SkillDefInfo
            {
                skillName = "The_British_Cannon",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_BRITCANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_BRITCANNON_DESCRIPTION",
                skillIcon = Assets.LoadIcon("BritCannon"),
                activationState = new SerializableEntityStateType(typeof(BritishCannon)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.britCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                keywordTokens = new string[]
                {

                }
            };

            britCannonSkillDef = Skills.CreateSkillDef<SkillDef>(info1);
            Skills.AddSecondarySkills(bodyPrefab, britCannonSkillDef);


            // The state type is written out in full to select the Idle inside the GigaCannon
            // namespace rather than another imported Idle. Unlike the other cannons, this one does
            // not need a fresh key press.
            info1 = new SkillDefInfo
            {
                skillName = "Big_Bad_Cannon",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_GIGACANNON_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_GIGACANNON_DESCRIPTION",
                skillIcon = Assets.LoadIcon("BigBadCannon"),
                activationState = new SerializableEntityStateType(typeof(SkillStates.BasicXtraTank._SECONDARY.GigaCannon.Idle)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = StaticValues.bigBadCannon_ReloadTime,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                keywordTokens = new string[]
                {

                }
            };

            bigBadCannonSkillDef = Skills.CreateSkillDef<SkillDef>(info1);
            Skills.AddSecondarySkills(bodyPrefab, bigBadCannonSkillDef);

            info1 = new SkillDefInfo
            {
                skillName = "Oppenheimers_Experimental",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_OPPENSNUKE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_OPPENSNUKE_DESCRIPTION",
                skillIcon = Assets.LoadIcon("Shields_Oppenheimers_Exerpimental"),
                activationState = new SerializableEntityStateType(typeof(PA_OppensNuke)),
                activationStateMachineName = "Weapon2",
                baseMaxStock = 1,
                baseRechargeInterval = 1,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = true,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                keywordTokens = new string[]
                {

                }
            };

            // Like EMP, this is kept out of the secondary slot and is only stored in
            // pa_oppensNukeSkillDef.
            pa_oppensNukeSkillDef = Skills.CreateSkillDef<SkillDef>(info1);

            //UTILITY SKILLS

            info1 = new SkillDefInfo
            {
                skillName = "Jets",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_UTILITY_JETS_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_UTILITY_JETS_DESCRIPTION",
                skillIcon = Assets.LoadIcon("Jets"),
                activationState = new SerializableEntityStateType(typeof(Jets)),
                activationStateMachineName = "Dash",
                baseMaxStock = 1,
                baseRechargeInterval = 1,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = true,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = false,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[]
                {

                }
            };

            // Jets runs on the "Dash" machine with PrioritySkill interrupt priority and forces
            // sprinting while active. The 1-second interval restarts on each use.
            jetsSkillDef = Skills.CreateSkillDef<SkillDef>(info1);
            Skills.AddUtilitySkills(bodyPrefab, jetsSkillDef);

            info1 = new SkillDefInfo
            {
                skillName = "Power_Cycle",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_UTILITY_POWERCYCLE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_UTILITY_POWERCYCLE_DESCRIPTION",
                skillIcon = Assets.LoadIcon("PowerCycle"),
                activationState = new SerializableEntityStateType(typeof(SwitchIdle)),
                activationStateMachineName = "Weapon3",
                baseMaxStock = 1,
                baseRechargeInterval = 2,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = false,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[]
                {

                }
            };

            // Power Cycle enters SwitchIdle on "Weapon3" with a 2-second interval. The mode states
            // themselves live on the separate "PowerCycle" machine.
            powerCycleSkillDef = Skills.CreateSkillDef<SkillDef>(info1);
            Skills.AddUtilitySkills(bodyPrefab, powerCycleSkillDef);

            info1 = new SkillDefInfo
            {
                skillName = "Overclock",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_UTILITY_OVERCLOCK_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_UTILITY_OVERCLOCK_DESCRIPTION",
                skillIcon = Assets.LoadIcon("Shields_Overclock"),
                activationState = new SerializableEntityStateType(typeof(PA_Overclock)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 1,
                baseRechargeInterval = 1,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = true,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = true,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                keywordTokens = new string[]
                {

                }
            };

            // Overclock uses the base "Weapon" machine and is stored but not placed in the utility
            // slot.
            pa_OverclockSkillDef = Skills.CreateSkillDef<SkillDef>(info1);

            // Shields goes in the special slot despite its placement after the utilities. It has a
            // 21-second interval and is the only definition here that cancels sprinting when
            // activated.
            info1 = new SkillDefInfo
            {
                skillName = "Shields",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_SPECIAL_SHEILDS_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_SPECIAL_SHEILDS_DESCRIPTION",
                skillIcon = Assets.LoadIcon("EMP"),
                activationState = new SerializableEntityStateType(typeof(Shields)),
                activationStateMachineName = "Weapon3",
                baseMaxStock = 1,
                baseRechargeInterval = 21,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = false,
                mustKeyPress = true,
                cancelSprintingOnActivation = true,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[]
                {

                }
            };

            shieldsSkillDef = Skills.CreateSkillDef<SkillDef>(info1);

            Skills.AddSpecialSkills(bodyPrefab, shieldsSkillDef);


            info1 = new SkillDefInfo
            {
                skillName = "Blasticular",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_SPECIAL_BLAST_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_SPECIAL_BLAST_DESCRIPTION",
                skillIcon = Assets.LoadIcon("Blasticular"),
                activationState = new SerializableEntityStateType(typeof(BlasticularFiring)),
                activationStateMachineName = "Weapon3",
                baseMaxStock = 1,
                baseRechargeInterval = 0,
                beginSkillCooldownOnSkillEnd = false,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = true,
                isCombatSkill = true,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 1,
                stockToConsume = 1,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[]
                {

                }
            };


            
            // Four steps on a single stock with no recharge interval. Blasticular shares "Weapon3"
            // with Shields and Power Cycle.
            blasticularSkillDef = Skills.CreateSkillDef<SteppedSkillDef>(info1);
            blasticularSkillDef.stepCount = 4;
            blasticularSkillDef.stepGraceDuration = 0.1f;
            Skills.AddSpecialSkills(bodyPrefab, blasticularSkillDef);

            // The three power-cycle modes require and consume zero stock. Each one enters its
            // state (Mobility, Defense, Offense) on the "PowerCycle" machine.
            infoPC = new SkillDefInfo
            {
                skillName = "PC_Mobility",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_PC_MOBILITY_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_PC_MOBILITY_DESCRIPTION",
                skillIcon = Assets.LoadIcon("PC_Mobility"),
                activationState = new SerializableEntityStateType(typeof(Mobility)),
                activationStateMachineName = "PowerCycle",
                baseMaxStock = 1,
                baseRechargeInterval = 0,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = true,
                interruptPriority = InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = false,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 0,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[]
                {

                }
            };

            pc_mobilityBoostSkillDef = Skills.CreateSkillDef<SkillDef>(infoPC);

            infoPC = new SkillDefInfo
            {
                skillName = "PC_Defense",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_PC_DEFENSE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_PC_DEFENSE_DESCRIPTION",
                skillIcon = Assets.LoadIcon("PC_Defense"),
                activationState = new SerializableEntityStateType(typeof(Defense)),
                activationStateMachineName = "PowerCycle",
                baseMaxStock = 1,
                baseRechargeInterval = 0,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = true,
                interruptPriority = InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = false,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 0,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[]
                {

                }
            };

            pc_defenseBoostSkillDef = Skills.CreateSkillDef<SkillDef>(infoPC);

            infoPC = new SkillDefInfo
            {
                skillName = "PC_Offense",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_PC_OFFENSE_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_PC_OFFENSE_DESCRIPTION",
                skillIcon = Assets.LoadIcon("PC_Offense"),
                activationState = new SerializableEntityStateType(typeof(Offense)),
                activationStateMachineName = "PowerCycle",
                baseMaxStock = 1,
                baseRechargeInterval = 0,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = true,
                interruptPriority = InterruptPriority.PrioritySkill,
                resetCooldownTimerOnUse = true,
                isCombatSkill = false,
                mustKeyPress = true,
                cancelSprintingOnActivation = false,
                rechargeStock = 1,
                requiredStock = 0,
                stockToConsume = 0,
                dontAllowPastMaxStocks = true,
                keywordTokens = new string[]
                {

                }
            };

            pc_offenseBoostSkillDef = Skills.CreateSkillDef<SkillDef>(infoPC);

            // Placeholders are added after the real options, so they are the last call for each
            // slot.
            Skills.AddPrimarySkills(bodyPrefab, emptyPrimarySkillDef);

            Skills.AddSecondarySkills(bodyPrefab, emptySecondarySkillDef);

            Skills.AddUtilitySkills(bodyPrefab, emptyUtilitySkillDef);

            Skills.AddSpecialSkills(bodyPrefab, emptySpecialSkillDef);

            // `Info` is a different variable from `info` because C# identifiers are
            // case-sensitive.
            SkillDefInfo Info;

            bodyOptions = StaticXtraModels.CreateBodyModelFamily(prefix, bodyPrefab);

            Info = new SkillDefInfo
            {
                skillName = "Turretless",
                skillNameToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_TURRETLESS_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_XTRA_BODY_SECONDARY_TURRETLESS_DESCRIPTION",
                skillIcon = Assets.LoadIcon("Empty"),
                activationState = new SerializableEntityStateType(typeof(Idle)),
                activationStateMachineName = "Weapon",
                baseMaxStock = 0,
                baseRechargeInterval = 0,
                beginSkillCooldownOnSkillEnd = true,
                canceledFromSprinting = false,
                forceSprintDuringState = false,
                fullRestockOnAssign = false,
                interruptPriority = InterruptPriority.Any,
                resetCooldownTimerOnUse = false,
                isCombatSkill = false,
                mustKeyPress = false,
                cancelSprintingOnActivation = false,
                rechargeStock = 0,
                requiredStock = 0,
                stockToConsume = 0,
                keywordTokens = new string[] { }
            };

            // Turretless runs Idle on "Weapon" with zero stock. It is appended to the turret
            // family right after that family is created, so it follows the model-built turret
            // options.
            var turretlessSkillDef = Skills.CreateSkillDef<SkillDef>(Info);

            turretOptions = StaticXtraModels.CreateTurretModelFamily(prefix, bodyPrefab);
            // Uses the family object behind turretOptions, so the turret family must exist before
            // this call.
            Skills.AddSkillToFamily(turretOptions._skillFamily, turretlessSkillDef);

            glowColors = StaticColors.CreateGlowColorFamily(prefix, bodyPrefab);
            textureOptions = StaticTextures.CreateTextureSkillFamily(prefix, bodyPrefab);
        }

        /// <summary>
        /// Creates one colour skin per BodyColors name and installs them all on a new
        /// ModelSkinController attached to the character model. Every skin starts from the same
        /// baseRendererInfos array read once before the loop.
        /// </summary>
        public override void InitializeSkins()
        {
            ModelSkinController skinController = prefabCharacterModel.gameObject.AddComponent<ModelSkinController>();
            CharacterModel.RendererInfo[] defaultRendererinfos = prefabCharacterModel.baseRendererInfos;

            List<SkinDef> skins = new List<SkinDef>();

            // Enum.GetNames lists names in the order of their underlying values, so the skins
            // array follows that order. If two names share a value, Parse returns that shared
            // value and both skins get the same colour.
            foreach (string colorName in Enum.GetNames(typeof(BodyColors)))
            {
                BodyColors bodyColor = (BodyColors)Enum.Parse(typeof(BodyColors), colorName);

                Color col = StaticColors.ColorBodyValue(bodyColor);

                // Each skin gets the colour from ColorBodyValue, the "BaseNewDirty" argument, and
                // a token suffix made from the name, e.g. a member named X gives "X_SKIN_NAME".
                skins.Add(Modules.Skins.CreateSkinColor(prefabCharacterModel, defaultRendererinfos, BASICTANK_PREFIX, colorName + "_SKIN_NAME", "BaseNewDirty", col));
            }


            // The list is converted to an array once, after the loop, so the controller receives
            // every skin in one assignment.
            skinController.skins = skins.ToArray();
        }

        /// <summary>
        /// Virtual hook that builds the master name from bodyInfo.bodyName. With
        /// "BasicXtraTankBody" and clone "Merc", the master is "BasicXtraTankBodyMonsterMaster".
        /// </summary>
        public virtual GameObject InitializeDoppelganger(GameObject prefab, string clone)
        {
            return CreateDoppelganger(prefab, bodyInfo.bodyName + "MonsterMaster", clone);
        }

        /// <summary>
        /// Clones an existing monster master, points it at bodyPrefab, strips the template's AI
        /// skill drivers, gives the AI full vision, adds TankAIMaster, renames it and registers it
        /// as content. The renamed object for this body is
        /// "TankBasicXtraTankBodyMonsterMasterMaster".
        /// </summary>
        private GameObject CreateDoppelganger(GameObject bodyPrefab, string masterName, string masterToCopy) //puts our tank in an ai teams body prefab
        {

            // The path is built from masterToCopy. Passing true asks R2API to register the clone
            // for networking.
            GameObject masterPrefab = PrefabAPI.InstantiateClone(RoR2.LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterMasters/" + masterToCopy + "MonsterMaster"), masterName, true);
            masterPrefab.GetComponent<CharacterMaster>().bodyPrefab = bodyPrefab;

            foreach (AISkillDriver aiskilldriver in masterPrefab.GetComponentsInChildren<AISkillDriver>())
            {
                // DestroyImmediate removes the drivers now rather than at the end of the frame, so
                // the prefab no longer carries the template's drivers when it is registered below.
                UnityEngine.Object.DestroyImmediate(aiskilldriver);
            }
            BaseAI ai = masterPrefab.GetComponent<BaseAI>();
            // Sets fullVision on the master's BaseAI. The copied template's AI component is kept
            // and only its skill drivers are replaced.
            ai.fullVision = true;

            masterPrefab.AddComponent<TankAIMaster>();
            masterPrefab.gameObject.name = "Tank" + masterName + "Master";
            // Registration happens after the renaming and component changes, so the registered
            // prefab includes them.
            Content.AddMasterPrefab(masterPrefab);

            return masterPrefab;
        }
    }
}
