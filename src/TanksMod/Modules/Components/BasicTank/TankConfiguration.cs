/*
 * Keeps a tank character's chosen hull, turret, weapons, colors and texture in step across the
 * RoR2 loadout, the MeshRuntime and ColorRuntime model components, and the body's stats. Start
 * gathers sibling components and reads the ids from the master's loadout with GetConfiguration. It
 * then clones the secondary SkillDef and calls SetCharacterConfiguration, which starts a
 * coroutine. That coroutine applies model and colors through SetConfiguration and, a quarter
 * second later, recomputes health, armor, mass, speed, jump, fuel, secondary stock and PowerCycle
 * modifiers in ReapplyCharacterStats. Each frame, Update copies the active hull and turret from
 * MeshRuntime and, when a StatSignBase child exists, fills its bars using the same formulas. The
 * public Set*Configuration methods change one aspect and re-read the other ids from the loadout,
 * while SetLoadout hands a whole new Loadout to the master.
 */
using RoR2;
using RoR2.Skills;
using KinematicCharacterController;
using System;
using System.Linq;
using UnityEngine;

using TanksMod.Modules.Survivors;
using TanksMod.SkillStates.BasicXtraTank._POWERCYCLE;
using TanksMod.Modules.Components.User;
using TanksMod.Modules.Components.Lobby;

namespace TanksMod.Modules.Components.BasicTank
{
    public class TankConfiguration : MonoBehaviour
    {
        /// <summary>
        /// Start fetches this again. When there is no CharacterBody, Start skips the loadout and
        /// SetCharacterConfiguration does nothing.
        /// </summary>
        public CharacterBody characterBody;
        public TankController controller;
        public CharacterMaster master;
        public Loadout loadout;
        public ModelLocator mLocator;
        public SkillLocator sLocator;

        /// <summary>
        /// Taken from the model transform when a ModelLocator exists, otherwise from this object.
        /// In the second case, mesh and color are read from the same object as this locator.
        /// </summary>
        private ChildLocator cLocator;
        public MeshRuntime mesh;
        private VisualRuntime visual;
        private ColorRuntime color;
        private ComponentsHandler componentsHandler;

        /// <summary>
        /// Filled only when a StatSignBase child exists, with inactive objects included.
        /// FindMaximumOfAllStats ranks these hulls and main-type turrets to size the sign's bars.
        /// </summary>
        private TanksMod.Modules.Components.User.Turret[] mainTurrets;
        private TankModel[] hulls;
        /// <summary>
        /// Copied from mesh in Start and again on every Update. ReapplyCharacterStats and the stat
        /// sign read these two fields instead of querying mesh.
        /// </summary>
        public TankModel currentActiveHull;
        public TanksMod.Modules.Components.User.Turret currentActiveTurret;

        //Configuration
        public int currentBodyId;
        /// <summary>
        /// Indices into the loadout rows (body, turret, primary and so on), into the color enums
        /// and into the texture list. SetConfiguration writes them and the parameterless
        /// SetConfiguration replays them.
        /// </summary>
        public int currentTurretId;
        public int currentPrimaryId;
        public int currentSecondaryId;
        public int currentUtilityId;
        public int currentSpecialId;
        public int currentEnginePassiveId;
        public int currentPaintId;
        public int currentGlowId;
        public int currentTextureId;

        //Lobby Settings
        private StatSignBase statSign;
        /// <summary>
        /// Upper bounds for the stat sign bars, computed once in FindMaximumOfAllStats. Update
        /// takes health, armor, engine power, thrust power and weight maxima from these fields and
        /// uses fixed numbers for the speed and fuel bars.
        /// </summary>
        private float maximumHealth;
        private float maximumArmor;
        private float maximumSpeed;
        private float maximumEnginePower;
        private float maximumThrustPower;
        private float maximumFuel;
        private float maximumWeight;

        /// <summary>
        /// Runtime copy of the secondary slot's base SkillDef, made in Start. ReapplyCharacterStats
        /// edits its stock settings and installs it as a skill override, so the original SkillDef
        /// asset keeps its values.
        /// </summary>
        private SkillDef tempMutatedSecondarySkill;

        /// <summary>
        /// Awake runs before Start, so characterBody is already set if another component asks for
        /// it between the two calls.
        /// </summary>
        void Awake()
        {
            characterBody = GetComponent<CharacterBody>();
        }

        /// <summary>
        /// The order of steps matters. Mesh must be found before the active hull and turret are
        /// copied, and the loadout ids must be read before SetCharacterConfiguration applies them.
        /// The secondary SkillDef must be cloned before the stat coroutine starts so that
        /// ReapplyCharacterStats finds it.
        /// </summary>
        void Start()
        {
            characterBody = GetComponent<CharacterBody>();
            controller = GetComponent<TankController>();
            if (GetComponent<ComponentsHandler>())
                componentsHandler = GetComponent<ComponentsHandler>();
            mLocator = GetComponent<ModelLocator>();
            if (mLocator)
            {
                // With a ModelLocator, the ChildLocator comes from the model transform while
                // MeshRuntime, ColorRuntime and VisualRuntime come from this object. VisualRuntime
                // is only looked up in this branch, so visual stays null in the other one.
                cLocator = mLocator.modelTransform.GetComponent<ChildLocator>();
                mesh = GetComponent<MeshRuntime>();
                color = GetComponent<ColorRuntime>();
                visual = GetComponent<VisualRuntime>();
                if (visual)
                {
                    // At this point currentActiveTurret has not yet been copied from mesh. Update
                    // keeps visual.mainTurret in step on later frames.
                    visual.mainTurret = currentActiveTurret;
                }

                // Replaces any ComponentsHandler found on this object with the one on the model
                // transform. Update sums that handler's extraWeights and turrets for the stat
                // sign.
                componentsHandler = mLocator.modelTransform.GetComponent<ComponentsHandler>();
            }
            else
            {
                // Without a ModelLocator, the ChildLocator is looked up on this object, so
                // GetComponent on it reaches components of this same GameObject.
                cLocator = GetComponent<ChildLocator>();
                mesh = cLocator.GetComponent<MeshRuntime>();
                color = cLocator.GetComponent<ColorRuntime>();
            }

            //Components.
            sLocator = GetComponent<SkillLocator>();

            //Cosmetic Config.
            if (mesh)
            {
                // First copy of the active parts. Update repeats this every frame, so later model
                // swaps are picked up.
                currentActiveHull = mesh.currentActiveHull;
                currentActiveTurret = mesh.currentActiveTurret;
            }

            //Character Master Stuff.
            if (characterBody)
            {
                master = characterBody.master;
                loadout = master.loadout;
                // The master's loadout is the source of every current id. Reading it here means
                // SetCharacterConfiguration below applies the parts chosen in that loadout.
                GetConfiguration();

                // Object.Instantiate gives this body its own copy of the SkillDef, so the stock
                // and key-press edits in ReapplyCharacterStats stay on that copy.
                tempMutatedSecondarySkill = UnityEngine.Object.Instantiate(characterBody.skillLocator.secondary.baseSkill);
            }
            //Character Body Stuff.
            SetCharacterConfiguration();

            //Lobby stuff
            statSign = GetComponentInChildren<StatSignBase>(true);
            // The stat sign is searched with inactive children included. Hulls and main turrets
            // are gathered only when a sign is found, and Update checks statSign before using any
            // of them.
            if (statSign)
            {
                hulls = GetComponentsInChildren<TankModel>(true);
                // Only Main-type turrets compete for the maximums. Other turret types add their
                // weight separately in Update.
                mainTurrets = GetComponentsInChildren<TanksMod.Modules.Components.User.Turret>(true).Where(t => t.type == TanksMod.Modules.Components.User.Turret.TurretType.Main).ToArray();
                FindMaximumOfAllStats();
            }
        }

