// Stand-in for RoR2's catalogs: they hold what the content packs gave, indexed in load order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RoR2.ContentManagement;
using RoR2.ExpansionManagement;
using RoR2.Skills;
using UnityEngine;

namespace RoR2
{
    public class ResourceAvailability
    {
        Action onAvailable;
        public bool available { get; private set; }
        public void MakeAvailable() { available = true; var a = onAvailable; onAvailable = null; a?.Invoke(); }
    }

    internal static class Catalogs
    {
        internal static List<T> VanillaDefs<T>(string nested)
        {
            var list = new List<T>();
            foreach (var name in new[] { "RoR2.RoR2Content", "RoR2.JunkContent", "RoR2.DLC1Content", "RoR2.DLC2Content", "RoR2.DLC3Content", "RoR2.DLC4Content" })
            {
                var t = typeof(Catalogs).Assembly.GetType(name + "+" + nested);
                if (t != null) foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Static)) if (f.GetValue(null) is T v) list.Add(v);
            }
            return list;
        }

        internal static void Build(List<ContentPack> packs)
        {
            BodyCatalog.Set(packs.SelectMany(p => p.bodyPrefabs));
            SurvivorCatalog.Set(packs.SelectMany(p => p.survivorDefs));
            MasterCatalog.masterPrefabs = packs.SelectMany(p => p.masterPrefabs).ToArray();
            SkillCatalog.Set(packs.SelectMany(p => p.skillDefs), packs.SelectMany(p => p.skillFamilies));
            ItemTierCatalog.allItemTierDefs = packs.SelectMany(p => p.itemTierDefs).ToArray();
            ItemCatalog.Set(VanillaDefs<ItemDef>("Items").Concat(packs.SelectMany(p => p.itemDefs)));
            EquipmentCatalog.Set(VanillaDefs<EquipmentDef>("Equipment").Concat(packs.SelectMany(p => p.equipmentDefs)));
            BuffCatalog.Set(VanillaDefs<BuffDef>("Buffs").Concat(packs.SelectMany(p => p.buffDefs)));
            UnlockableCatalog.Set(packs.SelectMany(p => p.unlockableDefs));
            EffectCatalog.Set(packs.SelectMany(p => p.effectDefs));
            ExpansionCatalog.expansionDefs = packs.SelectMany(p => p.expansionDefs).ToArray();
            BodyCatalog.availability.MakeAvailable();
        }
    }

    public static class BodyCatalog
    {
        public static GameObject[] bodyPrefabs = new GameObject[0];
        public static CharacterBody[] bodyPrefabBodyComponents = new CharacterBody[0];
        public static readonly ResourceAvailability availability = new ResourceAvailability();

        internal static void Set(IEnumerable<GameObject> prefabs)
        {
            bodyPrefabs = prefabs.ToArray();
            bodyPrefabBodyComponents = bodyPrefabs.Select(p => p.GetComponent<CharacterBody>()).ToArray();
            for (int i = 0; i < bodyPrefabs.Length; i++) if (bodyPrefabBodyComponents[i]) bodyPrefabBodyComponents[i].bodyIndex = (BodyIndex)i;
        }

        static bool Valid(BodyIndex i) => (int)i >= 0 && (int)i < bodyPrefabs.Length;
        public static BodyIndex FindBodyIndex(string bodyName) { int i = Array.FindIndex(bodyPrefabs, p => p && p.name == bodyName); return (BodyIndex)i; }
        public static BodyIndex FindBodyIndex(GameObject bodyObject) => bodyObject && bodyObject.GetComponent<CharacterBody>() ? bodyObject.GetComponent<CharacterBody>().bodyIndex : BodyIndex.None;
        public static GameObject FindBodyPrefab(string bodyName) => GetBodyPrefab(FindBodyIndex(bodyName));
        public static GameObject GetBodyPrefab(BodyIndex bodyIndex) => Valid(bodyIndex) ? bodyPrefabs[(int)bodyIndex] : null;
        public static string GetBodyName(BodyIndex bodyIndex) => Valid(bodyIndex) ? bodyPrefabs[(int)bodyIndex].name : null;
        public static GenericSkill[] GetBodyPrefabSkillSlots(BodyIndex bodyIndex) => Valid(bodyIndex) ? bodyPrefabs[(int)bodyIndex].GetComponents<GenericSkill>() : new GenericSkill[0];
    }

    public enum SurvivorIndex { None = -1 }

    public static class SurvivorCatalog
    {
        public static SurvivorDef[] survivorDefs = new SurvivorDef[0];
        public static IEnumerable<SurvivorDef> orderedSurvivorDefs => survivorDefs.OrderBy(s => s.desiredSortPosition);

        internal static void Set(IEnumerable<SurvivorDef> defs)
        {
            survivorDefs = defs.ToArray();
            for (int i = 0; i < survivorDefs.Length; i++) survivorDefs[i].survivorIndex = (SurvivorIndex)i;
        }

        public static SurvivorDef GetSurvivorDef(SurvivorIndex survivorIndex) => (int)survivorIndex >= 0 && (int)survivorIndex < survivorDefs.Length ? survivorDefs[(int)survivorIndex] : null;
        public static SurvivorDef FindSurvivorDefFromBody(GameObject body) => survivorDefs.FirstOrDefault(s => s.bodyPrefab == body);
        public static BodyIndex GetBodyIndexFromSurvivorIndex(SurvivorIndex survivorIndex) { var d = GetSurvivorDef(survivorIndex); return d && d.bodyPrefab ? BodyCatalog.FindBodyIndex(d.bodyPrefab) : BodyIndex.None; }
        public static SurvivorIndex GetSurvivorIndexFromBodyIndex(BodyIndex bodyIndex) => FindSurvivorDefFromBody(BodyCatalog.GetBodyPrefab(bodyIndex))?.survivorIndex ?? SurvivorIndex.None;
    }

    public static class MasterCatalog
    {
        public static GameObject[] masterPrefabs = new GameObject[0];
    }

    public static class SkillCatalog
    {
        public static SkillDef[] allSkillDefs = new SkillDef[0];
        public static SkillFamily[] allSkillFamilies = new SkillFamily[0];
        internal static void Set(IEnumerable<SkillDef> defs, IEnumerable<SkillFamily> families)
        {
            allSkillDefs = defs.Distinct().ToArray(); allSkillFamilies = families.Distinct().ToArray();
            for (int i = 0; i < allSkillDefs.Length; i++) allSkillDefs[i].skillIndex = i;
            for (int i = 0; i < allSkillFamilies.Length; i++) allSkillFamilies[i].catalogIndex = i;
        }
    }

    public static class ItemCatalog
    {
        public static ItemDef[] itemDefs = new ItemDef[0];
        internal static void Set(IEnumerable<ItemDef> defs) { itemDefs = defs.Distinct().ToArray(); for (int i = 0; i < itemDefs.Length; i++) itemDefs[i].itemIndex = (ItemIndex)i; }
        public static ItemDef GetItemDef(ItemIndex itemIndex) => (int)itemIndex >= 0 && (int)itemIndex < itemDefs.Length ? itemDefs[(int)itemIndex] : null;
        public static ItemIndex FindItemIndex(string itemName) => itemDefs.FirstOrDefault(d => d.name == itemName)?.itemIndex ?? ItemIndex.None;
    }

    public static class EquipmentCatalog
    {
        public static EquipmentDef[] equipmentDefs = new EquipmentDef[0];
        internal static void Set(IEnumerable<EquipmentDef> defs) { equipmentDefs = defs.Distinct().ToArray(); for (int i = 0; i < equipmentDefs.Length; i++) equipmentDefs[i].equipmentIndex = (EquipmentIndex)i; }
    }

    public static class ItemTierCatalog
    {
        public static ItemTierDef[] allItemTierDefs = new ItemTierDef[0];
    }

    public static class BuffCatalog
    {
        public static BuffDef[] buffDefs = new BuffDef[0];
        /// <summary>
        /// The defs get no buffIndex here, unlike RoR2's BuffCatalog, which numbers each def it
        /// holds.
        /// </summary>
        internal static void Set(IEnumerable<BuffDef> defs) => buffDefs = defs.Distinct().ToArray();
    }

    public enum UnlockableIndex { None = -1 }

    public static class UnlockableCatalog
    {
        public static UnlockableDef[] unlockableDefs = new UnlockableDef[0];
        internal static void Set(IEnumerable<UnlockableDef> defs) { unlockableDefs = defs.ToArray(); for (int i = 0; i < unlockableDefs.Length; i++) unlockableDefs[i].index = (UnlockableIndex)i; }
        public static UnlockableDef GetUnlockableDef(string name) => unlockableDefs.FirstOrDefault(u => u.cachedName == name);
    }

    public enum EffectIndex { Invalid = -1 }

    public class EffectDef
    {
        public GameObject prefab;
        public EffectIndex index = EffectIndex.Invalid;
        public string prefabName, spawnSoundEventName;
        public EffectComponent prefabEffectComponent;
        public EffectDef() { }
        public EffectDef(GameObject effectPrefab) { prefab = effectPrefab; }
    }

    public static class EffectCatalog
    {
        public static EffectDef[] entries = new EffectDef[0];
        internal static void Set(IEnumerable<EffectDef> defs) { entries = defs.ToArray(); for (int i = 0; i < entries.Length; i++) { entries[i].index = (EffectIndex)i; if (entries[i].prefab) { entries[i].prefabName = entries[i].prefab.name; entries[i].prefabEffectComponent = entries[i].prefab.GetComponent<EffectComponent>(); } } }
    }

    public static class ExpansionCatalog
    {
        public static ExpansionDef[] expansionDefs = new ExpansionDef[0];
    }
}
