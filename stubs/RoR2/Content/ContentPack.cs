// Stand-in for RoR2's content packs and ContentManager: providers hand over their packs, which fill the catalogs.
using System;
using System.Collections;
using System.Collections.Generic;
using RoR2.ExpansionManagement;
using RoR2.Skills;
using UnityEngine;

namespace RoR2.ContentManagement
{
    public class NamedAssetCollection<T> : IEnumerable<T>
    {
        readonly List<T> items = new List<T>();
        public int Count => items.Count;
        /// <summary>
        /// Assets are told apart only by reference: nulls and repeats of the same object are
        /// skipped silently, and names are never read. RoR2's collection keeps its assets by name.
        /// </summary>
        public void Add(T[] assets) { if (assets != null) foreach (var a in assets) if (a != null && !items.Contains(a)) items.Add(a); }
        public void Add(T asset) => Add(new[] { asset });
        public void CopyFrom(NamedAssetCollection<T> other) { items.Clear(); items.AddRange(other.items); }
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public class ContentPack
    {
        public string identifier;
        public NamedAssetCollection<GameObject> bodyPrefabs = new NamedAssetCollection<GameObject>();
        public NamedAssetCollection<GameObject> masterPrefabs = new NamedAssetCollection<GameObject>();
        public NamedAssetCollection<GameObject> projectilePrefabs = new NamedAssetCollection<GameObject>();
        public NamedAssetCollection<SkillDef> skillDefs = new NamedAssetCollection<SkillDef>();
        public NamedAssetCollection<SkillFamily> skillFamilies = new NamedAssetCollection<SkillFamily>();
        public NamedAssetCollection<ItemDef> itemDefs = new NamedAssetCollection<ItemDef>();
        public NamedAssetCollection<ItemTierDef> itemTierDefs = new NamedAssetCollection<ItemTierDef>();
        public NamedAssetCollection<EquipmentDef> equipmentDefs = new NamedAssetCollection<EquipmentDef>();
        public NamedAssetCollection<BuffDef> buffDefs = new NamedAssetCollection<BuffDef>();
        public NamedAssetCollection<UnlockableDef> unlockableDefs = new NamedAssetCollection<UnlockableDef>();
        public NamedAssetCollection<SurvivorDef> survivorDefs = new NamedAssetCollection<SurvivorDef>();
        public NamedAssetCollection<EffectDef> effectDefs = new NamedAssetCollection<EffectDef>();
        public NamedAssetCollection<NetworkSoundEventDef> networkSoundEventDefs = new NamedAssetCollection<NetworkSoundEventDef>();
        public NamedAssetCollection<Type> entityStateTypes = new NamedAssetCollection<Type>();
        public NamedAssetCollection<ExpansionDef> expansionDefs = new NamedAssetCollection<ExpansionDef>();

        public static void Copy(ContentPack src, ContentPack dest)
        {
            dest.identifier = src.identifier;
            foreach (var f in typeof(ContentPack).GetFields())
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(NamedAssetCollection<>))
                    f.FieldType.GetMethod("CopyFrom").Invoke(f.GetValue(dest), new[] { f.GetValue(src) });
        }
    }

    /// <summary>
    /// Progress reports are dropped in this stub, while RoR2 uses them to track its loading
    /// progress.
    /// </summary>
    public class LoadStaticContentAsyncArgs { public void ReportProgress(float progress) { } }
    public class GetContentPackAsyncArgs { public ContentPack output = new ContentPack(); public void ReportProgress(float progress) { } }
    public class FinalizeAsyncArgs { public void ReportProgress(float progress) { } }

    public interface IContentPackProvider
    {
        string identifier { get; }
        IEnumerator LoadStaticContentAsync(LoadStaticContentAsyncArgs args);
        IEnumerator GenerateContentPackAsync(GetContentPackAsyncArgs args);
        IEnumerator FinalizeAsync(FinalizeAsyncArgs args);
    }

    public static class ContentManager
    {
        public delegate void AddContentPackProviderDelegate(IContentPackProvider contentPackProvider);
        public static event Action<AddContentPackProviderDelegate> collectContentPackProviders;
        public static readonly List<ContentPack> allLoadedContentPacks = new List<ContentPack>();

        // The host's control: runs every provider's loading steps to the end and fills the catalogs with their packs.
        public static void LoadContentPacks()
        {
            var providers = new List<IContentPackProvider>();
            collectContentPackProviders?.Invoke(p => providers.Add(p));
            foreach (var p in providers) Run(p.LoadStaticContentAsync(new LoadStaticContentAsyncArgs()));
            foreach (var p in providers)
            {
                var args = new GetContentPackAsyncArgs();
                Run(p.GenerateContentPackAsync(args));
                if (args.output.identifier == null) args.output.identifier = p.identifier;
                allLoadedContentPacks.Add(args.output);
            }
            foreach (var p in providers) Run(p.FinalizeAsync(new FinalizeAsyncArgs()));
            Catalogs.Build(allLoadedContentPacks);
        }

        /// <summary>
        /// Steps run back to back in one call, and nested enumerators are run to the end in place.
        /// Any other yielded value, such as a wait, is stepped past at once instead of pausing the
        /// way a Unity coroutine would.
        /// </summary>
        static void Run(IEnumerator e)
        {
            if (e == null) return;
            while (e.MoveNext()) if (e.Current is IEnumerator inner) Run(inner);
        }
    }
}
