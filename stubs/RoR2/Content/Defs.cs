// Stand-in for RoR2's content definitions: survivors, unlockables, items, equipment, item tiers, skins and expansions.
using System;
using UnityEngine;

namespace RoR2
{
    public class SurvivorDef : ScriptableObject
    {
        public GameObject bodyPrefab;
        public GameObject displayPrefab;
        public UnlockableDef unlockableDef;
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
        public Sprite achievementIcon;
        public UnlockableIndex index = UnlockableIndex.None;
        public Func<string> getHowToUnlockString;
        public Func<string> getUnlockedString;
        string _cachedName;
        public string cachedName { get => _cachedName ?? name; set { _cachedName = value; name = value; } }
    }

    public enum ItemIndex { None = -1 }
    public enum EquipmentIndex { None = -1 }
    public enum ItemTier { Tier1, Lunar }
    public enum ItemTag { Damage, Healing, Utility }

    public static class ColorCatalog
    {
        public enum ColorIndex { None, Equipment, Error }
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
        public ItemTier tier { get => _itemTierDef ? _itemTierDef.tier : deprecatedTier; set => deprecatedTier = value; }
    }

    public class EquipmentDef : ScriptableObject
    {
        public EquipmentIndex equipmentIndex = EquipmentIndex.None;
        public float cooldown;
    }

    public class SkinDef : ScriptableObject
    {
        [Serializable] public struct GameObjectActivation { public GameObject gameObject; public bool shouldActivate; }

        public SkinDef[] baseSkins = new SkinDef[0];
        public Sprite icon;
        public string nameToken;
        public UnlockableDef unlockableDef;
        public GameObject rootObject;
        public CharacterModel.RendererInfo[] rendererInfos = new CharacterModel.RendererInfo[0];
        public GameObjectActivation[] gameObjectActivations = new GameObjectActivation[0];

        /// <summary>
        /// Only base skins, renderer infos and object activations are applied here, while RoR2's
        /// skins also swap meshes and can reskin minions and projectile ghosts.
        /// </summary>
        public void Apply(GameObject modelObject)
        {
            if (baseSkins != null) foreach (var b in baseSkins) if (b) b.Apply(modelObject);
            var model = modelObject ? modelObject.GetComponent<CharacterModel>() : null;
            if (model && rendererInfos != null && rendererInfos.Length > 0) model.baseRendererInfos = (CharacterModel.RendererInfo[])rendererInfos.Clone();
            if (gameObjectActivations != null) foreach (var a in gameObjectActivations) if (a.gameObject) a.gameObject.SetActive(a.shouldActivate);
        }
    }

    public class ModelSkinController : MonoBehaviour
    {
        public SkinDef[] skins = new SkinDef[0];
        public int currentSkinIndex = -1;

        public void ApplySkin(int skinIndex)
        {
            if (skins == null || skinIndex < 0 || skinIndex >= skins.Length) return;
            currentSkinIndex = skinIndex;
            if (skins[skinIndex]) skins[skinIndex].Apply(gameObject);
        }

        /// <summary>
        /// The skin is applied at once and an empty enumerator is returned, while RoR2 loads the
        /// skin's assets asynchronously before applying it.
        /// </summary>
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
    }
}