        /// <summary>
        /// Runs every frame. It syncs the active parts from mesh and keeps visual pointed at the
        /// current main turret. It then rebuilds every stat sign value from scratch, and each bonus
        /// is reset to zero before the loadout checks add to it again, so bonuses never pile up
        /// across frames.
        /// </summary>
        void Update()
        {
            if (mesh)
            {
                currentActiveHull = mesh.currentActiveHull;
                currentActiveTurret = mesh.currentActiveTurret;
            }

            if (visual)
            {
                if (visual.mainTurret != currentActiveTurret)
                    visual.mainTurret = currentActiveTurret;
            }

            // The sign and both active parts are all required. If any of them is missing, the
            // whole sign update is skipped for that frame.
            if (statSign && currentActiveHull && currentActiveTurret)
            {
                statSign.healthStat.maximumStatValue = maximumHealth;

                statSign.armorStat.maximumStatValue = maximumArmor;

                // Speed, the engine and thrust minimums, and fuel use fixed bounds. Health, armor,
                // the engine and thrust maximums, and weight use the maximums from
                // FindMaximumOfAllStats.
                statSign.speedStat.maximumStatValue = 11.5f;
                statSign.speedStat.minimumStatValue = 4f;
                statSign.speedStat.bonusStatValue = 0;

                statSign.enginePowerStat.maximumStatValue = maximumEnginePower;
                statSign.enginePowerStat.minimumStatValue = 500f;

                statSign.enginePowerStat.bonusStatValue = 0;

                statSign.thrustPowerStat.maximumStatValue = maximumThrustPower;
                statSign.thrustPowerStat.minimumStatValue = 30f;

                statSign.thrustPowerStat.bonusStatValue = 0;

                statSign.fuelStat.maximumStatValue = 120f;

                statSign.weightStat.maximumStatValue = maximumWeight;

                statSign.fuelStat.minimumStatValue = 50f;

                statSign.fuelStat.bonusStatValue = 0;

                //Main Stats

                //Health
                statSign.healthStat.statValue = currentActiveHull.health + currentActiveTurret.health;

                // Displayed health and armor are plain sums of the hull and turret values. Armor
                // may still gain a bonus from an Empty special further down.
                statSign.healthStat.bonusStatValue = 0;

                //Armor
                statSign.armorStat.statValue = currentActiveHull.armor + currentActiveTurret.armor;

                statSign.armorStat.bonusStatValue = 0;

                //Speed
                float addedMass = 0;
                // Mass rule shared with ReapplyCharacterStats and FindMaximumOfAllStats: a part
                // with weight above zero counts that weight, otherwise it counts health plus
                // armor. Example: a hull with weight 0, health 300 and armor 20 adds 320, and a
                // turret with weight 150 adds 150, for 470.
                if (currentActiveHull.weight > 0)
                    addedMass += currentActiveHull.weight;
                else
                    addedMass += currentActiveHull.health + currentActiveHull.armor;
                if (currentActiveTurret.weight > 0)
                    addedMass += currentActiveTurret.weight;
                else
                    addedMass += currentActiveTurret.health + currentActiveTurret.armor;

                // Only ExtraWeight objects that are active in the hierarchy count, so hidden
                // attachments of unselected parts add nothing.
                foreach (ExtraWeight ew in componentsHandler.extraWeights.Where(a => a.gameObject.activeInHierarchy))
                {
                    if (!ew.gameObject.activeInHierarchy)
                        continue;
                    addedMass += ew.weight;
                }
                // Non-main turrets add their weight here. The main turret is skipped because
                // currentActiveTurret was already counted above.
                foreach (TanksMod.Modules.Components.User.Turret t in componentsHandler.turrets.Where(a => a.gameObject.activeInHierarchy))
                {
                    if (!t.gameObject.activeInHierarchy)
                        continue;
                    //YES, I KNOW THIS IS COUNTERINTUITIVE. However, this is because speed is calculated using maxSpeed - maxSpeed*(mass/enginePower)
                    //I COULD just use characterBody.mass, but the Body may be destroyed at the time this is called, causing a nullref. Besides, this is more fun and better representative of the actual physics numbers.
                    if (t.type == TanksMod.Modules.Components.User.Turret.TurretType.Main) continue;
                    {
                        addedMass += t.weight;
                    }
                }

                //Did we want the speed to be dependent on mass?
                float actualSpeed = 0;
                // A massless hull shows its full maxForwardSpeed. Otherwise, speed falls in
                // proportion to mass over engine power. Example: maxForwardSpeed 10, mass 470 and
                // enginePower 1000 give 10 − 10 × 0.47 = 5.3.
                if (currentActiveHull.masslessSpeed)
                {
                    actualSpeed = (currentActiveHull.maxForwardSpeed);
                }
                else
                {
                    actualSpeed = (currentActiveHull.maxForwardSpeed - (currentActiveHull.maxForwardSpeed * (addedMass / currentActiveHull.enginePower)));
                }


                // When mass exceeds engine power the formula goes negative, and Abs turns it
                // positive. Example: mass 1500 with enginePower 1000 gives 10 − 15 = −5, which is
                // shown as 5.
                statSign.speedStat.statValue = Mathf.Abs(actualSpeed);

                //Engine Power
                statSign.enginePowerStat.statValue = currentActiveHull.enginePower;

                //Thrust Power
                AnimationCurve tpCurve = new AnimationCurve(new Keyframe[] {
                new Keyframe(0, 1.25f),
                new Keyframe(1f, 1f),
                new Keyframe(2, 0.85f),
            });

                // Displayed thrust is scaled by a curve on mass relative to BasicTank base health
                // plus base armor. A ratio of 0 gives 1.25, 1 gives 1.0 and 2 gives 0.85, and past
                // the last key the curve holds its end value. ReapplyCharacterStats stores the
                // same curve as powerToWeightRatio.
                float tpRatio = addedMass / (TanksMod.Modules.Survivors.BasicTank.baseHealth + TanksMod.Modules.Survivors.BasicTank.baseArmor);
                float tpPowerCurve = tpCurve.Evaluate(tpRatio);

                // Example: thrustPower 40 shows 40 at a ratio of 1 and 50 at a ratio of 0.
                statSign.thrustPowerStat.statValue = currentActiveHull.thrustPower * tpPowerCurve;

                //Max Fuel
                statSign.fuelStat.statValue = currentActiveHull.baseMaxFuelAmount;

                //Weight
                statSign.weightStat.statValue = addedMass;

                // These bonuses mirror what ReapplyCharacterStats gives a BasicTank body. They are
                // looked up through the current ids in the BasicTank loadout rows, so the sign
                // previews the in-game result.
                if (loadout != null)
                {
                    if (Helpers.GetSkillFromLoadoutById(loadout, StaticLoadouts.primaryRowId, currentPrimaryId).skillName == "Empty")
                    {
                    }

                    // Dash_Spikes and Bull_Dozer each add 50 fuel and Rip_Dozer adds 25, the same
                    // amounts added to tank.fuel.baseFuelAmount. All three checks read the same
                    // utility id, so at most one of them matches.
                    if (Helpers.GetSkillFromLoadoutById(loadout, StaticLoadouts.utilityRowId, currentUtilityId).skillName == "Dash_Spikes")
                    {
                        //Free Fuel Buff
                        statSign.fuelStat.bonusStatValue += 50;
                    }
                    if (Helpers.GetSkillFromLoadoutById(loadout, StaticLoadouts.utilityRowId, currentUtilityId).skillName == "Bull_Dozer")
                    {
                        //Free Fuel Buff
                        statSign.fuelStat.bonusStatValue += 50;
                    }
                    if (Helpers.GetSkillFromLoadoutById(loadout, StaticLoadouts.utilityRowId, currentUtilityId).skillName == "Rip_Dozer")
                    {
                        //Free Fuel Buff
                        statSign.fuelStat.bonusStatValue += 25;
                    }
                    // An Empty utility shows +1 speed and 10% of the displayed thrust as a bonus,
                    // for example 4 on a thrust of 40.
                    if (Helpers.GetSkillFromLoadoutById(loadout, StaticLoadouts.utilityRowId, currentUtilityId).skillName == "Empty")
                    {
                        //Free Mobility Buff
                        statSign.speedStat.bonusStatValue++;
                        statSign.thrustPowerStat.bonusStatValue += (statSign.thrustPowerStat.statValue * 0.1f);
                    }
                    // An Empty special shows +30 armor, the same armorBonus that
                    // ReapplyCharacterStats gives the BasicTank body.
                    if (Helpers.GetSkillFromLoadoutById(loadout, StaticLoadouts.specialRowId, currentSpecialId).skillName == "Empty")
                    {
                        //Free Armor
                        statSign.armorStat.bonusStatValue += 30;
                    }
                }
            }
        }

