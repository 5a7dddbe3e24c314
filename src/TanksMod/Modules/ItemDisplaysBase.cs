/*
 * Lets each body supply its display rules through SetItemDisplayRules, then writes them into the
 * given rule set. Any group whose key asset could not be found is dropped.
 */
using RoR2;
using System.Collections.Generic;

namespace TanksMod.Modules
{
    internal abstract class ItemDisplaysBase
    {
        public void SetItemDisplays(ItemDisplayRuleSet itemDisplayRuleSet)
        {
            List<ItemDisplayRuleSet.KeyAssetRuleGroup> itemDisplayRules = new List<ItemDisplayRuleSet.KeyAssetRuleGroup>();
            SetItemDisplayRules(itemDisplayRules);
            itemDisplayRuleSet.keyAssetRuleGroups = itemDisplayRules.FindAll(rule => rule.keyAsset != null).ToArray();
        }

        protected abstract void SetItemDisplayRules(List<ItemDisplayRuleSet.KeyAssetRuleGroup> itemDisplayRules);
    }
}
