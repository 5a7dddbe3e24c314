/*
 * Builds item display rules that parent a prefab to a named child of the model, and groups them
 * under the game item or equipment they belong to. Display prefabs are loaded by name from the
 * game's legacy resources and cached under a lower-case key, and Init empties that cache. A key
 * name that matches no item or equipment yields a null key asset, which ItemDisplaysBase later
 * filters out.
 */
using RoR2;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TanksMod.Modules
{
    internal static class ItemDisplays
    {
        private static Dictionary<string, GameObject> itemDisplayPrefabs = new Dictionary<string, GameObject>();

        internal static void Init()
        {
            itemDisplayPrefabs.Clear();
        }

        internal static GameObject LoadDisplay(string name)
        {
            if (!itemDisplayPrefabs.TryGetValue(name.ToLowerInvariant(), out GameObject display))
                itemDisplayPrefabs[name.ToLowerInvariant()] = display = LegacyResourcesAPI.Load<GameObject>("Prefabs/ItemDisplays/" + name);
            return display;
        }

        internal static ItemDisplayRule CreateDisplayRule(GameObject itemPrefab, string childName, Vector3 position, Vector3 rotation, Vector3 scale)
        {
            return new ItemDisplayRule
            {
                ruleType = ItemDisplayRuleType.ParentedPrefab,
                childName = childName,
                followerPrefab = itemPrefab,
                limbMask = LimbFlags.None,
                localPos = position,
                localAngles = rotation,
                localScale = scale
            };
        }

        internal static ItemDisplayRuleSet.KeyAssetRuleGroup CreateDisplayRuleGroupWithRules(string keyName, params ItemDisplayRule[] rules)
        {
            return new ItemDisplayRuleSet.KeyAssetRuleGroup
            {
                keyAsset = GetKeyAsset(keyName),
                displayRuleGroup = new DisplayRuleGroup { rules = rules }
            };
        }

        // The item or equipment of that name among the game's own content.
        private static UnityEngine.Object GetKeyAsset(string keyName)
        {
            // Searches for the exact field name in these three classes in this order; a name found
            // in more than one resolves to the first.
            foreach (Type contentType in new[] { typeof(RoR2Content.Items), typeof(RoR2Content.Equipment), typeof(DLC1Content.Items) })
            {
                var field = contentType.GetField(keyName);
                if (field != null) return field.GetValue(null) as UnityEngine.Object;
            }
            Debug.LogWarning("No item or equipment named " + keyName + " for an item display.");
            return null;
        }
    }
}
