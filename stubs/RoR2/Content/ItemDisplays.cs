// Stand-in for RoR2's item display rules: which display prefab follows which child of a model for an item or equipment.
using System;
using UnityEngine;

namespace RoR2
{
    public enum ItemDisplayRuleType { ParentedPrefab, LimbMask }

    [Flags] public enum LimbFlags { None = 0, Head = 1, RightArm = 2, LeftArm = 4, RightCalf = 8, LeftCalf = 16, All = 31 }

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
        public bool isEmpty => rules == null || rules.Length == 0;
        public void AddDisplayRule(ItemDisplayRule rule) { var r = rules ?? new ItemDisplayRule[0]; Array.Resize(ref r, r.Length + 1); r[r.Length - 1] = rule; rules = r; }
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

        public bool isEmpty => keyAssetRuleGroups == null || keyAssetRuleGroups.Length == 0;

        public DisplayRuleGroup FindDisplayRuleGroup(UnityEngine.Object keyAsset)
        {
            if (keyAsset && keyAssetRuleGroups != null) foreach (var g in keyAssetRuleGroups) if (g.keyAsset == keyAsset) return g.displayRuleGroup;
            return DisplayRuleGroup.empty;
        }

        public void GenerateRuntimeValues() { }
    }
}