        /// <summary>
        /// Called once from Start, only when a stat sign exists. It needs at least one hull and one
        /// main turret, because the top-ranked entries are dereferenced directly. The health and
        /// armor maximums add the best hull to the best turret separately, so they bound every hull
        /// and turret pairing even if no single pair reaches them.
        /// </summary>
        private void FindMaximumOfAllStats()
        {
            var highestHealthHull = hulls.OrderByDescending(h => h.health).FirstOrDefault();
            var highestHealthTurret = mainTurrets.OrderByDescending(t => t.health).FirstOrDefault();
            maximumHealth = highestHealthHull.health + highestHealthTurret.health;

            var highestArmorHull = hulls.OrderByDescending(h => h.armor).FirstOrDefault();
            var highestArmorTurret = mainTurrets.OrderByDescending(t => t.armor).FirstOrDefault();
            maximumArmor = highestArmorHull.armor + highestArmorTurret.armor;

            var highestSpeedHull = hulls.OrderByDescending(h => h.maxForwardSpeed).FirstOrDefault();
            maximumSpeed = highestSpeedHull.maxForwardSpeed;

            var highestEnginePowerHull = hulls.OrderByDescending(h => h.enginePower).FirstOrDefault();
            maximumEnginePower = highestEnginePowerHull.enginePower;

            var highestThrustPowerHull = hulls.OrderByDescending(h => h.thrustPower).FirstOrDefault();
            maximumThrustPower = highestThrustPowerHull.thrustPower;

            var highestFuelHull = hulls.OrderByDescending(h => h.baseMaxFuelAmount).FirstOrDefault();
            // The extra 50 equals the largest utility fuel bonus that Update adds to the sign.
            maximumFuel = highestFuelHull.baseMaxFuelAmount + 50f;

            var highestWeightHull = hulls.OrderByDescending(h => h.weight).FirstOrDefault();
            var highestWeightTurret = mainTurrets.OrderByDescending(h => h.weight).FirstOrDefault();
            float tempWeight = 0f;
            if (highestWeightHull.weight > 0)
                tempWeight += highestWeightHull.weight;
            else
                tempWeight += highestWeightHull.health + highestWeightHull.armor;
            if (highestWeightTurret.weight > 0)
                tempWeight += highestWeightTurret.weight;
            else
                tempWeight += highestWeightTurret.health + highestWeightTurret.armor;

            var extraWeights = GetComponentInChildren<TankModel>().GetComponentsInChildren<ExtraWeight>(true);
            foreach (ExtraWeight ew in extraWeights)
            {
                tempWeight += ew.weight;
            }

            // The weight bar's maximum is a fixed value. It is the same mass at which the jump
            // formula in ReapplyCharacterStats reaches zero.
            maximumWeight = 1000f;
        }

        /// <summary>
        /// Requires a body that has a master and a TankController. It hooks up the controller's
        /// player or AI source, then starts the delayed stat coroutine. SetRandomConfiguration
        /// calls this again after changing the ids.
        /// </summary>
        public void SetCharacterConfiguration()
        {
            if (characterBody && characterBody.master)
            {
                if (controller)
                {
                    //Set Cheese First
                    if (Util.LookUpBodyNetworkUser(characterBody))
                    {
                        // A body with a network user gets the CheesePlayerHandler from that user's
                        // object, when one exists. A body without a network user falls back to the
                        // master's BaseAI.
                        if (Util.LookUpBodyNetworkUser(characterBody).GetComponent<CheesePlayerHandler>())
                        {
                            controller.cheese = Util.LookUpBodyNetworkUser(characterBody).GetComponent<CheesePlayerHandler>();
                        }
                    }
                    else if (characterBody.master.GetComponent<RoR2.CharacterAI.BaseAI>())
                    {
                        controller.ai = characterBody.master.GetComponent<RoR2.CharacterAI.BaseAI>();
                    }

                    // The coroutine runs on this MonoBehaviour, so deactivating this GameObject or
                    // destroying the component stops the pending stat application.
                    StartCoroutine(SetCharacterStats(controller));
                }
            }
        }

