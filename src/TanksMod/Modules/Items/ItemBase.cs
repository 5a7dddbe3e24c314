/*
 * Base for items. A subclass gives the name, the token stem, texts, model, icon and tier.
 * CreateLanguage registers four strings under keys built as prefix + "_ITEM_" + itemNameToken + a
 * suffix, and CreateItem builds an ItemDef that points at those same keys and registers it with
 * Content. GetCount reads itemDef, which CreateItem sets.
 */
using System;
using RoR2;
using UnityEngine;
using R2API;
using UnityEngine.Networking;

namespace TanksMod.Modules.Items
{
    public abstract class ItemBase
    {
        public abstract string itemName { get; }
        public abstract string itemNameToken { get; }
        public virtual string itemDescription { get; } = "No description";
        public virtual string itemPickupDesc { get; } = "No description";
        public virtual string itemLoreDesc { get; } = "[dt null- unable to relocate source] []";
        /// <summary>
        /// When not overridden, these load a placeholder pickup model and icon through Resources.
        /// </summary>
        public virtual GameObject itemModel { get; } = Resources.Load<GameObject>("Prefabs/PickupModels/PickupMystery");

        public virtual Sprite itemIcon { get; } = Resources.Load<Sprite>("Textures/MiscIcons/texMysteryIcon");

        public virtual bool hidden { get; } = false;

        public virtual bool canRemove { get; } = true;

        public virtual ItemTierDef customTierDef { get; } = null;
        public virtual ItemTag[] tags { get; }

        public RoR2.ItemDef itemDef;
        public virtual ItemTier tier { get; } = ItemTier.Tier1;

        public abstract void Init();

        public abstract void Hooks();

        /// <summary>
        /// With itemNameToken "GUN" the keys end in _ITEM_GUN_NAME, _DESC, _PICK and _LORE. An
        /// empty token registers nothing, and an empty text registers an empty string under its
        /// key.
        /// </summary>
        protected void CreateLanguage()
        {
            if (!String.IsNullOrEmpty(itemNameToken))
            {
                if (!String.IsNullOrEmpty(itemName))
                    LanguageAPI.Add(prefix + "_ITEM_" + itemNameToken + "_NAME", itemName);
                else
                    LanguageAPI.Add(prefix + "_ITEM_" + itemNameToken + "_NAME", "");

                if (!String.IsNullOrEmpty(itemDescription))
                    LanguageAPI.Add(prefix + "_ITEM_" + itemNameToken + "_DESC", itemDescription);
                else
                    LanguageAPI.Add(prefix + "_ITEM_" + itemNameToken + "_DESC", "");

                if (!String.IsNullOrEmpty(itemPickupDesc))
                    LanguageAPI.Add(prefix + "_ITEM_" + itemNameToken + "_PICK", itemPickupDesc);
                else
                    LanguageAPI.Add(prefix + "_ITEM_" + itemNameToken + "_PICK", "");

                if (!String.IsNullOrEmpty(itemLoreDesc))
                    LanguageAPI.Add(prefix + "_ITEM_" + itemNameToken + "_LORE", itemLoreDesc);
                else
                    LanguageAPI.Add(prefix + "_ITEM_" + itemNameToken + "_LORE", "");
            }
        }

        /// <summary>
        /// A null body or inventory counts as zero items.
        /// </summary>
        public int GetCount(CharacterBody body)
        {
            if (body == null)
            {
                return 0;
            }
            if (body.inventory == null)
            {
                return 0;
            }
            return body.inventory.GetItemCount(itemDef);
        }

        protected void CreateItem()
        {
            itemDef = ScriptableObject.CreateInstance<ItemDef>();
            // Spaces are removed, so "Big Gun" becomes "BigGun". A null itemName throws here.
            itemDef.name = itemName.Replace(" ", "");
            itemDef.nameToken = prefix + "_ITEM_" + itemNameToken + "_NAME";
            itemDef.descriptionToken = prefix + "_ITEM_" + itemNameToken + "_DESC";
            itemDef.pickupToken = prefix + "_ITEM_" + itemNameToken + "_PICK";
            itemDef.loreToken = prefix + "_ITEM_" + itemNameToken + "_LORE";
            itemDef.pickupModelPrefab = itemModel;
            itemDef.pickupIconSprite = itemIcon;
            itemDef.hidden = hidden;
            itemDef.canRemove = canRemove;
            // The custom tier def and the enum tier are both set. customTierDef is null unless
            // overridden.
            itemDef._itemTierDef = customTierDef;
            itemDef.deprecatedTier = tier;
            itemDef.tags = tags;
            Content.AddItemDef(itemDef); 
        }

        /// <summary>
        /// Field initializers run before any constructor, so the prefix is set by the time Init
        /// calls the builders.
        /// </summary>
        protected string prefix = "PELMETIX";

    }

    public abstract class ItemBase<T> : ItemBase where T : ItemBase<T>
    {
        public static T instance { get; private set; }

        /// <summary>
        /// Unlike ItemTierBase, later constructions do not throw. The first object stays in
        /// instance.
        /// </summary>
        public ItemBase()
        {
            if (instance == null)
            {
                instance = this as T;
            }
        }
    }
}
