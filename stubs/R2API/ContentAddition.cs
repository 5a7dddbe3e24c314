// Stand-in for R2API's ContentAddition and content manager: records the content handed to it in one R2API content pack that the game's content loading collects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using R2API.ContentManagement;
using RoR2;
using RoR2.ContentManagement;
using RoR2.ExpansionManagement;
using RoR2.Skills;
using UnityEngine;

namespace R2API.ContentManagement
{
    public static class R2APIContentManager
    {
        public static readonly List<GameObject> BodyPrefabs = new List<GameObject>(), MasterPrefabs = new List<GameObject>(), ProjectilePrefabs = new List<GameObject>(), EffectPrefabs = new List<GameObject>();
        public static readonly List<SkillDef> SkillDefs = new List<SkillDef>();
        public static readonly List<SkillFamily> SkillFamilies = new List<SkillFamily>();
        public static readonly List<Type> EntityStateTypes = new List<Type>();
        public static readonly List<BuffDef> BuffDefs = new List<BuffDef>();
        public static readonly List<UnlockableDef> UnlockableDefs = new List<UnlockableDef>();
        public static readonly List<SurvivorDef> SurvivorDefs = new List<SurvivorDef>();
        public static readonly List<NetworkSoundEventDef> NetworkSoundEventDefs = new List<NetworkSoundEventDef>();
        public static readonly List<ItemDef> ItemDefs = new List<ItemDef>();
        public static readonly List<ItemTierDef> ItemTierDefs = new List<ItemTierDef>();
        public static readonly List<ExpansionDef> ExpansionDefs = new List<ExpansionDef>();

        static R2APIContentManager() { ContentManager.collectContentPackProviders += add => add(new Provider()); }

        internal static bool AddTo<T>(List<T> list, T item)
        {
            // Rejects only null and items already recorded; R2API also refuses additions once the
            // game's catalogs have been initialised.
            if (item == null || list.Contains(item)) return false;
            list.Add(item);
            return true;
        }

        // The pack of everything recorded so far, read when the game collects content.
        public static ContentPack BuildContentPack()
        {
            // Everything lands in one pack named R2API, whereas R2API gives each mod its own
            // content pack.
            var pack = new ContentPack { identifier = "R2API" };
            pack.bodyPrefabs.Add(BodyPrefabs.ToArray());
            pack.masterPrefabs.Add(MasterPrefabs.ToArray());
            pack.projectilePrefabs.Add(ProjectilePrefabs.ToArray());
            pack.effectDefs.Add(EffectPrefabs.Select(p => new EffectDef(p)).ToArray());
            pack.skillDefs.Add(SkillDefs.ToArray());
            pack.skillFamilies.Add(SkillFamilies.ToArray());
            pack.entityStateTypes.Add(EntityStateTypes.ToArray());
            pack.buffDefs.Add(BuffDefs.ToArray());
            pack.unlockableDefs.Add(UnlockableDefs.ToArray());
            pack.survivorDefs.Add(SurvivorDefs.ToArray());
            pack.networkSoundEventDefs.Add(NetworkSoundEventDefs.ToArray());
            pack.itemDefs.Add(ItemDefs.ToArray());
            pack.itemTierDefs.Add(ItemTierDefs.ToArray());
            pack.expansionDefs.Add(ExpansionDefs.ToArray());
            return pack;
        }

        private class Provider : IContentPackProvider
        {
            public string identifier => "R2API";
            public IEnumerator LoadStaticContentAsync(LoadStaticContentAsyncArgs args) { yield break; }
            public IEnumerator GenerateContentPackAsync(GetContentPackAsyncArgs args) { ContentPack.Copy(BuildContentPack(), args.output); yield break; }
            public IEnumerator FinalizeAsync(FinalizeAsyncArgs args) { yield break; }
        }
    }
}

namespace R2API
{
    public static class ContentAddition
    {
        public static bool AddUnlockableDef(UnlockableDef unlockableDef) => R2APIContentManager.AddTo(R2APIContentManager.UnlockableDefs, unlockableDef);
        public static bool AddExpansionDef(ExpansionDef expansionDef) => R2APIContentManager.AddTo(R2APIContentManager.ExpansionDefs, expansionDef);
    }
}