        /// <summary>
        /// Applies the stored ids to model and colors first, then waits 0.25 s of scaled time.
        /// During the wait, Update copies the resulting active hull and turret from mesh before
        /// ReapplyCharacterStats reads them. MarkAllStatsDirty then asks the body to recompute its
        /// final stats from the new base values.
        /// </summary>
        private System.Collections.IEnumerator SetCharacterStats(TankController tank)
        {
            SetConfiguration();
            yield return new WaitForSeconds(0.25f);
            ReapplyCharacterStats(tank);
            characterBody.MarkAllStatsDirty();
        }

        /// <summary>
        /// Recomputes hull- and turret-derived stats from zeroed bonus accumulators. Body-specific
        /// Empty-slot and hull bonuses are added and pushed to the controller. Then health, armor,
        /// per-level health, mass, capsule, speed, acceleration, jump, fuel, thrust, secondary
        /// stock and PowerCycle modifiers are written, most of them assigned rather than added to
        /// the previous values.
        /// </summary>
        public void ReapplyCharacterStats(TankController tank)
        {
            TankModel hull = currentActiveHull;
            TanksMod.Modules.Components.User.Turret turret = currentActiveTurret;

            ///CHECK BUFFS

            //Speed Bonus
            float engineBonusSpeed = 0;
            float accelerationBonusSpeed = 0;
            float jumpPowerBonus = 0;
            float attackSpeedBonus = 0;
            float armorBonus = 0;
            float traverseSpeedBonus = 0;
            float ramDamageBonus = 0;
            float thrustPowerBonus = 0;
            float hoverPowerBonus = 0;

            //Skill Buff Giving (Modular)

            if (Helpers.HasRequiredTankBody(characterBody))
            {
                // For the BasicTank body, a slot counts as Empty when its name token contains
                // EMPTY. An Empty primary adds 0.5 attack speed. An Empty utility adds 1 speed,
                // 0.5 jump power, 0.1 thrust and 0.01 hover. An Empty special adds 30 armor.
                if (characterBody.skillLocator)
                {
                    //Add Buffs from Empty skills here:

                    //Primary
                    if (characterBody.skillLocator.primary)
                    {
                        if (characterBody.skillLocator.primary.skillNameToken.Contains("EMPTY"))
                        {
                            attackSpeedBonus += 0.5f;
                        }
                    }

                    //Utility
                    if (characterBody.skillLocator.utility)
                    {
                        if (characterBody.skillLocator.utility.skillNameToken.Contains("EMPTY"))
                        {
                            engineBonusSpeed++;
                            jumpPowerBonus += 0.5f;
                            thrustPowerBonus += 0.1f;
                            hoverPowerBonus += 0.01f;
                        }
                    }

                    //Special
                    if (characterBody.skillLocator.special)
                    {
                        if (characterBody.skillLocator.special.skillNameToken.Contains("EMPTY"))
                        {
                            armorBonus += 30;
                        }
                    }

                    //Burst Jumps Turn into One Jump
                    if (characterBody.skillLocator.FindSkillByDef(TanksMod.Modules.Survivors.BasicTank.burstThrustersDef))
                    {
                        // Having the burst thrusters skill anywhere in the skill locator limits
                        // the body to a single jump.
                        characterBody.baseJumpCount = 1;
                    }

                }
            }
            // For the XtraTank body, Empty is detected by the base SkillDef's skillName instead.
            // An Empty primary adds 2 speed, 0.1 acceleration and 0.15 traverse. An Empty utility
            // adds 1 speed and 0.125 ram damage.
            if (Helpers.HasRequiredXtraTankBody(characterBody))
            {
                if (characterBody.skillLocator)
                {
                    //Add Buffs from Empty skills here:

                    //Primary
                    if (characterBody.skillLocator.primary)
                    {
                        if (characterBody.skillLocator.primary.baseSkill.skillName == "Empty")
                        {
                            engineBonusSpeed += 2;
                            accelerationBonusSpeed += 0.1f;
                            traverseSpeedBonus += 0.15f;
                        }
                    }
                    //Utility
                    if (characterBody.skillLocator.utility)
                    {
                        if (characterBody.skillLocator.utility.baseSkill.skillName == "Empty")
                        {
                            engineBonusSpeed++;
                            ramDamageBonus += 0.125f;
                        }
                    }
                }
                // The hull named Truck_Kan adds 0.25 ram damage on this body. Together with an
                // Empty utility, the total is 0.375.
                if (hull && hull.name == "Truck_Kan")
                {
                    ramDamageBonus += 0.25f;
                }
            }

            //Buffs
            tank.speedBonus = engineBonusSpeed;
            // The bonuses are stored on the controller before the hull check, so they are set even
            // when no hull is active and the method returns early.
            tank.accelerationBonus = accelerationBonusSpeed;
            tank.jumpPowerBonus = jumpPowerBonus;
            tank.attackSpeedBonus = attackSpeedBonus;
            tank.armorBonus = armorBonus;
            // Attack speed is rebuilt from a base of 1 on every call, so an Empty primary gives
            // 1.5 rather than accumulating.
            tank.baseAttackSpeed = 1f;
            tank.ramDamageBonus = ramDamageBonus;

            // Everything below needs an active hull. The turret is optional for the health and
            // armor sums.
            if (!hull)
                return;

            // Keeps the body from deriving its per-level stats on its own, so the levelMaxHealth
            // assigned below stands.
            characterBody.autoCalculateLevelStats = false;

            float addedHealth = 0;
            float addedArmor = 0;

            addedHealth += hull.health;
            addedArmor += hull.armor;
            if (turret)
            {
                addedHealth += turret.health;
                addedArmor += turret.armor;
            }
            tank.fuel.baseFuelAmount = hull.baseMaxFuelAmount;
            // Base health is hull plus turret, and armor also gets armorBonus. Example: a hull
            // with 300 health and 20 armor, a turret with 100 health and 10 armor, and an Empty
            // special give 400 health and 60 armor.
            characterBody.baseMaxHealth = addedHealth;
            characterBody.baseArmor = addedArmor + tank.armorBonus;
            characterBody.baseAttackSpeed = tank.baseAttackSpeed + tank.attackSpeedBonus;

            // Per-level health for the BasicTank body is a fraction of base health. The fraction
            // comes from a curve on base health relative to BasicTank.baseHealth: 0 gives 1.4,
            // 0.25 gives 0.45, 1 to 1.5 gives 0.225 and 2 gives 0.3. Example: a base health equal
            // to baseHealth, say 400, gains 400 × 0.225 = 90 per level.
            if (Helpers.HasRequiredTankBody(characterBody))
            {

                //Scaling per stage 
                float ratio = addedHealth / TanksMod.Modules.Survivors.BasicTank.baseHealth;
                //Health
                AnimationCurve healthCurve = new AnimationCurve(new Keyframe[] {
                new Keyframe(0, 1.4f),
                new Keyframe(0.25f, 0.45f),
                new Keyframe(1f, 0.225f),
                new Keyframe(1.5f, 0.225f),
                new Keyframe(2, 0.3f)
            });
                float scalingProgress = healthCurve.Evaluate(ratio);
                characterBody.levelMaxHealth = addedHealth * scalingProgress;
            }
            // The XtraTank curve has the same shape with lower fractions, from 1.0 down to 0.1 and
            // back up to 0.2, measured against BasicXtraTank.baseHealth. At a ratio of 1, a build
            // with 400 health gains 40 per level.
            if (Helpers.HasRequiredXtraTankBody(characterBody))
            {

                //Scaling per stage 
                float ratio = addedHealth / TanksMod.Modules.Survivors.BasicXtraTank.baseHealth;
                //Health
                AnimationCurve healthCurve = new AnimationCurve(new Keyframe[] {
                    new Keyframe(0, 1f),
                    new Keyframe(0.25f, 0.2f),
                    new Keyframe(1f, 0.1f),
                    new Keyframe(1.5f, 0.1f),
                    new Keyframe(2, 0.2f)
                    });
                float scalingProgress = healthCurve.Evaluate(ratio);
                characterBody.levelMaxHealth = addedHealth * scalingProgress;
            }

            //More Weight to The Body (Etiquetar Section)
            float addedMass = 0;

            // Body mass uses the same rule as the stat sign: weight when positive, otherwise
            // health plus armor.
            if (hull)
            {
                if (hull.weight > 0)
                    addedMass += hull.weight;
                else
                    addedMass += hull.health + hull.armor;
            }
            if (turret)
            {
                if (turret.weight > 0)
                    addedMass += turret.weight;
                else
                    addedMass += turret.health + turret.armor;
            }
            if (mLocator)
            {
                // Adds the weight of each ExtraWeight under the model transform.
                // GetComponentsInChildren without includeInactive leaves inactive ones out.
                foreach (ExtraWeight ew in mLocator.modelTransform.GetComponentsInChildren<ExtraWeight>())
                {
                    if (ew == null)
                    {
                        continue;
                    }
                    addedMass += ew.weight;
                }
            }

            characterBody.hullClassification = currentActiveHull.hullClass;
            // Capsule size follows the hull. The BasicTank body uses the hull's Y offset, while
            // the XtraTank body always uses 0.
            KinematicCharacterMotor cm = characterBody.GetComponent<KinematicCharacterMotor>();
            if (cm)
            {
                //Tank
                if (characterBody.bodyIndex == Helpers.GetBasicTankIndex())
                    cm.SetCapsuleDimensions(hull.capsuleRadius, hull.capsuleHeight, hull.capsuleYOffset);
                //XTank
                if (characterBody.bodyIndex == Helpers.GetBasicXtraTankIndex())
                    cm.SetCapsuleDimensions(hull.capsuleRadius, hull.capsuleHeight, 0f);
            }

            TankMotor tm = characterBody.GetComponent<TankMotor>();
            if (tm)
            {
                // Every later formula in this method reads tm.mass. weightRatio is mass over
                // BasicTank base health plus base armor. powerToWeightRatio applies the same 1.25
                // / 1.0 / 0.85 curve as the stat sign, so a ratio of 1 gives 1.0.
                tm.mass = addedMass;
                tank.weightRatio = (tm.mass / (TanksMod.Modules.Survivors.BasicTank.baseHealth + TanksMod.Modules.Survivors.BasicTank.baseArmor));
                //Animation Curve
                AnimationCurve bonusCurve = new AnimationCurve(new Keyframe[] {
                new Keyframe(0, 1.25f),
                new Keyframe(1f, 1f),
                new Keyframe(2, 0.85f),
            });
                tank.powerToWeightRatio = bonusCurve.Evaluate(tank.weightRatio);

                //Jump Power
                float jumpBasePower = StaticValues.baseJumpPower - (StaticValues.baseJumpPower * (tm.mass / 1000));
                // Jump power drops linearly with mass and reaches zero at a mass of 1000:
                // baseJumpPower × (1 − mass/1000). Example: a mass of 250 keeps 75% before
                // jumpPowerBonus is added.
                characterBody.baseJumpPower = jumpBasePower + jumpPowerBonus;

                // Same speed formula as the stat sign, with speedBonus added before Abs. Example:
                // maxForwardSpeed 10, mass 470, enginePower 1000 and an Empty utility give |5.3 +
                // 1| = 6.3.
                float actualSpeed = 1;
                if (hull.masslessSpeed)
                {
                    actualSpeed = (hull.maxForwardSpeed);
                }
                else
                {
                    actualSpeed = (hull.maxForwardSpeed - (hull.maxForwardSpeed * (tm.mass / hull.enginePower)));
                }
                characterBody.baseMoveSpeed = Mathf.Abs(actualSpeed + tank.speedBonus);
                // Acceleration is engine power, raised by the acceleration bonus, divided by mass.
                // Example: enginePower 1000, bonus 0.1 and mass 470 give 1100 / 470 ≈ 2.34.
                tm.engineAcceleration = (hull.enginePower + (hull.enginePower * accelerationBonusSpeed)) / tm.mass;
            }

            // Resets fuel to the hull's base just before the skill fuel bonuses below add to it,
            // so repeated calls do not stack those bonuses.
            tank.fuel.baseFuelAmount = hull.baseMaxFuelAmount;
            tank.maxRotateSpeed = hull.rotatePower;
            tank.inputRotationMultiplier = hull.inputRotationMultiplier;
            tank.traverseSpeedBonus = traverseSpeedBonus;
            // totalWeight keeps the summed mass on the controller even when no TankMotor is
            // present.
            tank.totalWeight = addedMass;

            // BasicTank fuel bonuses by utility skill name: Dash_Spikes and Bull_Dozer give +50
            // and Rip_Dozer gives +25, the same values the stat sign shows.
            if (Helpers.HasRequiredTankBody(characterBody))
            {
                if (sLocator)
                {
                    if (sLocator.utility)
                    {
                        if (sLocator.utility.baseSkill.skillName == "Dash_Spikes")
                        {
                            tank.fuel.baseFuelAmount += 50f;
                        }

                        if (sLocator.utility.baseSkill.skillName == "Bull_Dozer")
                        {
                            tank.fuel.baseFuelAmount += 50f;
                        }

                        if (sLocator.utility.baseSkill.skillName == "Rip_Dozer")
                        {
                            tank.fuel.baseFuelAmount += 25f;
                        }
                    }
                }
            }
            if (Helpers.HasRequiredXtraTankBody(characterBody))
            {
                if (sLocator)
                {
                    if (sLocator.special)
                    {
                        if (sLocator.special.baseSkill.skillName == "Empty")
                        {
                            // On the XtraTank body, an Empty special adds a fuel bonus taken from
                            // StaticValues.
                            tank.fuel.baseFuelAmount += StaticValues.SPECIAL_Empty_FuelBonus;
                        }
                    }
                }
            }

            //More Weight for controller values
            controller.baseJumpThrustMultiplier = hull.thrustPower;
            // The jump thrust multiplier is the hull's thrust power and hover is a tenth of it,
            // for example 40 and 4. The PowerCycle states below may change the thrust multiplier.
            controller.baseJumpHoverMultiplier = hull.thrustPower * 0.1f;
            // Half of the controller's weightRatio is added to the thrust and hover bonuses. When
            // reached through SetCharacterStats, tank and controller are the same object, so this
            // is the ratio assigned above. Example: a ratio of 1 with an Empty utility gives a
            // thrust bonus of 0.6.
            thrustPowerBonus += controller.weightRatio / 2;
            hoverPowerBonus += controller.weightRatio / 2;
            controller.thrustPowerBonus = thrustPowerBonus;
            controller.hoverPowerBonus = hoverPowerBonus;

            ////Turret Secondary Skills
            if (currentActiveTurret && currentActiveTurret.hasRounds)
            {
                // A turret with rounds turns the cloned secondary into a stock-based skill sized
                // by the turret's baseRounds. Only Big_Bad_Cannon keeps must-key-press. The clone
                // goes onto the slot as a Default-priority override, leaving the base skill
                // unchanged.
                if (tempMutatedSecondarySkill)
                {
                    tempMutatedSecondarySkill.baseMaxStock = currentActiveTurret.baseRounds;
                    tempMutatedSecondarySkill.rechargeStock = 100;
                    tempMutatedSecondarySkill.resetCooldownTimerOnUse = true;
                    tempMutatedSecondarySkill.mustKeyPress = false;
                    switch (tempMutatedSecondarySkill.skillName)
                    {
                        case "Big_Bad_Cannon":
                            tempMutatedSecondarySkill.mustKeyPress = true;
                            break;
                    }
                
                    characterBody.skillLocator.secondary.SetSkillOverride(characterBody, tempMutatedSecondarySkill, GenericSkill.SkillOverridePriority.Default);
                }
            }

            //Power Cycle starting Values

            if (sLocator.utility.baseSkill == TanksMod.Modules.Survivors.BasicXtraTank.powerCycleSkillDef)
            {
                //Internal Values Reset
                characterBody.baseRegen = TanksMod.Modules.Survivors.BasicXtraTank.baseRegen;
                // For PowerCycle, base regen, base damage and all four cooldown overrides are
                // reset first, the overrides to −1. The state-specific changes below then start
                // from the same values on every call.
                characterBody.baseDamage = TanksMod.Modules.Survivors.BasicXtraTank.baseDamage;

                //Skills Cooldown Reset
                characterBody.skillLocator.primary.cooldownOverride = -1;
                characterBody.skillLocator.secondary.cooldownOverride = -1;
                characterBody.skillLocator.utility.cooldownOverride = -1;
                characterBody.skillLocator.special.cooldownOverride = -1;

                if (Helpers.HasRequiredXtraTankBody(characterBody))
                {
                    // Finds the EntityStateMachine named PowerCycle. The type of its current state
                    // selects one of three modifier sets, and any other state leaves the reset
                    // values as they are.
                    EntityStateMachine powerCycleMachine = Array.Find(characterBody.GetComponents<EntityStateMachine>(), (EntityStateMachine g) => g.customName == "PowerCycle");
                    if (powerCycleMachine)
                    {
                        //Mobility (Blue)
                        if (powerCycleMachine.state.GetType() == typeof(Mobility))
                        {
                            //Convert some Offensive and Defensive power into Mobility
                            characterBody.baseMoveSpeed += characterBody.baseMoveSpeed * 0.5f;
                            // Mobility raises move speed and engine acceleration by half, halves
                            // attack speed and raises jump thrust by 10%.
                            tm.engineAcceleration += tm.engineAcceleration * 0.5f;
                            characterBody.baseAttackSpeed -= characterBody.baseAttackSpeed * 0.5f;
                            controller.baseJumpThrustMultiplier += controller.baseJumpThrustMultiplier * 0.1f;

                            //Cooldown Buffs
                            characterBody.skillLocator.primary.cooldownOverride = characterBody.skillLocator.primary.baseSkill.baseRechargeInterval + (characterBody.skillLocator.primary.baseSkill.baseRechargeInterval * 0.5f);
                            // Mobility cooldowns are 1.5 times each slot's base recharge interval,
                            // so 4 s becomes 6 s.
                            characterBody.skillLocator.secondary.cooldownOverride = characterBody.skillLocator.secondary.baseSkill.baseRechargeInterval + (characterBody.skillLocator.secondary.baseSkill.baseRechargeInterval * 0.5f);
                            characterBody.skillLocator.utility.cooldownOverride = characterBody.skillLocator.utility.baseSkill.baseRechargeInterval + (characterBody.skillLocator.utility.baseSkill.baseRechargeInterval * 0.5f);
                            characterBody.skillLocator.special.cooldownOverride = characterBody.skillLocator.special.baseSkill.baseRechargeInterval + (characterBody.skillLocator.special.baseSkill.baseRechargeInterval * 0.5f);
                        }
                        //Defense (Yellow)
                        if (powerCycleMachine.state.GetType() == typeof(Defense))
                        {
                            //Convert some Offensive and Mobility power into Defense
                            characterBody.baseMoveSpeed -= characterBody.baseMoveSpeed * 0.7f;
                            // Defense keeps 30% of move speed, drops the jump thrust multiplier to
                            // zero and adds a fixed StaticValues armor amount on top of the base
                            // armor set above.
                            controller.baseJumpThrustMultiplier -= controller.baseJumpThrustMultiplier * 1f;
                            characterBody.baseArmor += StaticValues.power_Cycle_Defense_Armor_Increase;
                        }
                        //Offense (Red)
                        if (powerCycleMachine.state.GetType() == typeof(Offense))
                        {
                            //Convert some Defensive and Mobility power into Offense
                            characterBody.baseDamage += TanksMod.Modules.Survivors.BasicXtraTank.baseDamage * 1f;
                            // Offense doubles base damage, since baseDamage was reset to
                            // BasicXtraTank.baseDamage and the same amount is added again, and
                            // raises attack speed by half.
                            characterBody.baseAttackSpeed += characterBody.baseAttackSpeed * 0.5f;

                            //Cooldown Buffs
                            characterBody.skillLocator.primary.cooldownOverride = characterBody.skillLocator.primary.baseSkill.baseRechargeInterval - (characterBody.skillLocator.primary.baseSkill.baseRechargeInterval * 0.5f);
                            // Offense cooldowns are half the base recharge interval, so 4 s
                            // becomes 2 s. Each call made while in this state adds 1 to
                            // cursePenalty.
                            characterBody.skillLocator.secondary.cooldownOverride = characterBody.skillLocator.secondary.baseSkill.baseRechargeInterval - (characterBody.skillLocator.secondary.baseSkill.baseRechargeInterval * 0.5f);
                            characterBody.skillLocator.utility.cooldownOverride = characterBody.skillLocator.utility.baseSkill.baseRechargeInterval - (characterBody.skillLocator.utility.baseSkill.baseRechargeInterval * 0.5f);
                            characterBody.skillLocator.special.cooldownOverride = characterBody.skillLocator.special.baseSkill.baseRechargeInterval - (characterBody.skillLocator.special.baseSkill.baseRechargeInterval * 0.5f);
                            //Increase Curse to compensate
                            characterBody.cursePenalty += 1f;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rolls each part id uniformly. Integer Random.Range excludes the upper bound, so primary
        /// is 0–4, secondary 0–10, utility 0–5 and special 0–4. Without includeColors, the current
        /// glow, paint and texture ids are kept.
        /// </summary>
        public void SetRandomConfiguration(bool includeColors)
        {
            currentBodyId = UnityEngine.Random.Range(0, StaticBasicModels.hulls.Length);
            currentTurretId = UnityEngine.Random.Range(0, StaticBasicModels.turrets.Count);
            currentPrimaryId = UnityEngine.Random.Range(0, 5);
            currentSecondaryId = UnityEngine.Random.Range(0, 11);
            currentUtilityId = UnityEngine.Random.Range(0, 6);
            currentSpecialId = UnityEngine.Random.Range(0, 5);

            if (includeColors)
            {
                //Colors
                string[] paintNames = Enum.GetNames(typeof(StaticColors.BodyColors));
                string[] glowNames = Enum.GetNames(typeof(StaticColors.GlowColors));

                currentGlowId = UnityEngine.Random.Range(0, glowNames.Length);
                currentPaintId = UnityEngine.Random.Range(0, paintNames.Length);
                currentTextureId = UnityEngine.Random.Range(0, StaticTextures.textures.Count);
            }

            // Only the BasicTank body writes the rolled ids into a new loadout. Every body then
            // re-applies the current ids through SetCharacterConfiguration.
            if (Helpers.HasRequiredTankBody(characterBody))
                SetLoadout(currentBodyId, currentTurretId, currentPrimaryId, currentSecondaryId, currentUtilityId, currentSpecialId, currentGlowId, currentPaintId, currentTextureId, 0);

            SetCharacterConfiguration();
        }

        /// <summary>
        /// Changes the parts while keeping the glow, paint and texture already stored in the
        /// loadout for this body's type index.
        /// </summary>
        public void SetModelConfiguration(int bodyId,int turretId, int primaryId, int secondId, int utilityId, int specialId)
        {
            int glowId;
            int paintId;
            int textureId;
            
            glowId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.HasRequiredTankBodyTypeIndex(characterBody), StaticLoadouts.glowRowId);
            paintId = (int)loadout.bodyLoadoutManager.GetSkinIndex(Helpers.HasRequiredTankBodyTypeIndex(characterBody));
            textureId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.HasRequiredTankBodyTypeIndex(characterBody), StaticLoadouts.textureRowId);
            
            SetConfiguration(bodyId, turretId, primaryId, secondId, utilityId, specialId, glowId, paintId, textureId);
        }
        //There is an actual catch here. You need to preserve texture AND turrets, otherwise they'll be resetted.
        public void SetColorConfiguration(int glowId, int paintId)
        {
            // Re-reads every non-color id from the loadout so SetConfiguration receives them
            // unchanged. The BasicTank branch finds its body index by name and the XtraTank branch
            // through a helper, each with its own row ids.
            if (Helpers.HasRequiredTankBody(characterBody))
            {
                int primaryId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.primaryRowId);
                int secondId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.secondaryRowId);
                int utilityId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.utilityRowId);
                int specialId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.specialRowId);
                int enginePassiveId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.enginePassiveRowId);
                int bodyId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.bodyRowId);
                int turretId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.turretRowId);
                int textureId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.textureRowId);
                SetConfiguration(bodyId, turretId, primaryId, secondId, utilityId, specialId, glowId, paintId, textureId);
            }
            if (Helpers.HasRequiredXtraTankBody(characterBody))
            {
                int primaryId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.primaryRowId);
                int secondId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.secondaryRowId);
                int utilityId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.utilityRowId);
                int specialId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.specialRowId);
                int bodyId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.bodyRowId);
                int turretId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.turretRowId);
                int textureId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.textureRowId);
                SetConfiguration(bodyId, turretId, primaryId, secondId, utilityId, specialId, glowId, paintId, textureId);
            }
        }
        /// <summary>
        /// Same pattern as SetColorConfiguration, except glow and paint are re-read and only the
        /// texture id comes from the caller.
        /// </summary>
        public void SetTextureConfiguration(int textureId)
        {
            if (Helpers.HasRequiredTankBody(characterBody))
            {
                int primaryId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.primaryRowId);
                int secondId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.secondaryRowId);
                int utilityId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.utilityRowId);
                int specialId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.specialRowId);
                int enginePassiveId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.enginePassiveRowId);
                int bodyId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.bodyRowId);
                int turretId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.turretRowId);
                int glowId = (int)loadout.bodyLoadoutManager.GetSkillVariant(BodyCatalog.FindBodyIndex("BasicTankBody"), StaticLoadouts.glowRowId);
                int paintId = (int)loadout.bodyLoadoutManager.GetSkinIndex(BodyCatalog.FindBodyIndex("BasicTankBody"));
                SetConfiguration(bodyId, turretId, primaryId, secondId, utilityId, specialId, glowId, paintId, textureId);
            }
            if (Helpers.HasRequiredXtraTankBody(characterBody))
            {
                int primaryId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.primaryRowId);
                int secondId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.secondaryRowId);
                int utilityId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.utilityRowId);
                int specialId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.specialRowId);
                int bodyId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.bodyRowId);
                int turretId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.turretRowId);
                int glowId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.glowRowId);
                int paintId = (int)loadout.bodyLoadoutManager.GetSkinIndex(Helpers.XtraTankBodyIndex());
                SetConfiguration(bodyId, turretId, primaryId, secondId, utilityId, specialId, glowId, paintId, textureId);
            }
        }

        /// <summary>
        /// Replays the stored ids. SetCharacterStats calls this before recomputing stats.
        /// </summary>
        public void SetConfiguration()
        {
            SetConfiguration(currentBodyId, currentTurretId, currentPrimaryId, currentSecondaryId, currentUtilityId, currentSpecialId, currentGlowId, currentPaintId, currentTextureId);
        }

        /// <summary>
        /// Applies ids in three steps: model, then colors and texture, then the stored fields. An
        /// out-of-range glow or paint id leaves white, and an out-of-range texture id leaves the
        /// first texture, while the raw ids are still stored.
        /// </summary>
        public void SetConfiguration(int bodyId, int turretId, int primaryId, int secondId, int utilityId, int specialId, int glowId, int paintId, int textureId)
        {
            //First set the model (if not already)
            if (mesh)
            {
                // mesh.SetModel runs only when one of the six part ids differs from what mesh
                // holds, so color-only changes do not rebuild the model.
                if (mesh.currentBodyId != bodyId || mesh.currentTurretId != turretId || mesh.currentSmallGunId != primaryId || mesh.currentCannonId != secondId || mesh.currentPlowId != utilityId || mesh.currentSpecialId != specialId)
                {
                    mesh.currentBodyId = bodyId;
                    mesh.currentTurretId = turretId;
                    mesh.currentSmallGunId = primaryId;
                    mesh.currentCannonId = secondId;
                    mesh.currentPlowId = utilityId;
                    mesh.currentSpecialId = specialId;
                    mesh.SetModel();
                }

            }
            //Second set the colors (if not already)
            // I know something complicated to do but the enum gods will not survive this
            string[] paintNames = Enum.GetNames(typeof(StaticColors.BodyColors));
            // Glow and paint ids are positions in the arrays that Enum.GetNames returns. Each loop
            // finds the name at that position and parses it back to the enum value for the color
            // lookup.
            string[] glowNames = Enum.GetNames(typeof(StaticColors.GlowColors));

            Color passColorGlow = Color.white;
            Color passColorPaint = Color.white;
            Texture passTexture;

            for (int i = 0; i < glowNames.Length; ++i)
            {
                if (glowId == i)
                {
                    StaticColors.GlowColors glowColor = (StaticColors.GlowColors)Enum.Parse(typeof(StaticColors.GlowColors), glowNames[i]);
                    passColorGlow = StaticColors.ColorGlowValue(glowColor);
                    break;
                }
            }
            for (int i = 0; i < paintNames.Length; ++i)
            {
                if (paintId == i)
                {
                    StaticColors.BodyColors paintColor = (StaticColors.BodyColors)Enum.Parse(typeof(StaticColors.BodyColors), paintNames[i]);
                    passColorPaint = StaticColors.ColorBodyValue(paintColor);
                    break;
                }
            }
            //Set Texture
            var textures = StaticTextures.textures;
            
            // The first texture is read unconditionally, so the texture list needs at least one
            // entry.
            passTexture = textures[0];
            
            for (int i = 0; i < textures.Count; ++i)
            {
                if (textureId == i)
                {
                    passTexture = textures[i];
                }
            }
            
            //Set
            if (color)
            {
                // Colors and texture are pushed on every call, even when the model was left
                // unchanged.
                color.currentBodyColor = passColorPaint;
                color.currentGlowColor = passColorGlow;
                color.currentTexture = passTexture;
            }

            //Rest of the configuration
            currentBodyId = bodyId;
            // Stored after being applied, so the next parameterless SetConfiguration replays
            // exactly these values.
            currentTurretId = turretId;
            currentPrimaryId = primaryId;
            currentSecondaryId = secondId;
            currentUtilityId = utilityId;
            currentSpecialId = specialId;
            currentPaintId = paintId;
            currentGlowId = glowId;
            currentTextureId = textureId;
        }

        /// <summary>
        /// Fills the id fields from the master's loadout, using BasicTank or XtraTank row ids
        /// depending on the body. Paint comes from the skin index rather than a skill row. On a
        /// body that neither helper accepts, the fields keep their previous values.
        /// </summary>
        private void GetConfiguration()
        {
            if (Helpers.HasRequiredTankBody(characterBody))
            {
                currentPrimaryId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.primaryRowId);
                currentSecondaryId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.secondaryRowId);
                currentUtilityId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.utilityRowId);
                currentSpecialId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.specialRowId);
                currentBodyId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.bodyRowId);
                currentTurretId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.turretRowId);
                currentGlowId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.glowRowId);
                currentPaintId = (int)loadout.bodyLoadoutManager.GetSkinIndex(Helpers.TankBodyIndex());
                currentTextureId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.textureRowId);

            }
            if (Helpers.HasRequiredXtraTankBody(characterBody))
            {
                currentPrimaryId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.primaryRowId);
                currentSecondaryId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.secondaryRowId);
                currentUtilityId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.utilityRowId);
                currentSpecialId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.specialRowId);
                currentBodyId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.bodyRowId);
                currentTurretId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.turretRowId);
                currentGlowId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.glowRowId);
                currentPaintId = (int)loadout.bodyLoadoutManager.GetSkinIndex(Helpers.XtraTankBodyIndex());
                currentTextureId = (int)loadout.bodyLoadoutManager.GetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.textureRowId);

            }
        }

        /// <summary>
        /// Builds a fresh Loadout that holds only this body's rows, so all other rows and bodies
        /// are left at their defaults, then hands it to the master through SetLoadoutServer. Ids
        /// are cast to uint, so negative values wrap to large numbers.
        /// </summary>
        public void SetLoadout(int bodyId, int turretId, int primaryId, int secondId, int utilityId, int specialId, int glowId, int paintId, int textureId, int turretlessOptionId)
        {
            Loadout loadout = new Loadout();
            if (Helpers.HasRequiredTankBody(characterBody))
            {
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.primaryRowId, (uint)primaryId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.secondaryRowId, (uint)secondId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.utilityRowId, (uint)utilityId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.specialRowId, (uint)specialId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.bodyRowId, (uint)bodyId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.turretRowId, (uint)turretId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.glowRowId, (uint)glowId);
                loadout.bodyLoadoutManager.SetSkinIndex(Helpers.TankBodyIndex(), (uint)paintId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.textureRowId, (uint)textureId);


            }
            if (Helpers.HasRequiredXtraTankBody(characterBody))
            {
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.primaryRowId, (uint)primaryId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.secondaryRowId, (uint)secondId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.utilityRowId, (uint)utilityId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.specialRowId, (uint)specialId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.bodyRowId, (uint)bodyId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.turretRowId, (uint)turretId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.glowRowId, (uint)glowId);
                loadout.bodyLoadoutManager.SetSkinIndex(Helpers.XtraTankBodyIndex(), (uint)paintId);
                loadout.bodyLoadoutManager.SetSkillVariant(Helpers.XtraTankBodyIndex(), StaticXtraLoadouts.textureRowId, (uint)textureId);

            }
            master.SetLoadoutServer(loadout);
        }

        /// <summary>
        /// Reads MeshRuntime directly rather than the cached currentActiveHull, so the result
        /// reflects the mesh even before Update has run. Mesh must be set.
        /// </summary>
        public Modules.Components.User.TankModel GetCurrentHull()
        {
            return mesh.currentActiveHull;
        }
    }
}
