/*
 * Base for custom item tiers. A subclass supplies the restack, scrap and drop flags, a name and a
 * background. CreateTier copies these and the two colour indices into one ItemTierDef, adds
 * display prefabs and registers the def with Content. The generic subclass keeps one instance per
 * tier type.
 */
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;
using RoR2;

namespace TanksMod.Modules.ItemTiers
{
    public abstract class ItemTierBase
    {
        /// <summary>
        /// Made when the field initialises, so each tier object owns exactly one def that
        /// CreateTier fills in.
        /// </summary>
        public RoR2.ItemTierDef itemTierDef = ScriptableObject.CreateInstance<ItemTierDef>();
        public ColorCatalog.ColorIndex colorIndex = new ColorCatalog.ColorIndex();
        public ColorCatalog.ColorIndex darkColorIndex = new ColorCatalog.ColorIndex();

        public abstract void Init();

        public virtual bool canRestack { get; }

        public virtual bool canScrap { get; }

        public virtual bool isDroppable { get; }

        public virtual string tierName { get; }

        public virtual Texture background { get; }

        public void CreateTier()
        {
            itemTierDef.canRestack = this.canRestack;
            itemTierDef.canScrap = this.canScrap;
            itemTierDef.isDroppable = this.isDroppable;
            itemTierDef.name = this.tierName;

            itemTierDef.colorIndex = this.colorIndex;
            itemTierDef.darkColorIndex = this.darkColorIndex;

            // Both prefabs come from the same address. WaitForCompletion blocks until the asset
            // has loaded.
            itemTierDef.dropletDisplayPrefab = Addressables.LoadAssetAsync<GameObject>("RoR2/Base/UI/HighlightTier1Item.prefab").WaitForCompletion();
            itemTierDef.highlightPrefab = Addressables.LoadAssetAsync<GameObject>("RoR2/Base/UI/HighlightTier1Item.prefab").WaitForCompletion();
            itemTierDef.tier = (ItemTier)1000;

            itemTierDef.bgIconTexture = background;

            Content.AddItemTierDef(itemTierDef);
        }
    }

    public abstract class ItemTierBase<T> : ItemTierBase where T : ItemTierBase<T>
    {
        public static T instance;

        /// <summary>
        /// A second construction of the same T throws InvalidOperationException. The static
        /// instance is separate for each closed generic type.
        /// </summary>
        public ItemTierBase()
        {
            if (instance != null)
            {
                throw new InvalidOperationException();
            }
            instance = this as T;
        }
    }
}
