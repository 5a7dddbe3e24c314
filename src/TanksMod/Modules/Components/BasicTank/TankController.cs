/*
 * Runs each tank character's behaviour. Awake and Start collect the sibling components and queue
 * the Normal state on the "Tank" state machine. Each Update then runs per-skill upkeep by skill
 * name token, splits velocity along the model's ROOT axes, measures pitch and roll, tracks flip
 * stunts and drives the crosshair charge bars. Fuel is read and changed through thin wrappers
 * around TankFuel, and a failed fuel check or any refill starts a colour blink on the player's
 * fuel bar. On the server, two damage hooks let a TANKDOZER hull block frontal hits and push a
 * tank in Flight into ControlLoss after one heavy hit. Start must run before Update can work, and
 * the crosshair features stay off until SetCrosshair is called.
 */
using System;
using TanksMod.Modules;
using TanksMod.Modules.Components.User;
using TanksMod.Modules.Components.Visuals;
using TanksMod.Modules.Components.UI;
using UnityEngine;
using RoR2;
using RoR2.CharacterAI;
using System.Collections;
using BepInEx;
using System.Security;
using System.Security.Permissions;
using RoR2.Projectile;
using EntityStates;
using BepInEx.Configuration;
using JetBrains.Annotations;
using R2API.Networking.Interfaces;
using R2API;
using RoR2.Skills;
using static TanksMod.Modules.Components.User.ObjectHandler;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.Modules.Components.BasicTank
{
    /// <summary>
    /// Lives on a networked body. As a server damage receiver, OnIncomingDamageServer runs before a
    /// hit is applied and can cancel it, and OnTakeDamageServer runs after the damage is dealt.
    /// </summary>
    public class TankController : NetworkBehaviour, IOnTakeDamageServerReceiver, IOnDamageDealtServerReceiver, IOnIncomingDamageServerReceiver
    {
        #region Component Variables
        public CharacterMaster master;
        public CheesePlayerHandler cheese;
        public NetworkIdentity netID;

        public ComponentsHandler handler;
        public TankConfiguration config;
        public TankFuel fuel;
        public VisualRuntime visual;
        public ColorRuntime color;
        public SoundRuntime sound;
        public InputBankTest input;
        public CharacterBody body;
        public HealthComponent healthComponent;
        public CharacterMotor motor;
        public KinematicCharacterController.KinematicCharacterMotor kinMotor;
        public ModelLocator mLocator;
        public ChildLocator cLocator;
        public SkillLocator sLocator;
        private TankCrosshair crosshair;
        public Loadout loadout;
        #endregion

        public float controlledAcceleration = 1000f;
        public float tractionLossAngle = 10f;

        public float grip = 2f;

        /// <summary>
        /// Start sets this to the body's baseMoveSpeed.
        /// </summary>
        public float newMoveSpeed;

        public float acceleration;

        public Vector3 lastMoveDirection;

        /// <summary>
        /// directional velocity.x is sideways, y is up, z is forward, scalar is overall velocity
        /// </summary>
        public Vector3 velocity;

        /// <summary>
        /// Colour the fuel bar blinks toward. BlinkFuel sets it, and Update fades it back to the
        /// normal fuel colour.
        /// </summary>
        Color blinkColor;

        /// <summary>
        /// Seconds left on the fuel bar blink. BlinkFuel sets it to 1 and Update counts it down. It
        /// doubles as the Lerp weight, so the bar shows the full blink colour at 1 and the plain
        /// fuel colour at 0.
        /// </summary>
        public float blinkTime;

        public float baseJumpThrustMultiplier = StaticValues.passive_jumpThrust_Multiplier;

        public float newJumpThrustMultiplier;

        public float baseJumpHoverMultiplier = StaticValues.passive_jumpHover_Multiplier;

        public float newJumpHoverMultiplier;

        public float baseStumbleRecoveryTime = 0.5f;

        public float stumbleRecoveryTime = 0f;

        public Vector3 stumbleDirection = Vector3.zero;

        public float inputRotationMultiplier = 1f;

        public float maxRotateSpeed;

        public float baseCrashWaitTime = 0.25f;
        public float baseRecoverWaitTime = 0.3f;
        public float currentCrashWaitTime = 0f;
        public float currentRecoverWaitTime = 0f;

        /// <summary>
        /// Start fills the four received slots with the skill defs that are in each slot at spawn.
        /// </summary>
        public SkillDef receivedPrimary;
        public SkillDef receivedSecondary;
        public SkillDef receivedUtility;
        public SkillDef receivedSpecial;
        /// <summary>
        /// Update clears this on the authority once lastSkillRecievedTimer counts down to zero.
        /// </summary>
        public SkillDef lastSkillUsed;
        public float lastSkillRecievedTimer;

        public bool primaryRecievedOneStockFromFuelBurn;
        public bool secondaryRecievedOneStockFromFuelBurn;
        public bool utilityRecievedOneStockFromFuelBurn;
        public bool specialRecievedOneStockFromFuelBurn;

        public EntityStateMachine tankStateMachine;
        /// <summary>
        /// Update runs Stunt only when this "XTRA" machine is missing, so flip stunts apply only to
        /// bodies that lack it.
        /// </summary>
        public EntityStateMachine xtraTankStateMachine;
        
        public StuntMove stunt;
        private float baseStuntWaitTime = 0.5f;
        public float currentStuntWaitTime = 0f;

        /// <summary>
        /// Lifecycle: None becomes Flip once pitch passes 175 degrees. Flip becomes Flip_Success or
        /// Flip_Failed on touchdown. Either result goes back to None after the wait, but only once
        /// the tank is grounded.
        /// </summary>
        public enum StuntMove
        {
            None,
            Flip,
            Flip_Success,
            Flip_Failed
        }
        /// <summary>
        /// Degree limits compared against the absolute pitch and roll. A flip succeeds only if
        /// |pitch| is under 50 at touchdown. Fall damage is ignored in the air only while |pitch|
        /// stays under 80.
        /// </summary>
        public float warningLimitAngle = 50f;
        public float criticalLimitAngle = 80f;
        public float currentPitchAngle;
        public float currentRollAngle;

        /// <summary>
        /// Start copies the body flags into both fields. While the stunt is None, Stunt writes
        /// storedFlags back every frame. That undoes the IgnoreFallDamage flag added during a flip,
        /// and it also overwrites any other flag change made while no stunt is active.
        /// </summary>
        public CharacterBody.BodyFlags baseFlags;
        public CharacterBody.BodyFlags storedFlags;

        #region Shotgun Variables
        /// <summary>
        /// Shown as the SHOTGUN bar when primary variant 1 is selected.
        /// </summary>
        public float shotgunReloadTime;
        #endregion
        #region Howitzer Variables
        /// <summary>
        /// Skill_Howitzer turns the HOWITZER bar green once this reaches 1.
        /// </summary>
        public float howitzerCharge = 0f;
        #endregion
        #region Minigun Variables
        /// <summary>
        /// Heat from 0 to 1, clamped each frame in Skill_Minigun. This class only lowers it, and it
        /// reaches the Overheated state at 1.
        /// </summary>
        public float minigunHeatLevel = 0f;
        public bool minigun_BeginCooldown;
        public bool minigun_Overheated;
        /// <summary>
        /// Degrees the barrel is rotated about its local z axis each frame. The value is not scaled
        /// by frame time.
        /// </summary>
        public float minigun_barrelSpinSpeed;
        #endregion
        #region Celestial Cannon Variables
        /// <summary>
        /// Shown as the CELESTIAL CANNON CHARGE bar for secondary variant 9.
        /// </summary>
        public float celestialCharge = 0f;
        public GameObject celestialChargeBar;
        public float celestialOverCharge = 0f;
        public GameObject celestialOverChargeBar;
        #endregion
        #region Obliterator Variables

        /// <summary>
        /// Its currentCharge is shown as the OBLITERATOR bar for secondary variant 10.
        /// </summary>
        public ObliteratorCannonSkill obliteratorCannon;

        [System.Serializable]
        public class ObliteratorCannonSkill
        {
            public GameObject chargeBar;
            public float currentCharge;
            public readonly float baseAbilityDisabledTime = 4f;
            public float currentAbilityDisabledTime;
            public bool disableAllSkills;
            public ObliteratorCannonSkill() { }
        }
        #endregion

        #region XTRA Variables

        #region Duo Cannon Variables
        /// <summary>
        /// Seconds of accumulated time after which Skill_DuoCannon clears
        /// duoCannon_ReducedChargeTime.
        /// </summary>
        private float duoCannon_baseResetTimer = 2f;
        public bool duoCannon_ReducedChargeTime;
        public float duoCannon_currentResetTimer;
        /// <summary>
        /// Shown as the DUOCANNON bar for XTRA secondary variant 3.
        /// </summary>
        public float duoCannon_gaugeValue;
        #endregion

        #region Gigantic Cannon Variables
        public float bigBadCannon_currentCharges;
        public float bigBadCannon_newProjectileDamageCoefficient;
        public float bigBadCannon_newProjectileBlastRadius = 1;
        public float bigBadCannon_newProjectileSpeed;
        /// <summary>
        /// Shown as the GIGACANNON bar for XTRA secondary variant 5.
        /// </summary>
        public float bigBadCannon_chargeGauge;
        #endregion

        #region Blasticular Variables
        /// <summary>
        /// Heat from 0 to 1 for the BLASTICULAR bar. Skill_Blasticular lowers and clamps it, and
        /// sets blasticularOverheated when it reaches 1.
        /// </summary>
        public float blasticularHeatLevel = 0f;
        public bool blasticularOverheated;
        public bool blasticularBeginCooldown;
        #endregion

        public GameObject rammedVictim;

        public bool missleLauncherAiming;
        public bool missleLauncherFired;

        public bool sd_suicide;

        public bool PA_overclockLaunched = false;

        public int powerCycleMode;

        /// <summary>
        /// Speed increase based on special variant chosen.
        /// </summary>
        public float speedBonus = 0f;
        /// <summary>
        /// Jump Power increase based on special variant chosen.
        /// </summary>
        public float jumpPowerBonus = 0f;
        /// <summary>
        /// Armor increase based on special variant chosen.
        /// </summary>
        public float armorBonus = 0f;
        /// <summary>
        /// Attack Speed increase based on special variant chosen.
        /// </summary>
        public float attackSpeedBonus = 0f;
        /// <summary>
        /// Thrust power increase based on special variant chosen
        /// </summary>
        public float thrustPowerBonus = 0f;
        /// <summary>
        /// Hover Power increase based on special variant chosen
        /// </summary>
        public float hoverPowerBonus = 0f;
        /// <summary>
        /// Acceleration increase based on special variant chosen.
        /// </summary>
        public float accelerationBonus = 0f;
        /// <summary>
        /// Traverse Speed increase based on special variant chosen.
        /// </summary>
        public float traverseSpeedBonus = 0f;

        // Vector3s
        // velocity
        public Vector3 networkVelocity;
        /// <summary>
        /// Derived from the position change per physics step. It starts from previousPosition,
        /// which is zero, so the first FixedUpdate yields the tank's whole position divided by the
        /// step time.
        /// </summary>
        public Vector3 generatedVelocity;
        private Vector3 previousPosition;
        /// <summary>
        /// Sampled in LateUpdate from the motor.
        /// </summary>
        public Vector3 physicsVelocity;
        /// <summary>
        /// Components of generatedVelocity along ROOT's right, up and forward axes, written by
        /// UpdateVelocityValues.
        /// </summary>
        public float forwardVelocity;
        public float sidewaysVelocity;
        public float verticalVelocity;
        // rotation
        public float yAngularVelocity;
        private float previousYAngle;

        public Transform root;

        /// <summary>
        /// The motor's air control as captured in Start. Update restores it whenever the tank is
        /// grounded and sets air control to zero while airborne.
        /// </summary>
        private float previousAirControlValue = 0f;

        public Vector3 lerpedMoveVector;

        public Vector3 newRootRotation;

        public Quaternion groundRotation;

        public Vector3 groundMoveVector;

        public Vector3 flailRotation;

        public float weightRatio;
        public float powerToWeightRatio;
        /// <summary>
        /// How much rammed damage will increase with max velocity applied (velocity power is 1f)
        /// </summary>
        public float ramDamageBonus;

        public float damageTaken;

        /// <summary>
        /// The motor's velocity, sampled each physics step.
        /// </summary>
        public Vector3 groundVelocity;

        public Vector3 previousVelocity;
        public Vector3 previousMoveDirection;

        public bool stopMovementControls;

        public bool disableOriginalSkills = false;

        public GameObject summonedShield;

        /// <summary>
        /// Divided by the active turret's roundsInterReload to fill the TurretWithRounds bar.
        /// </summary>
        public float currentInterclipReloadTime;
        /// <summary>
        /// Added to the vertical model offset that LateUpdate applies on the XTRA body.
        /// </summary>
        public float customModelYOffset;
        public float baseAttackSpeed;
        public float totalWeight;

        #endregion
        /// <summary>
        /// Null is treated as player control. It gates the ExtraLife grant, the summon subscription
        /// and the fuel bar blink.
        /// </summary>
        [CanBeNull]
        public BaseAI ai;

        /// <summary>
        /// Start fills this with the active point identifiers only, and FindMuzzle searches it.
        /// </summary>
        public PointIdentifier[] pointIdentifiers;

        #region Functions
        /// <summary>
        /// Collects components early and queues the Normal state so the Tank machine has a starting
        /// state. handler is read from VisualRuntime, so that component must be on the same object.
        /// </summary>
        private void Awake()
        {
            config = GetComponent<TankConfiguration>();
            fuel = GetComponent<TankFuel>();
            input = GetComponent<InputBankTest>();
            body = GetComponent<CharacterBody>();
            healthComponent = GetComponent<HealthComponent>();
            motor = GetComponent<CharacterMotor>();
            kinMotor = GetComponent<KinematicCharacterController.KinematicCharacterMotor>();
            visual = GetComponent<VisualRuntime>();
            sound = GetComponent<SoundRuntime>();

            tankStateMachine = EntityStateMachine.FindByCustomName(gameObject, "Tank");
            tankStateMachine.SetNextState(new States.Tank.Normal());
            handler = visual.handler;
        }

        /// <summary>
        /// Collects components again and caches everything Update relies on. This assumes the body
        /// has a master, a model locator whose model has a ChildLocator with a "ROOT" child, and
        /// all four skill slots filled.
        /// </summary>
        private void Start()
        {
            config = GetComponent<TankConfiguration>();
            fuel = GetComponent<TankFuel>();
            input = GetComponent<InputBankTest>();
            body = GetComponent<CharacterBody>();
            healthComponent = GetComponent<HealthComponent>();
            motor = GetComponent<CharacterMotor>();
            visual = GetComponent<VisualRuntime>();
            color = GetComponent<ColorRuntime>();
            sound = GetComponent<SoundRuntime>();

            master = body.master;

            // Snapshot taken before any stunt can change the flags, so Stunt has a baseline to
            // restore.
            baseFlags = body.bodyFlags;
            storedFlags = body.bodyFlags;

            newMoveSpeed = body.baseMoveSpeed;

            tankStateMachine = EntityStateMachine.FindByCustomName(gameObject, "Tank");
            tankStateMachine.SetNextState(new States.Tank.Normal());
            xtraTankStateMachine = EntityStateMachine.FindByCustomName(gameObject, "XTRA");

            mLocator = body.modelLocator;
            cLocator = mLocator.modelTransform.GetComponent<ChildLocator>();
            sLocator = body.skillLocator;

            loadout = master.loadout;

            receivedPrimary = sLocator.primary.skillDef;
            receivedSecondary = sLocator.secondary.skillDef;
            receivedUtility = sLocator.utility.skillDef;
            receivedSpecial = sLocator.special.skillDef;

            previousAirControlValue = motor.airControl;

            // ROOT's axes are the reference frame for pitch, roll and the velocity components.
            root = mLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ROOT");

            // Runs only for the basic tank body with special variant 3, on the server, for a
            // player-controlled tank. It grants ExtraLife on first spawn, and when cheese is set
            // it subscribes to summons. Start does the subscribing because OnEnable's matching
            // branch requires loadout, which is assigned here.
            if (loadout != null)
            {
                if (body.bodyIndex == Helpers.TankBodyIndex())
                {
                    if (loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.specialRowId) == 3)
                    {
                        if (NetworkServer.active)
                        {
                            if (ai == null)
                            {
                                TryGrantItemOnSpawn(RoR2Content.Items.ExtraLife);
                                if (cheese != null) MasterSummon.onServerMasterSummonGlobal += Skill_SelfDestruct_OnServerMasterSummonGlobal;
                            }
                        }
                    }
                }
            }

            // Snapshot of the identifiers active at Start. Parts activated later are not added.
            pointIdentifiers = handler.pointIdentifiers.Where(p => p.gameObject.activeInHierarchy).ToArray();
            // The overrides are computed once, 0.1 s after Start. Within this class nothing
            // recomputes them when the turret's perks change later.
            StartCoroutine(SetCooldownOverrides());
        }

        IEnumerator SetCooldownOverrides()
        {
            // dirty fix to adaptation of cooldown overriding on the primary skill
            yield return new WaitForSeconds(0.1f);
            SetSkillCooldownOverrides();
        }

        /// <summary>
        /// Each slot begins at its baseRechargeInterval, and every matching perk on the active
        /// turret adds base × bonus%. For example, a base of 4 s with one CooldownMulti perk of
        /// bonus -25 gives 4 − 1 = 3 s. Two such perks give 2 s, because each perk is measured
        /// against the base and they do not compound.
        /// </summary>
        void SetSkillCooldownOverrides()
        {
            if (!body || !body.skillLocator || !config) return;

            var primaryCooldown = body.skillLocator.primary.baseRechargeInterval;
            var secondaryCooldown = body.skillLocator.secondary.baseRechargeInterval;
            var utilityCooldown = body.skillLocator.utility.baseRechargeInterval;
            var specialCooldown = body.skillLocator.special.baseRechargeInterval;

            if (config.currentActiveTurret)
            {
                // GetComponentsInChildren with no arguments skips inactive children, so perks on
                // disabled parts are ignored.
                Perk[] perks = config.currentActiveTurret.GetComponentsInChildren<Perk>();
                foreach (var perk in perks)
                {
                    if (perk == null)
                    {
                        continue;
                    }

                    switch (perk.statToModify)
                    {
                        case Perk.ModStat.CooldownMulti:
                            primaryCooldown += CalculateCooldownBasedOnPerk(body.skillLocator.primary.baseRechargeInterval, perk.bonus);
                            secondaryCooldown += CalculateCooldownBasedOnPerk(body.skillLocator.secondary.baseRechargeInterval, perk.bonus);
                            utilityCooldown += CalculateCooldownBasedOnPerk(body.skillLocator.utility.baseRechargeInterval, perk.bonus);
                            specialCooldown += CalculateCooldownBasedOnPerk(body.skillLocator.special.baseRechargeInterval, perk.bonus);
                            break;
                        case Perk.ModStat.CooldownPrimaryMulti:
                            primaryCooldown += CalculateCooldownBasedOnPerk(body.skillLocator.primary.baseRechargeInterval, perk.bonus);
                            break;
                        case Perk.ModStat.CooldownSecondaryMulti:
                            secondaryCooldown += CalculateCooldownBasedOnPerk(body.skillLocator.secondary.baseRechargeInterval, perk.bonus);
                            break;
                        case Perk.ModStat.CooldownUtilityMulti:
                            utilityCooldown += CalculateCooldownBasedOnPerk(body.skillLocator.utility.baseRechargeInterval, perk.bonus);
                            break;
                        case Perk.ModStat.CooldownSpecialMulti:
                            specialCooldown += CalculateCooldownBasedOnPerk(body.skillLocator.special.baseRechargeInterval, perk.bonus);
                            break;
                        default:
                            break;
                    }
                }
            }

            body.skillLocator.primary.cooldownOverride = primaryCooldown;
            body.skillLocator.secondary.cooldownOverride = secondaryCooldown;
            body.skillLocator.utility.cooldownOverride = utilityCooldown;
            body.skillLocator.special.cooldownOverride = specialCooldown;
        }
        /// <summary>
        /// bonus is a percentage of the base cooldown. A bonus of 20 on a 5 s base returns 1 s, and
        /// the caller adds it, so negative bonuses shorten the cooldown.
        /// </summary>
        float CalculateCooldownBasedOnPerk(float baseCooldown, float bonus)
        {
            return baseCooldown * (bonus * 0.01f);
        }
        /// <summary>
        /// Hooked to onRecalculateStats, so the configuration stats are reapplied after every stat
        /// recalculation.
        /// </summary>
        void ReapplyConfigValues(CharacterBody characterBody)
        {
            if (!config || !characterBody) return;

            config.ReapplyCharacterStats(this);
        }

        /// <summary>
        /// The summon subscription below uses the same conditions as the removal in OnDisable. If
        /// ai or cheese change in between, the removal is skipped.
        /// </summary>
        private void OnEnable()
        {
            if (loadout != null)
            {
                if (body.bodyIndex == Helpers.TankBodyIndex())
                {
                    if (loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.specialRowId) == 3)
                    {
                        if (NetworkServer.active)
                        {
                            if (ai == null)
                            {
                                if (cheese != null)
                                {
                                    MasterSummon.onServerMasterSummonGlobal += Skill_SelfDestruct_OnServerMasterSummonGlobal;
                                }
                            }
                        }
                    }
                }
            }

            // Paired with the removal in OnDisable so the handler is not left on a disabled body.
            body.onRecalculateStats += ReapplyConfigValues;
        }

        /// <summary>
        /// Removes the summon and stat handlers and destroys the crosshair along with its charge
        /// bars.
        /// </summary>
        private void OnDisable()
        {
            if (loadout != null)
            {
                if (body.bodyIndex == Helpers.TankBodyIndex())
                {
                    if (loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.specialRowId) == 3)
                    {
                        if (NetworkServer.active)
                        {
                            if (ai == null)
                            {
                                if (cheese != null)
                                {
                                    MasterSummon.onServerMasterSummonGlobal -= Skill_SelfDestruct_OnServerMasterSummonGlobal;
                                }
                            }
                        }
                    }
                }
            }

            if (crosshair)
            {
                crosshair.DestroyAndClearChargeBars();
                Destroy(crosshair.gameObject);
            }

            body.onRecalculateStats -= ReapplyConfigValues;
        }

        /// <summary>
        /// Order matters within a frame. Skill upkeep and the HUD run first, then velocity, then
        /// the pitch and roll meters, and Stunt then reads the meters computed this frame.
        /// </summary>
        private void Update()
        {
            UpdateInstances();
            UpdateVelocityValues();
            UpdateMeters();

            if (xtraTankStateMachine == null) Stunt();

            if (body.hasEffectiveAuthority && !RoR2.UI.PauseScreenController.paused)
            {
                // Passing true transmits the horn sound to the other clients.
                if(Config.GetKeyInput(Config.hornKey))
                {
                    EffectManager.SimpleSoundEffect(sound.horn.index, gameObject.transform.position, true);
                }

                // Air control is zeroed while airborne and restored from the value captured at
                // Start on landing.
                if (motor.isGrounded)
                {
                    motor.airControl = previousAirControlValue;
                }
                else
                {
                    motor.airControl = 0f;
                }

                // Expires lastSkillUsed. The timer is clamped to 0 when it runs out.
                if(lastSkillUsed != null)
                {
                    lastSkillRecievedTimer -= Time.deltaTime;
                    if (lastSkillRecievedTimer <= 0)
                    {
                        lastSkillUsed = null;
                        lastSkillRecievedTimer = 0;
                    }
                }
            }

            if (body.hasEffectiveAuthority)
            {
                // Only the authority has the real motor velocity, so only it updates
                // networkVelocity.
                networkVelocity = motor.velocity;
            }

            if (crosshair)
            {
                // The gauge config toggles the whole crosshair, and SetActive is called only when
                // the state actually changes.
                if(Config.showGauges.Value)
                {
                    if(!crosshair.gameObject.activeSelf)
                    {
                        crosshair.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (crosshair.gameObject.activeSelf)
                    {
                        crosshair.gameObject.SetActive(false);
                    }
                }

                // Destroy is deferred to the end of the frame, so the charge bar tint below still
                // runs this frame. The crosshair reads as missing from the next frame on.
                if (!body.healthComponent.alive) Destroy(crosshair.gameObject);

                if (color)
                {
                    foreach (var chargeBar in crosshair.chargeBars)
                    {
                        if (chargeBar != null)
                        {
                            // Adding Color.black × 2 raises only alpha by 2. For example, a glow
                            // of (0.2, 0.5, 1, 1) becomes (0.2, 0.5, 1, 3).
                            chargeBar.startColor = color.currentGlowColor + (Color.black * 2);
                            chargeBar.ring.color = color.currentGlowColor;
                        }
                    }
                }
            }

            if (cheese != null)
            {
                // When the tank has AI, the fuel bar is missing or this instance lacks authority,
                // the fuel bar reference is cleared and the blink stops driving it.
                if (ai == null && cheese.fuelBarImage && cheese.netIdentity.hasAuthority)
                {
                    if (blinkTime > 0)
                    {
                        blinkTime -= Time.deltaTime;
                        // Fades from the blink colour back to the fuel colour as blinkTime falls.
                        // For example, 0.5 s into a blink the bar sits halfway between the two.
                        cheese.fuelBarImage.color = Color.Lerp(Colors.fuelColor, blinkColor, blinkTime);
                    }
                    // This is a separate check, not an else, so the frame on which the countdown
                    // crosses zero also snaps the bar to the fuel colour.
                    if (blinkTime <= 0)
                    {
                        cheese.fuelBarImage.color = Colors.fuelColor;
                        blinkTime = 0;
                    }
                }
                else
                {
                    cheese.fuelBarImage = null;
                }
            }
        }

        /// <summary>
        /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so both rates here are per
        /// physics step.
        /// </summary>
        private void FixedUpdate()
        {
            // generates velocity automatically in instances with no velocity (such as ai)
            generatedVelocity = (transform.position - previousPosition) / Time.deltaTime;
            previousPosition = transform.position;

            // DeltaAngle wraps the change, so going from 359 to 1 degree counts as +2 degrees, not
            // −358.
            yAngularVelocity = Mathf.DeltaAngle(previousYAngle, transform.localEulerAngles.y) / Time.deltaTime * Mathf.Deg2Rad;
            previousYAngle = transform.localEulerAngles.y;

            groundVelocity = motor.velocity;
        }

        private void LateUpdate()
        {
            // ai sometimes has no velocity, so this has to be calculated later
            physicsVelocity = motor.velocity;

            // XTRA body only. The model sits at the capsule position, lowered by half of the
            // larger capsule dimension plus 0.1 and raised by customModelYOffset. For example, a
            // radius of 1 and height of 3 lower it by 1.6. The model is then tilted to the
            // smoothed ground normal.
            if(body.bodyIndex == Helpers.XtraTankBodyIndex())
            {
                Vector3 offsetVector3 = Vector3.zero;
                float largestDimensionCapsule = Mathf.Max(kinMotor.Capsule.radius, kinMotor.Capsule.height);
                offsetVector3 = new Vector3(0.0f, -largestDimensionCapsule / 2 - 0.1f, 0.0f) + new Vector3(0f, customModelYOffset, 0f);
                Vector3 position = kinMotor.Capsule.transform.position;
                Quaternion rotation = mLocator.modelParentTransform.rotation;
                mLocator.UpdateTargetNormal();
                mLocator.SmoothNormals(Time.deltaTime);
                Quaternion modelRotation = Quaternion.FromToRotation(Vector3.up, mLocator.currentNormal) * rotation;
                mLocator.modelTransform.SetPositionAndRotation(position + offsetVector3, modelRotation);
            }

            if (mLocator)
            {
                // Keeps the sprint damage display on the front of the current hull, pushed forward
                // by one capsule radius.
                if (mLocator.modelTransform.Find("SprintDamageAttachmentDisplay"))
                {
                    Transform t = mLocator.modelTransform.Find("SprintDamageAttachmentDisplay");

                    if (config.GetCurrentHull())
                    {
                        t.transform.forward = config.GetCurrentHull().transform.forward;
                        t.transform.position = config.GetCurrentHull().transform.position + config.GetCurrentHull().transform.forward * kinMotor.CapsuleRadius;
                    }
                }
            }
        }

        /// <summary>
        /// A TANKDOZER hull cancels any hit whose position lies within 40 degrees of the hull's
        /// forward direction, measured from the tank's centre. A hit with no attacker is never
        /// blocked. The blocking sound depends on size: with 500 full combined health the threshold
        /// is 15, so a 12 damage hit plays the small sound and a 40 damage hit plays the large one.
        /// </summary>
        public void OnIncomingDamageServer(DamageInfo damageInfo)
        {
            if (config.mesh.currentActiveHull.name == "TANKDOZER")
            {
                if (damageInfo.attacker)
                {
                    float plowAngle = 40f;
                    Vector3 direction = config.mesh.currentActiveHull.transform.forward;
                    float attackerAngle = Vector3.Angle((damageInfo.attacker.transform.position - transform.position).normalized, direction);
                    float hitAngle = Vector3.Angle((damageInfo.position - transform.position).normalized, direction);
                    if (hitAngle < plowAngle)
                    {
                        var smallHitDamage = body.healthComponent.fullCombinedHealth * 0.03f;
                        if (damageInfo.damage <= smallHitDamage)
                        {
                            EffectManager.SimpleSoundEffect(Sounds.tankDozerPlowSmallSound.index, transform.position, true);
                        }
                        else
                        {
                            EffectManager.SimpleSoundEffect(Sounds.tankDozerPlowLargeSound.index, transform.position, true);
                        }
                        // Zeroing the damage and setting rejected together make the health
                        // component discard the hit.
                        damageInfo.damage = 0f;
                        damageInfo.rejected = true;
                    }
                }
            }
        }

        public void OnDamageDealtServer(DamageReport damageReport)
        {
        }

        /// <summary>
        /// Applies only while in Flight. A single hit from an attacker that deals more than 10% of
        /// full combined health stops the thruster effects and sound. With 600 health, that means
        /// more than 60 damage. The switch to ControlLoss happens only where this instance has
        /// effective authority.
        /// </summary>
        public void OnTakeDamageServer(DamageReport damageReport)
        {
            var maxHealth = healthComponent.fullCombinedHealth;

            if (IsInFlight())
            {
                if (damageReport.damageDealt > maxHealth * 0.1f)
                {
                    if (damageReport.attacker != null)
                    {
                        visual.ThrusterEffects(false, false, 1f, false);
                        sound.PerformThrusterLoopSound(false);
                        if (body.hasEffectiveAuthority) tankStateMachine.SetNextState(new States.Tank.ControlLoss());
                    }
                }
            }
            else return;
        }

        #region Fuel State Controller
        /// <summary>
        /// Returns a reference to TankFuel's field, so callers such as ReduceFuel and AddFuel
        /// change the stored amount directly.
        /// </summary>
        public ref float CurrentFuel() { return ref fuel.currentFuelAmount; }
        public float GetNewFuelAmount() { return fuel.newFuelAmount; }
        public void SetNewFuelAmount(float amount) { fuel.newFuelAmount = amount; }

        public float GetBaseFuelAmount() { return fuel.baseFuelAmount; }

        public float GetBaseFuelRechargeRate() { return fuel.baseFuelRechargeRate; }
        public void SetNewFuelRechargeRate(float amount) { fuel.newFuelRechargeRate = amount; }

        public float GetBaseFuelDelayRechargeTime() { return fuel.baseDelayRechargeTime; }
        public void SetNewFuelDelayRechargeTime(float amount) { fuel.newDelayRechargeTime = amount; }

        public float GetNewJumpFuelConsumption() { return fuel.newJumpFuelConsumption; }

        /// <summary>
        /// Checks without deducting anything, and blinks the bar red on failure. Having exactly the
        /// required amount passes, for example 10 against 10.
        /// </summary>
        public bool HasSufficientFuel(float fuelRequirements)
        {
            bool check = false;
            if (CurrentFuel() >= fuelRequirements)
            {
                check = true;
            }
            else
            {
                BlinkFuel(Color.red);
            }
            return check;
        }

        /// <summary>
        /// Deducts only when the full amount is available. An exact match leaves 0 and returns
        /// true, and a shortfall leaves fuel untouched and blinks red. A negative consumption value
        /// would add fuel.
        /// </summary>
        public bool ReduceFuel(float consumption)
        {
            bool check = false;
            if (consumption > CurrentFuel())
            {
                BlinkFuel(Color.red);
            }
            else
            {
                CurrentFuel() -= consumption;
                check = true;
            }
            return check;
        }

        /// <summary>
        /// Both branches add the full gain with no cap, so fuel can exceed newFuelAmount. Only the
        /// blink colour differs: green below capacity and yellow at or above it. For example, with
        /// capacity 100, current 90 and gain 50, fuel ends at 140 with a green blink.
        /// </summary>
        public void AddFuel(float gain)
        {
            if(CurrentFuel() < GetNewFuelAmount())
            {
                CurrentFuel() += gain;
                BlinkFuel(Color.green);
            }
            else if (CurrentFuel() >= GetNewFuelAmount())
            {
                CurrentFuel() += gain;
                BlinkFuel(Color.yellow);
            }
        }

        /// <summary>
        /// Restarts the one-second blink, replacing any blink already in progress.
        /// </summary>
        private void BlinkFuel(Color color)
        {
            blinkTime = 1f;
            blinkColor = color;
        }

        public bool IsFuelEmpty()
        {
            bool check = false;
            if (CurrentFuel() <= 0)
            {
                check = true;
            }
            return check;
        }

        public float GetFuelBurnRate() { return fuel.currentBurnRate; }

        public float GetFuelBurnedAmount() { return fuel.fuelBurned; }

        public void ResetFuelBurnedAmount() { fuel.ResetFuelBurnedAmount(); }
        #endregion

        #region State Controller (No Input)
        /// <summary>
        /// True only outside InAir, Flight, Crash and CrashRecover. Each check compares exact
        /// types, so subclasses of those states would count as normal.
        /// </summary>
        public bool IsStateNormal()
        {
            var check = false;
            if (IsNotInAir() && IsNotInFlight() && IsNotCrashedEntirely()) check = true;
            return check;
        }

        public bool IsNotInAir()
        {
            var check = false;
            if(tankStateMachine.state.GetType() != typeof(States.Tank.InAir)) check = true;
            return check;
        }

        /// <summary>
        /// Returns true exactly when the state is Crash or CrashRecover. Neither of those types is
        /// ControlLoss, so the second test never changes the result.
        /// </summary>
        public bool isNotFlailing()
        {
            var check = false;
            if (!IsNotCrashedEntirely() && tankStateMachine.state.GetType() != typeof(States.Tank.ControlLoss)) check = true;
            return check;
        }

        public bool IsNotCrashedEntirely()
        {
            var check = false;
            if (tankStateMachine.state.GetType() != typeof(States.Tank.Crash) && tankStateMachine.state.GetType() != typeof(States.Tank.CrashRecover)) check = true;
            return check;
        }

        /// <summary>
        /// Unlike IsNotCrashedEntirely, this treats CrashRecover as not crashed.
        /// </summary>
        public bool IsNotCrashed()
        {
            var check = false;
            if (tankStateMachine.state.GetType() != typeof(States.Tank.Crash)) check = true;
            return check;
        }

        public bool IsNotInFlight()
        {
            var check = false;
            if (tankStateMachine.state.GetType() != typeof(States.Tank.Flight)) check = true;
            return check;
        }

        public bool IsInFlight()
        {
            var check = false;
            if (tankStateMachine.state.GetType() == typeof(States.Tank.Flight)) check = true;
            return check;
        }
        #endregion

        /// <summary>
        /// Decides the outcome of a flip. On touchdown from Flip it checks the crash state and
        /// pitch. While airborne in Flip it toggles fall damage immunity by pitch. After a result
        /// it waits, then returns to None.
        /// </summary>
        private void Stunt()
        {
            // With pitch computed in UpdateMeters, a value beyond 175 degrees means the tank has
            // turned nearly upside down end over end, for example 180 when fully inverted.
            if(Mathf.Abs(currentPitchAngle) > 175)
            {
                SetStuntToFlip();
            }

            if (stunt == StuntMove.Flip)
            {
                if(motor.isGrounded)
                {
                    // The landing rewards take 5 s off all skill cooldowns and add half the fuel
                    // capacity, for example 50 with a capacity of 100. The server also grants a 2
                    // s CloakSpeed buff, and the authority plays the success sound. AddFuel runs
                    // on every instance that reaches this point.
                    if(IsNotCrashedEntirely() && !IsFailedToStunt() && Mathf.Abs(currentPitchAngle) < warningLimitAngle)
                    {
                        ReduceAllSkillCooldowns(5f);
                        AddFuel(GetNewFuelAmount() / 2);
                        if(NetworkServer.active) body.AddTimedBuff(RoR2Content.Buffs.CloakSpeed, 2.0f);
                        if (body.hasEffectiveAuthority) Util.PlaySound("Play_StuntSuccessSound", gameObject);
                        SetStuntToSuccess(StuntMove.Flip_Success);
                    }
                    else
                    {
                        SetStuntToFailed(StuntMove.Flip_Failed);
                    }
                }
                else
                {
                    // Fall damage immunity is held only while |pitch| is under the critical 80
                    // degrees, and it is cleared again as soon as pitch exceeds that.
                    if (Mathf.Abs(currentPitchAngle) < criticalLimitAngle)
                    {
                        body.bodyFlags |= CharacterBody.BodyFlags.IgnoreFallDamage;
                    }
                    else
                    {
                        body.bodyFlags &= ~CharacterBody.BodyFlags.IgnoreFallDamage;
                    }
                }
            }

            if (stunt == StuntMove.None)
            {
                body.bodyFlags = storedFlags;
            }

            // After the 0.5 s wait the stunt resets only on the ground. While airborne the timer
            // stays at 0 and the check repeats each frame.
            if (IsFailedToStunt() || IsStuntSuccess())
            {
                currentStuntWaitTime -= Time.deltaTime;
                if (currentStuntWaitTime <= 0)
                {
                    if(motor.isGrounded)
                    {
                        SetStuntToNone();
                    }
                    currentStuntWaitTime = 0f;
                }
            }
        }

        /// <summary>
        /// Used as the flip reward. Every skill slot has the given seconds taken off its cooldown.
        /// </summary>
        private void ReduceAllSkillCooldowns(float seconds)
        {
            sLocator.DeductCooldownFromAllSkillsAuthority(seconds);
        }

        private void SetStuntToNone()
        {
            stunt = StuntMove.None;
        }

        /// <summary>
        /// Both result setters start the same 0.5 s wait that Stunt counts down.
        /// </summary>
        private void SetStuntToFailed(StuntMove stunt)
        {
            currentStuntWaitTime = baseStuntWaitTime;
            this.stunt = stunt;
        }

        private void SetStuntToSuccess(StuntMove stunt)
        {
            currentStuntWaitTime = baseStuntWaitTime;
            this.stunt = stunt;
        }

        private void SetStuntToFlip()
        {
            if(CanStunt())
            {
                stunt = StuntMove.Flip;
            }
        }

        private bool IsFailedToStunt()
        {
            bool check = false;
            if (stunt == StuntMove.Flip_Failed) check = true;
            return check;
        }

        public bool IsStuntSuccess()
        {
            bool check = false;
            if(stunt == StuntMove.Flip_Success) check = true;
            return check;
        }

        /// <summary>
        /// Requires the None state, and a failed flip already fails that check. A new flip can only
        /// begin after the previous result has been reset.
        /// </summary>
        private bool CanStunt()
        {
            bool check = false;
            if (!IsFailedToStunt() && stunt == StuntMove.None)
            {
                check = true;
            }
            return check;
        }

        /// <summary>
        /// Pitch projects ROOT's forward onto the plane across its right axis and measures from
        /// world up. A level tank gives 0 and a 30 degree nose-up gives +30. Because SignedAngle
        /// returns −180 to 180, pitch ranges from −90 to 270. Roll works the same way with the
        /// right and forward axes and is 0 when level.
        /// </summary>
        private void UpdateMeters()
        {
            Vector3 directionPitch = Vector3.ProjectOnPlane(root.forward, root.right);
            float actualPitch = Vector3.SignedAngle(Vector3.up, directionPitch, root.right) - 90f;

            currentPitchAngle = -actualPitch;

            Vector3 directionRoll = Vector3.ProjectOnPlane(root.right, root.forward);
            float actualRoll = Vector3.SignedAngle(Vector3.up, directionRoll, root.forward) + 90f;

            currentRollAngle = actualRoll;

            if (crosshair)
            {
                if (stunt == StuntMove.None)
                {
                    crosshair.pitchRingColor = Color.white;
                    crosshair.rollRingColor = Color.white;
                }
                if (IsFailedToStunt())
                {
                    if (stunt == StuntMove.Flip_Failed)
                    {
                        // The Lerp weight is the stunt wait, which falls from 0.5 to 0. The ring
                        // therefore starts halfway between white and the result colour and fades
                        // back to white.
                        crosshair.pitchRingColor = Color.Lerp(Color.white, Color.red, currentStuntWaitTime);
                        crosshair.rollRingColor = Color.Lerp(Color.white, Color.red, currentStuntWaitTime);
                    }
                }
                if (IsStuntSuccess())
                {
                    if (stunt == StuntMove.Flip_Success)
                    {
                        crosshair.pitchRingColor = Color.Lerp(Color.white, Color.green, currentStuntWaitTime);
                        crosshair.rollRingColor = Color.Lerp(Color.white, Color.green, currentStuntWaitTime);
                    }
                }

                crosshair.currentPitchAngle = currentPitchAngle;
                crosshair.currentRollAngle = currentRollAngle;
                crosshair.softLimitAngle = warningLimitAngle;
                crosshair.hardLimitAngle = criticalLimitAngle;

                // The tank icons turn yellow beyond 50 degrees and red beyond 80 degrees of
                // absolute pitch or roll.
                crosshair.pitchTankColor = Color.white;
                if (Mathf.Abs(currentPitchAngle) > warningLimitAngle)
                {
                    crosshair.pitchTankColor = Color.yellow;
                }
                if (Mathf.Abs(currentPitchAngle) > criticalLimitAngle)
                {
                    crosshair.pitchTankColor = Color.red;
                }

                crosshair.rollTankColor = Color.white;
                if (Mathf.Abs(currentRollAngle) > warningLimitAngle)
                {
                    crosshair.rollTankColor = Color.yellow;
                }
                if (Mathf.Abs(currentRollAngle) > criticalLimitAngle)
                {
                    crosshair.rollTankColor = Color.red;
                }
            }
        }

        /// <summary>
        /// Runs per-frame skill upkeep by matching substrings of each slot's name token, so more
        /// than one routine can run for one slot. Basic and XTRA bodies use separate token sets.
        /// </summary>
        private void Skills()
        {
            if (sLocator)
            {
                if (body.bodyIndex == Helpers.TankBodyIndex())
                {
                    if (sLocator.primary)
                    {
                        if (sLocator.primary.skillDef.skillNameToken.Contains("MACHINEGUN")) { Skill_MachineGuns(); }
                        if (sLocator.primary.skillDef.skillNameToken.Contains("SHOTGUN")) { Skill_Shotgun(); }
                        if (sLocator.primary.skillDef.skillNameToken.Contains("MICRO_MISSLE")) { Skill_MicroMissileLauncher(); }
                    }

                    if (sLocator.secondary)
                    {
                        if (sLocator.secondary.skillDef.skillNameToken.Contains("HOWITZER")) { Skill_Howitzer(); }
                        if (sLocator.secondary.skillDef.skillNameToken.Contains("MINIGUN")) { Skill_Minigun(); }
                    }

                    if (sLocator.special)
                    {
                        if (sLocator.special.skillDef.skillNameToken.Contains("MINDFIELD")) { Skill_MiniLandmines(); }
                    }
                }

                if (body.bodyIndex == Helpers.XtraTankBodyIndex())
                {
                    if (sLocator.primary)
                    {
                        if (sLocator.primary.skillDef.skillNameToken.Contains("PRIMARY_CALLIOPE")) { Skill_Calliope(); }
                    }

                    if (sLocator.secondary)
                    {
                        if (sLocator.secondary.skillDef.skillNameToken.Contains("SECONDARY_DOUBLEBARREL")) { Skill_DuoCannon(); }
                    }

                    if (sLocator.special)
                    {
                        if (sLocator.special.skillDef.skillNameToken.Contains("BLAST")) { Skill_Blasticular(); }
                    }
                }
            }
        }

        /// <summary>
        /// Projects generatedVelocity onto ROOT's axes. For example, ROOT facing +z with velocity
        /// (0, 0, 10) gives forward 10 and sideways 0.
        /// </summary>
        private void UpdateVelocityValues()
        {
            if (root)
            {
                sidewaysVelocity = Vector3.Dot(root.transform.right, generatedVelocity);
                verticalVelocity = Vector3.Dot(root.transform.up, generatedVelocity);
                forwardVelocity = Vector3.Dot(root.transform.forward, generatedVelocity);
            }
        }

        /// <summary>
        /// The HUD updates only once a crosshair exists. If body or loadout is missing, this frame
        /// is spent fetching it instead of updating the HUD.
        /// </summary>
        private void UpdateInstances()
        {
            if(body != null && visual != null)
            {
                Skills();
            }
            if(crosshair != null)
            {
                if (body != null)
                {
                    if (loadout != null)
                    {
                        UpdateHUD();
                    }
                    else
                    {
                        loadout = master.loadout;
                    }
                }
                else
                {
                    body = GetComponent<CharacterBody>();
                }
            }
        }

        private void Skill_MachineGuns()
        {

        }

        /// <summary>
        /// Once enough fuel has burned, one primary stock is refunded if the slot is not full. The
        /// burned counter resets only when a stock is added, so at full stock it keeps growing and
        /// refunds on the first frame a stock is missing.
        /// </summary>
        private void Skill_Shotgun()
        {
            if (GetFuelBurnedAmount() >= StaticValues.shotgun_AddOneStock_FuelAmount_Requirement)
            {
                if (sLocator.primary.stock < sLocator.primary.maxStock)
                {
                    ResetFuelBurnedAmount();
                    sLocator.primary.AddOneStock();
                }
            }
        }

        /// <summary>
        /// Keeps the launcher's visible missile count equal to the primary skill's stock.
        /// </summary>
        private void Skill_MicroMissileLauncher()
        {
            if (visual)
            {
                if (visual.FindHandler("MicroMissleLauncher", ObjectHandler.SkillType.Primary))
                {
                    Transform target = visual.FindHandler("MicroMissleLauncher", ObjectHandler.SkillType.Primary);
                    if (target.GetComponent<MicroMissileLauncherVisuals>())
                    {
                        MicroMissileLauncherVisuals missileVisuals = target.GetComponent<MicroMissileLauncherVisuals>();

                        missileVisuals.currentMissileCount = sLocator.primary.stock;
                    }
                }
            }
        }

        /// <summary>
        /// The HOWITZER bar turns green once the charge is full and otherwise keeps its start
        /// colour.
        /// </summary>
        private void Skill_Howitzer()
        {
            ChargeBar chargeBar = null;
            if (crosshair)
            {
                chargeBar = crosshair.GetChargeBar("HOWITZER");
            }
            if (chargeBar)
            {
                if (howitzerCharge >= 1) {
                    chargeBar.color = Color.green;
                }
                else
                {
                    chargeBar.color = chargeBar.startColor;
                }
            }
        }

        /// <summary>
        /// Cools the minigun heat and shows it on the MINIGUN bar. Without a barrel the method
        /// returns before any heat logic runs. Normal cooling applies only when
        /// minigun_BeginCooldown is set, and the overheated state cools at the punishment rate
        /// until heat reaches 0.
        /// </summary>
        private void Skill_Minigun()
        {
            if (visual)
            {
                ChargeBar chargeBar = null;
                if (crosshair)
                {
                    chargeBar = crosshair.GetChargeBar("MINIGUN");
                }
                if (visual.minigunBarrel != null)
                {
                    GameObject g = visual.minigunBarrel.gameObject;
                    if(g != null) g.transform.Rotate(new Vector3(0, 0, minigun_barrelSpinSpeed), Space.Self);
                }
                else return;

                if (!minigun_Overheated)
                {
                    if (minigun_BeginCooldown)
                    {
                        minigunHeatLevel -= Time.deltaTime * StaticValues.minigun_Heat_Cooldown_Rate * Skill_Minigun_ItemCooldownRate();
                    }


                    if (minigunHeatLevel >= 1f)
                    {
                        minigun_Overheated = true;
                    }
                    // The bar shifts from its start colour toward red as heat rises. For example,
                    // at 0.5 heat it sits halfway between the two.
                    if (crosshair && chargeBar && body.hasEffectiveAuthority) chargeBar.color = Color.Lerp(chargeBar.startColor, Color.red, minigunHeatLevel);
                }
                else
                {
                    minigunHeatLevel -= Time.deltaTime * StaticValues.minigun_Overheat_Punish_Cooldown_Rate * Skill_Minigun_ItemCooldownRate();
                    if (minigunHeatLevel <= 0) minigun_Overheated = false;
                    // PingPong of time × 5 over 1 repeats every 0.4 s, so an overheated bar
                    // flashes red about 2.5 times per second.
                    if (crosshair && chargeBar && body.hasEffectiveAuthority) chargeBar.color = Color.Lerp(chargeBar.startColor, Color.red, Mathf.PingPong(Time.time * 5f, 1f));
                }

                minigunHeatLevel = Mathf.Clamp(minigunHeatLevel, 0f, 1f);

                if (chargeBar && body.hasEffectiveAuthority) chargeBar.size = minigunHeatLevel;

                visual.MinigunOverheatEffect(minigunHeatLevel);
            }
        }

        /// <summary>
        /// Multiplies the cooling rate, adding a fixed amount per stack of each listed item. For
        /// example, one AlienHead and two Talismans give 1 + 1.5 + 2.6 = 5.1.
        /// </summary>
        private float Skill_Minigun_ItemCooldownRate()
        {
            float cooldownRate = 1;
            cooldownRate += body.inventory.GetItemCount(RoR2Content.Items.AlienHead) * 1.5f;
            cooldownRate += body.inventory.GetItemCount(RoR2Content.Items.LunarBadLuck) * 1.15f;
            cooldownRate += body.inventory.GetItemCount(RoR2Content.Items.Talisman) * 1.3f;
            cooldownRate += body.inventory.GetItemCount(DLC1Content.Items.HalfAttackSpeedHalfCooldowns) * 1.5f;
            return cooldownRate;
        }

        /// <summary>
        /// Refunds special stock from burned fuel in the same way as the shotgun. Max stock is
        /// rebuilt every frame as 6 plus one per stack of each listed item, so two Bandoliers and
        /// one AlienHead give 9.
        /// </summary>
        private void Skill_MiniLandmines()
        {
            if (GetFuelBurnedAmount() >= StaticValues.landmine_Mini_AddOneStock_FuelAmount_Requirement)
            {
                if (sLocator.special.stock < sLocator.special.maxStock)
                {
                    ResetFuelBurnedAmount();
                    sLocator.special.AddOneStock();
                }
            }

            sLocator.special.maxStock = 6;
            sLocator.special.maxStock += body.inventory.GetItemCount(RoR2Content.Items.WardOnLevel);
            sLocator.special.maxStock += body.inventory.GetItemCount(RoR2Content.Items.SecondarySkillMagazine);
            sLocator.special.maxStock += body.inventory.GetItemCount(DLC2Content.Items.LowerPricedChests);
            sLocator.special.maxStock += body.inventory.GetItemCount(RoR2Content.Items.Bandolier);
            sLocator.special.maxStock += body.inventory.GetItemCount(RoR2Content.Items.EquipmentMagazine);
            sLocator.special.maxStock += body.inventory.GetItemCount(RoR2Content.Items.Squid);
            sLocator.special.maxStock += body.inventory.GetItemCount(DLC2Content.Items.BoostAllStats);
            sLocator.special.maxStock += body.inventory.GetItemCount(RoR2Content.Items.AlienHead);
            sLocator.special.maxStock += body.inventory.GetItemCount(DLC1Content.Items.RandomEquipmentTrigger);
            sLocator.special.maxStock += body.inventory.GetItemCount(RoR2Content.Items.BoostEquipmentRecharge);
            sLocator.special.maxStock += body.inventory.GetItemCount(RoR2Content.Items.UtilitySkillMagazine);
            sLocator.special.maxStock += body.inventory.GetItemCount(RoR2Content.Items.ShinyPearl);
            sLocator.special.maxStock += body.inventory.GetItemCount(DLC1Content.Items.EquipmentMagazineVoid);
            sLocator.special.maxStock += body.inventory.GetItemCount(RoR2Content.Items.LunarBadLuck);
            sLocator.special.maxStock += body.inventory.GetItemCount(RoR2Content.Items.AutoCastEquipment);
            sLocator.special.maxStock += body.inventory.GetItemCount(DLC1Content.Items.HalfAttackSpeedHalfCooldowns);
        }

        /// <summary>
        /// Gives ExtraLife to each summon whose leader is this body's master. The ai check tests
        /// this tank's own AI, not the summon's.
        /// </summary>
        private void Skill_SelfDestruct_OnServerMasterSummonGlobal(MasterSummon.MasterSummonReport summonReport)
        {
            if (body.master && body.master == summonReport.leaderMasterInstance)
            {
                CharacterMaster characterMaster = summonReport.summonMasterInstance;
                if (characterMaster)
                {
                    CharacterBody characterBody = characterMaster.GetBody();
                    if (characterBody)
                    {
                        if (ai == null)
                        {
                            characterMaster.inventory.GiveItem(RoR2Content.Items.ExtraLife);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The reduced charge window lasts 2 s of accumulated time and then turns itself off. While
        /// the window is off, the timer is held at 0.
        /// </summary>
        private void Skill_DuoCannon()
        {
            if (duoCannon_ReducedChargeTime)
            {
                duoCannon_currentResetTimer += Time.deltaTime;
                if (duoCannon_currentResetTimer >= duoCannon_baseResetTimer)
                {
                    duoCannon_currentResetTimer = 0f;
                    duoCannon_ReducedChargeTime = false;
                }
            }
            else
            {
                duoCannon_currentResetTimer = 0f;
            }
        }

        /// <summary>
        /// Mirrors the micro missile launcher, showing primary stock on the Calliope's missile
        /// visuals.
        /// </summary>
        private void Skill_Calliope()
        {
            if (visual)
            {
                Transform target = visual.FindHandler("Calliope", ObjectHandler.SkillType.Primary);
                if (target)
                {
                    if (target.GetComponent<MicroMissileLauncherVisuals>())
                    {
                        MicroMissileLauncherVisuals missileVisuals = target.GetComponent<MicroMissileLauncherVisuals>();
                        if (sLocator.primary)
                        {
                            missileVisuals.currentMissileCount = sLocator.primary.stock;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like the minigun heat without the item multiplier and without a barrel
        /// requirement. blasticularBeginCooldown is also cleared once heat falls to 0.
        /// </summary>
        private void Skill_Blasticular()
        {
            if (visual)
            {
                ChargeBar chargeBar = null;
                if (crosshair)
                {
                    chargeBar = crosshair.GetChargeBar("BLASTICULAR");
                }
                if (!blasticularOverheated)
                {
                    if (blasticularBeginCooldown)
                    {
                        blasticularHeatLevel -= Time.deltaTime * StaticValues.blast_CooldownRate;
                    }
                    if (blasticularHeatLevel <= 0f)
                    {
                        blasticularBeginCooldown = false;
                    }

                    if (blasticularHeatLevel >= 1f)
                    {
                        blasticularOverheated = true;
                    }
                    if (crosshair && chargeBar && body.hasEffectiveAuthority) chargeBar.color = Color.Lerp(chargeBar.startColor, Color.red, blasticularHeatLevel);
                }
                else
                {
                    blasticularHeatLevel -= Time.deltaTime * StaticValues.blast_Overheat_Punish_CooldownRate;
                    if (blasticularHeatLevel <= 0) blasticularOverheated = false;
                    if (crosshair && chargeBar && body.hasEffectiveAuthority) chargeBar.color = Color.Lerp(chargeBar.startColor, Color.red, Mathf.PingPong(Time.time * 5f, 1f));
                }

                blasticularHeatLevel = Mathf.Clamp(blasticularHeatLevel, 0f, 1f);

                if (chargeBar && body.hasEffectiveAuthority) chargeBar.size = blasticularHeatLevel;
            }
        }

        /// <summary>
        /// Grants the item only when the master has player stats, its recorded time alive on this
        /// body is not positive, and it holds none of the item. Together these keep the grant to a
        /// fresh spawn.
        /// </summary>
        private void TryGrantItemOnSpawn(ItemDef item)
        {
            if (master)
            {
                if (master.playerStatsComponent)
                {
                    if (!(master.playerStatsComponent.currentStats.GetStatValueDouble(RoR2.Stats.PerBodyStatDef.totalTimeAlive, RoR2.BodyCatalog.GetBodyName(body.bodyIndex)) > 0) && !(master.inventory.GetItemCount(item) > 0))
                    {
                        master.inventory.GiveItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the assigned crosshair. Otherwise it returns a newly constructed TankCrosshair
        /// that is not stored back into the field.
        /// </summary>
        public TankCrosshair GetCrosshair()
        {
            TankCrosshair chair = null;
            if (crosshair)
            {
                chair = crosshair;
            }
            else
            {
                chair = new TankCrosshair();
            }
            return chair;
        }

        /// <summary>
        /// The only place this class assigns the crosshair. Until it is called, the HUD bars, meter
        /// colours and charge bar tinting are all skipped.
        /// </summary>
        public void SetCrosshair(TankCrosshair _crosshair)
        {
            crosshair = _crosshair;
        }

        /// <summary>
        /// Maps loadout variant indices to charge bars. For example, primary variant 1 shows
        /// SHOTGUN with shotgunReloadTime. The bar names must match the GetChargeBar lookups in the
        /// skill methods, such as HOWITZER, MINIGUN and BLASTICULAR, for their recolouring to find
        /// the bar.
        /// </summary>
        private void UpdateHUD()
        {
            if (body.bodyIndex == Helpers.TankBodyIndex())
            {
                int primary = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.primaryRowId);
                int secondary = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.secondaryRowId);

                switch (primary)
                {
                    case 0:
                        break;
                    case 1:
                        crosshair.SetChargeBarUI("SHOTGUN", "", ChargeBar.TargetUI.ThickBar, shotgunReloadTime, ChargeBar.SizeTextDisplayType.Percent);
                        break;
                }

                switch (secondary)
                {
                    case 1:
                        crosshair.SetChargeBarUI("HOWITZER", "", ChargeBar.TargetUI.ThickBar, howitzerCharge, ChargeBar.SizeTextDisplayType.Percent);
                        break;
                    case 5:
                        crosshair.SetChargeBarUI("MINIGUN", "", ChargeBar.TargetUI.ThickBar, minigunHeatLevel, ChargeBar.SizeTextDisplayType.Percent);
                        break;
                    case 9:
                        crosshair.SetChargeBarUI("CELESTIAL CANNON CHARGE", "", ChargeBar.TargetUI.ThickBar, celestialCharge, ChargeBar.SizeTextDisplayType.Percent);
                        break;
                    case 10:
                        crosshair.SetChargeBarUI("OBLITERATOR", "", ChargeBar.TargetUI.ThickBar, obliteratorCannon.currentCharge, ChargeBar.SizeTextDisplayType.Percent);
                        break;
                }
            }
            if (body.bodyIndex == Helpers.XtraTankBodyIndex())
            {
                int secondary = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticLoadouts.secondaryRowId);
                int special = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticLoadouts.specialRowId);

                switch (secondary)
                {
                    case 3:
                        crosshair.SetChargeBarUI("DUOCANNON", "", ChargeBar.TargetUI.ThickBar, duoCannon_gaugeValue, ChargeBar.SizeTextDisplayType.Percent);
                        break;
                    case 5:
                        crosshair.SetChargeBarUI("GIGACANNON", "", ChargeBar.TargetUI.ThickBar, bigBadCannon_chargeGauge, ChargeBar.SizeTextDisplayType.Percent);
                        break;
                }

                switch (special)
                {
                    case 1:
                        crosshair.SetChargeBarUI("BLASTICULAR", "", ChargeBar.TargetUI.ThickBar, blasticularHeatLevel, ChargeBar.SizeTextDisplayType.Percent);
                        break;
                }
                if (config.currentActiveTurret)
                {
                    if (config.currentActiveTurret.hasRounds)
                    {
                        // Shows the reload progress as an absolute ratio. If roundsInterReload is
                        // 0, the float division gives infinity or NaN.
                        crosshair.SetChargeBarUI("TurretWithRounds", "", ChargeBar.TargetUI.ThickBar, Mathf.Abs(currentInterclipReloadTime / config.currentActiveTurret.roundsInterReload), ChargeBar.SizeTextDisplayType.Percent);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the transform of the last active muzzle in pointIdentifiers whose name matches
        /// exactly. With two active "MuzzleLeft" entries, the later one wins.
        /// </summary>
        public Transform FindMuzzle(string muzzle)
        {
            Transform returnResult = null;

            foreach (var item in pointIdentifiers)
            {
                if (item.type != PointIdentifier.PointType.Muzzle)
                {
                    continue;
                }
                if (item.type == PointIdentifier.PointType.Muzzle)
                {
                    if (item.name != muzzle)
                    {
                        continue;
                    }
                    if (!item.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (item.name == muzzle && item.gameObject.activeInHierarchy)
                    {
                        returnResult = item.transform;
                    }
                }
            }

            // With no match, the tank's own transform is returned, so callers never receive null.
            if (returnResult == null) returnResult = transform;

            return returnResult;
        }
        #endregion
    }
}
