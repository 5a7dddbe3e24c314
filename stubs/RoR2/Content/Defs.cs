// Stand-in for RoR2's content definitions: survivors, unlockables, items, equipment, item tiers, skins and expansions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RoR2
{
    public class SurvivorDef : ScriptableObject
    {
        public GameObject bodyPrefab;
        public GameObject displayPrefab;
        public UnlockableDef unlockableDef;
        public ExpansionManagement.ExpansionDef requiredExpansion;
        public string displayNameToken;
        public string descriptionToken;
        public string outroFlavorToken;
        public string mainEndingEscapeFailureFlavorToken;
        public Color primaryColor;
        public float desiredSortPosition;
        public bool hidden;
        public SurvivorIndex survivorIndex = SurvivorIndex.None;
        string _cachedName;
        public string cachedName { get => _cachedName ?? name; set { _cachedName = value; name = value; } }
    }

    public class UnlockableDef : ScriptableObject
    {
        public string nameToken;
        public bool hidden;
        public Sprite achievementIcon;
        public int sortScore;
        public UnlockableIndex index = UnlockableIndex.None;
        public Func<string> getHowToUnlockString;
        public Func<string> getUnlockedString;
        string _cachedName;
        public string cachedName { get => _cachedName ?? name; set { _cachedName = value; name = value; } }
    }

    public enum ItemIndex { None = -1 }
    public enum EquipmentIndex { None = -1 }
    public enum ItemTier { Tier1, Tier2, Tier3, Lunar, Boss, NoTier, VoidTier1, VoidTier2, VoidTier3, VoidBoss, AssignedAtRuntime }
    public enum ItemTag { Any, Damage, Healing, Utility, OnKillEffect, EquipmentRelated, SprintRelated, WorldUnique, LowHealth, AIBlacklist, Cleansable, BrotherBlacklist, CannotSteal, CannotCopy, CannotDuplicate, HoldoutZoneRelated, InteractableRelated, ObliterationRelated, OnStageBeginEffect }

    public static class ColorCatalog
    {
        public enum ColorIndex { None, Tier1Item, Tier2Item, Tier3Item, LunarItem, Equipment, Interactable, Teleporter, Money, Blood, Unaffordable, Unlockable, LunarCoin, BossItem, Error, EasyDifficulty, NormalDifficulty, HardDifficulty, Tier1ItemDark, Tier2ItemDark, Tier3ItemDark, LunarItemDark, BossItemDark, WIP, ArtifactCoin, VoidItem, VoidItemDark, VoidCoin }
    }

    public class ItemTierDef : ScriptableObject
    {
        public ItemTier tier;
        public Texture bgIconTexture;
        public ColorCatalog.ColorIndex colorIndex;
        public ColorCatalog.ColorIndex darkColorIndex;
        public bool isDroppable;
        public bool canScrap;
        public bool canRestack = true;
        public GameObject highlightPrefab;
        public GameObject dropletDisplayPrefab;
    }

    public class ItemDef : ScriptableObject
    {
        public ItemIndex itemIndex = ItemIndex.None;
        public string nameToken, pickupToken, descriptionToken, loreToken;
        public ItemTierDef _itemTierDef;
        public ItemTier deprecatedTier;
        public GameObject pickupModelPrefab;
        public Sprite pickupIconSprite;
        public bool hidden;
        public bool canRemove = true;
        public ItemTag[] tags = new ItemTag[0];
        public UnlockableDef unlockableDef;
        public ExpansionManagement.ExpansionDef requiredExpansion;
        public ItemTier tier { get => _itemTierDef ? _itemTierDef.tier : deprecatedTier; set => deprecatedTier = value; }
        public bool ContainsTag(ItemTag tag) => tags != null && Array.IndexOf(tags, tag) >= 0;
    }

    public class EquipmentDef : ScriptableObject
    {
        public EquipmentIndex equipmentIndex = EquipmentIndex.None;
        public string nameToken, pickupToken, descriptionToken, loreToken;
        public GameObject pickupModelPrefab;
        public Sprite pickupIconSprite;
        public float cooldown;
        public bool isLunar, isBoss, canDrop = true, enigmaCompatible, appearsInSinglePlayer = true, appearsInMultiPlayer = true;
    }

    public class SkinDef : ScriptableObject
    {
        [Serializable] public struct GameObjectActivation { public GameObject gameObject; public bool shouldActivate; }
        [Serializable] public struct MeshReplacement { public Renderer renderer; public Mesh mesh; }
        [Serializable] public struct ProjectileGhostReplacement { public GameObject projectilePrefab; public GameObject projectileGhostReplacementPrefab; }
        [Serializable] public struct MinionSkinReplacement { public GameObject minionBodyPrefab; public SkinDef minionSkin; }

        public SkinDef[] baseSkins = new SkinDef[0];
        public Sprite icon;
        public string nameToken;
        public UnlockableDef unlockableDef;
        public GameObject rootObject;
        public CharacterModel.RendererInfo[] rendererInfos = new CharacterModel.RendererInfo[0];
        public GameObjectActivation[] gameObjectActivations = new GameObjectActivation[0];
        public MeshReplacement[] meshReplacements = new MeshReplacement[0];
        public ProjectileGhostReplacement[] projectileGhostReplacements = new ProjectileGhostReplacement[0];
        public MinionSkinReplacement[] minionSkinReplacements = new MinionSkinReplacement[0];
        public SkinIndex skinIndex = SkinIndex.None;

        public void Apply(GameObject modelObject)
        {
            if (baseSkins != null) foreach (var b in baseSkins) if (b) b.Apply(modelObject);
            var model = modelObject ? modelObject.GetComponent<CharacterModel>() : null;
            if (model && rendererInfos != null && rendererInfos.Length > 0) model.baseRendererInfos = (CharacterModel.RendererInfo[])rendererInfos.Clone();
            if (gameObjectActivations != null) foreach (var a in gameObjectActivations) if (a.gameObject) a.gameObject.SetActive(a.shouldActivate);
        }
    }

    public enum SkinIndex { None = -1 }

    public class ModelSkinController : MonoBehaviour
    {
        public SkinDef[] skins = new SkinDef[0];
        public int currentSkinIndex = -1;
        public CharacterModel characterModel;

        public void ApplySkin(int skinIndex)
        {
            if (skins == null || skinIndex < 0 || skinIndex >= skins.Length) return;
            currentSkinIndex = skinIndex;
            if (skins[skinIndex]) skins[skinIndex].Apply(gameObject);
        }

        public System.Collections.IEnumerator ApplySkinAsync(int skinIndex) { ApplySkin(skinIndex); return new object[0].GetEnumerator(); }
    }
}

namespace RoR2.ExpansionManagement
{
    public class ExpansionDef : ScriptableObject
    {
        public string nameToken;
        public string descriptionToken;
        public Sprite iconSprite;
        public Sprite disabledIconSprite;
        public GameObject runBehaviorPrefab;
    }
}
