/*
 * Collects every piece of content the mod creates into static lists, one per content kind, which
 * ContentPacks later copies into the game's content pack. Each Add method funnels into one generic
 * helper that drops null items and items already in the list. Registering the same prefab or def
 * twice is therefore harmless, and the order of first registration is kept.
 */
using RoR2;
using RoR2.Skills;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TanksMod.Modules
{
    public static class Content
    {
        /// <summary>
        /// ContentPacks copies these lists once, while it loads static content, so anything added
        /// after that never reaches the pack.
        /// </summary>
        internal static List<GameObject> bodyPrefabs = new List<GameObject>();
        internal static List<GameObject> masterPrefabs = new List<GameObject>();
        internal static List<GameObject> projectilePrefabs = new List<GameObject>();
        internal static List<SurvivorDef> survivorDefs = new List<SurvivorDef>();
        internal static List<UnlockableDef> unlockableDefs = new List<UnlockableDef>();
        internal static List<SkillFamily> skillFamilies = new List<SkillFamily>();
        internal static List<SkillDef> skillDefs = new List<SkillDef>();
        /// <summary>
        /// Holds entity state types rather than instances; they become the pack's entityStateTypes.
        /// </summary>
        internal static List<Type> entityStates = new List<Type>();
        internal static List<BuffDef> buffDefs = new List<BuffDef>();
        internal static List<EffectDef> effectDefs = new List<EffectDef>();
        internal static List<NetworkSoundEventDef> networkSoundEventDefs = new List<NetworkSoundEventDef>();
        internal static List<ItemDef> itemDefs = new List<ItemDef>();
        internal static List<ItemTierDef> itemTierDefs = new List<ItemTierDef>();

        /// <summary>
        /// Contains is a linear scan, so each add costs time in proportion to the list size, and
        /// duplicates are found with the type's Equals.
        /// </summary>
        private static void Add<T>(List<T> list, T item)
        {
            if (item != null && !list.Contains(item)) list.Add(item);
        }

        public static void AddBodyPrefab(GameObject bodyPrefab)
        {
            Add(bodyPrefabs, bodyPrefab);
        }

        public static void AddMasterPrefab(GameObject masterPrefab)
        {
            Add(masterPrefabs, masterPrefab);
        }

        public static void AddProjectilePrefab(GameObject projectilePrefab)
        {
            Add(projectilePrefabs, projectilePrefab);
        }

        public static void AddSurvivorDef(SurvivorDef survivorDef)
        {
            Add(survivorDefs, survivorDef);
        }

        public static void AddUnlockableDef(UnlockableDef unlockableDef)
        {
            Add(unlockableDefs, unlockableDef);
        }

        public static void AddSkillFamily(SkillFamily skillFamily)
        {
            Add(skillFamilies, skillFamily);
        }

        public static void AddSkillDef(SkillDef skillDef)
        {
            Add(skillDefs, skillDef);
        }

        public static void AddEntityState(Type entityState)
        {
            Add(entityStates, entityState);
        }

        public static void AddBuffDef(BuffDef buffDef)
        {
            Add(buffDefs, buffDef);
        }

        public static void AddEffectDef(EffectDef effectDef)
        {
            Add(effectDefs, effectDef);
        }

        public static void AddNetworkSoundEventDef(NetworkSoundEventDef networkSoundEventDef)
        {
            Add(networkSoundEventDefs, networkSoundEventDef);
        }

        public static void AddItemDef(ItemDef itemDef)
        {
            Add(itemDefs, itemDef);
        }

        public static void AddItemTierDef(ItemTierDef itemTierDef)
        {
            Add(itemTierDefs, itemTierDef);
        }
    }
}
