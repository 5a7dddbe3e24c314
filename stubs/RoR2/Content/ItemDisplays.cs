// Stand-in for RoR2's item display rules: which display prefab follows which child of a model for an item or equipment.
using System;
using UnityEngine;

namespace RoR2
{
    public enum ItemDisplayRuleType { ParentedPrefab }

    [Flags] public enum LimbFlags { None = 0, Head = 1, All = 31 }

    [Serializable]
    public struct ItemDisplayRule
    {
        public ItemDisplayRuleType ruleType;
        public GameObject followerPrefab;
        public string childName;
        public Vector3 localPos;
        public Vector3 localAngles;
        public Vector3 localScale;
        public LimbFlags limbMask;
    }

    [Serializable]
    public struct DisplayRuleGroup
    {
        public ItemDisplayRule[] rules;
        public static readonly DisplayRuleGroup empty = new DisplayRuleGroup { rules = null };
    }

    public class ItemDisplayRuleSet : ScriptableObject
    {
        [Serializable]
        public struct KeyAssetRuleGroup
        {
            public UnityEngine.Object keyAsset;
            public DisplayRuleGroup displayRuleGroup;
        }

        public KeyAssetRuleGroup[] keyAssetRuleGroups = new KeyAssetRuleGroup[0];
    }
}
