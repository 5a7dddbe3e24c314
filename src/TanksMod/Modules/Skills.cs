/*
 * Helpers that give a body prefab its skill slots and then fill them. CreateSkillFamilies puts a
 * GenericSkill with an empty SkillFamily on each of the four SkillLocator slots. The Add*Skills
 * helpers append SkillDefs as variants to a slot's family. AddUnlockablesToFamily then attaches
 * unlockables to matching variants by name. Skill defs are built by copying a SkillDefInfo field
 * by field. Every family and def made here is registered with Content. Call the steps in that
 * order, because each one reads what the one before it wrote.
 */
using EntityStates;
using RoR2;
using RoR2.Skills;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TanksMod.Modules
{
    internal static class Skills
    {
        #region genericskills
        public static void CreateSkillFamilies(GameObject targetPrefab, bool destroyExisting = true)
        {
            if (destroyExisting)
            {
                foreach (GenericSkill genericSkill in targetPrefab.GetComponentsInChildren<GenericSkill>())
                {
                    // DestroyImmediate removes each component at once, so the old slots are gone
                    // before the new ones are added in the same call.
                    UnityEngine.Object.DestroyImmediate(genericSkill);
                }
            }

            // The prefab is expected to already carry a SkillLocator, since all four slots are
            // assigned on it.
            SkillLocator skillLocator = targetPrefab.GetComponent<SkillLocator>();

            // The slots are made in the order primary, secondary, utility, special, so the loadout
            // rows appear in that order.
            skillLocator.primary = CreateGenericSkillWithSkillFamily(targetPrefab, "Primary");
            skillLocator.secondary = CreateGenericSkillWithSkillFamily(targetPrefab, "Secondary");
            skillLocator.utility = CreateGenericSkillWithSkillFamily(targetPrefab, "Utility");
            skillLocator.special = CreateGenericSkillWithSkillFamily(targetPrefab, "Special");
        }

        // A new loadout row (the rows show in character select in the order they are made).
        public static GenericSkill CreateGenericSkillWithSkillFamily(GameObject targetPrefab, string familyName, bool showInLoadout = true)
        {
            GenericSkill skill = targetPrefab.AddComponent<GenericSkill>();
            skill.skillName = familyName;
            // hideInCharacterSelect is the inverse of showInLoadout.
            skill.hideInCharacterSelect = !showInLoadout;

            SkillFamily newFamily = ScriptableObject.CreateInstance<SkillFamily>();
            // The family name is the prefab name, then the family name, then Family. For example,
            // prefab TankBody with Utility gives TankBodyUtilityFamily.
            newFamily.name = targetPrefab.name + familyName + "Family";
            // A family starts with no variants. AddSkillToFamily grows the array by one entry per
            // skill.
            newFamily.variants = new SkillFamily.Variant[0];

            skill._skillFamily = newFamily;

            Content.AddSkillFamily(newFamily);
            return skill;
        }
        #endregion

        #region skillfamilies
        public static void AddSkillToFamily(SkillFamily skillFamily, SkillDef skillDef, UnlockableDef unlockableDef = null)
        {
            // The array grows by one on each call, so variants keep the order in which they were
            // added, and the first skill added sits at index 0.
            Array.Resize(ref skillFamily.variants, skillFamily.variants.Length + 1);

            skillFamily.variants[skillFamily.variants.Length - 1] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                unlockableDef = unlockableDef
            };
        }

        /// <summary>
        /// Adds no unlockables. Those are attached afterwards with AddUnlockablesToFamily.
        /// </summary>
        public static void AddSkillsToFamily(SkillFamily skillFamily, params SkillDef[] skillDefs)
        {
            foreach (SkillDef skillDef in skillDefs)
            {
                AddSkillToFamily(skillFamily, skillDef);
            }
        }

        /// <summary>
        /// Each slot helper reads the slot's family from the SkillLocator, so the slot must already
        /// hold a GenericSkill with a family, as CreateSkillFamilies sets up.
        /// </summary>
        public static void AddPrimarySkills(GameObject targetPrefab, params SkillDef[] skillDefs)
        {
            AddSkillsToFamily(targetPrefab.GetComponent<SkillLocator>().primary.skillFamily, skillDefs);
        }
        public static void AddSecondarySkills(GameObject targetPrefab, params SkillDef[] skillDefs)
        {
            AddSkillsToFamily(targetPrefab.GetComponent<SkillLocator>().secondary.skillFamily, skillDefs);
        }
        public static void AddUtilitySkills(GameObject targetPrefab, params SkillDef[] skillDefs)
        {
            AddSkillsToFamily(targetPrefab.GetComponent<SkillLocator>().utility.skillFamily, skillDefs);
        }
        public static void AddSpecialSkills(GameObject targetPrefab, params SkillDef[] skillDefs)
        {
            AddSkillsToFamily(targetPrefab.GetComponent<SkillLocator>().special.skillFamily, skillDefs);
        }

        public static void AddPassiveSkills(GameObject targetPrefab, SkillLocator.PassiveSkill passiveSkill)
        {
            // The passive entry is replaced as a whole. It is not a family and has no variants.
            targetPrefab.GetComponent<SkillLocator>().passiveSkill = passiveSkill;
        }

        // What part of a skill's name marks the variant an unlockable unlocks (filled by Unlockables).
        internal static Dictionary<UnlockableDef, string> unlockedSkillKeys = new Dictionary<UnlockableDef, string>();

        // Locks each variant that the unlockable unlocks.
        public static void AddUnlockablesToFamily(SkillFamily skillFamily, params UnlockableDef[] unlockableDefs)
        {
            foreach (UnlockableDef unlockableDef in unlockableDefs)
            {
                for (int i = 0; i < skillFamily.variants.Length; i++)
                {
                    SkillFamily.Variant variant = skillFamily.variants[i];
                    // Matching is by substring, so one key matches every variant whose skillName
                    // contains it. For example, key Cannon would match both CannonShot and
                    // BigCannon. An unlockable missing from unlockedSkillKeys is skipped. A later
                    // unlockable whose key also matches overwrites the earlier one.
                    if (variant.skillDef && unlockedSkillKeys.TryGetValue(unlockableDef, out string key) && variant.skillDef.skillName.Contains(key))
                    {
                        variant.unlockableDef = unlockableDef;
                        // Variant is a struct, so the changed copy must be written back into the
                        // array, or the change is lost.
                        skillFamily.variants[i] = variant;
                    }
                }
            }
        }
        #endregion

        #region skilldefs
        /// <summary>
        /// Builds a plain SkillDef. Use the generic form for subclasses of SkillDef.
        /// </summary>
        public static SkillDef CreateSkillDef(SkillDefInfo skillDefInfo)
        {
            return CreateSkillDef<SkillDef>(skillDefInfo);
        }

        public static T CreateSkillDef<T>(SkillDefInfo skillDefInfo) where T : SkillDef
        {
            // SkillDef is a ScriptableObject, so it is made with CreateInstance, not new.
            T skillDef = ScriptableObject.CreateInstance<T>();

            skillDef.skillName = skillDefInfo.skillName;
            skillDef.name = skillDefInfo.skillName;
            skillDef.skillNameToken = skillDefInfo.skillNameToken;
            skillDef.skillDescriptionToken = skillDefInfo.skillDescriptionToken;
            skillDef.icon = skillDefInfo.skillIcon;

            skillDef.activationState = skillDefInfo.activationState;
            skillDef.activationStateMachineName = skillDefInfo.activationStateMachineName;
            skillDef.interruptPriority = skillDefInfo.interruptPriority;

            skillDef.baseRechargeInterval = skillDefInfo.baseRechargeInterval;
            skillDef.baseMaxStock = skillDefInfo.baseMaxStock;
            skillDef.rechargeStock = skillDefInfo.rechargeStock;
            skillDef.requiredStock = skillDefInfo.requiredStock;
            skillDef.stockToConsume = skillDefInfo.stockToConsume;
            skillDef.dontAllowPastMaxStocks = skillDefInfo.dontAllowPastMaxStocks;

            skillDef.beginSkillCooldownOnSkillEnd = skillDefInfo.beginSkillCooldownOnSkillEnd;
            skillDef.canceledFromSprinting = skillDefInfo.canceledFromSprinting;
            skillDef.cancelSprintingOnActivation = skillDefInfo.cancelSprintingOnActivation;
            skillDef.forceSprintDuringState = skillDefInfo.forceSprintDuringState;
            skillDef.fullRestockOnAssign = skillDefInfo.fullRestockOnAssign;
            skillDef.resetCooldownTimerOnUse = skillDefInfo.resetCooldownTimerOnUse;
            skillDef.isCombatSkill = skillDefInfo.isCombatSkill;
            skillDef.mustKeyPress = skillDefInfo.mustKeyPress;

            // The array is shared with the info, not copied, so a later change to either one shows
            // in both.
            skillDef.keywordTokens = skillDefInfo.keywordTokens;

            // Each call registers a new def with Content, so call this once per skill.
            Content.AddSkillDef(skillDef);

            return skillDef;
        }
        #endregion
    }

    // What a skill def is made from; the defaults suit the many loadout options that set only a name, tokens and an icon.
    public class SkillDefInfo
    {
        public string skillName;
        public string skillNameToken;
        public string skillDescriptionToken;
        /// <summary>
        /// Defaults to an empty array, not null.
        /// </summary>
        public string[] keywordTokens = new string[0];
        public Sprite skillIcon;

        public SerializableEntityStateType activationState = new SerializableEntityStateType(typeof(Idle));
        public string activationStateMachineName = "Weapon";
        public InterruptPriority interruptPriority = InterruptPriority.Any;

        public float baseRechargeInterval;
        /// <summary>
        /// By default a skill holds one charge, regains one per recharge, and needs and spends one
        /// per use.
        /// </summary>
        public int baseMaxStock = 1;
        public int rechargeStock = 1;
        public int requiredStock = 1;
        public int stockToConsume = 1;
        public bool dontAllowPastMaxStocks = false;

        public bool beginSkillCooldownOnSkillEnd;
        public bool canceledFromSprinting;
        /// <summary>
        /// cancelSprintingOnActivation, fullRestockOnAssign and isCombatSkill default to true. The
        /// other flags here default to false.
        /// </summary>
        public bool cancelSprintingOnActivation = true;
        public bool forceSprintDuringState;
        public bool fullRestockOnAssign = true;
        public bool resetCooldownTimerOnUse;
        public bool isCombatSkill = true;
        public bool mustKeyPress;
    }
}
