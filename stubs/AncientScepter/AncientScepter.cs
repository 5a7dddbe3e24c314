// Stand-in for the Ancient Scepter mod: its plug-in, and the scepter item whose holder gets the skill upgrades registered with it.
using System.Collections.Generic;
using UnityEngine;
using BepInEx;
using RoR2;
using RoR2.Skills;

namespace AncientScepter
{
    [BepInPlugin("com.DestroyedClone.AncientScepter", "StandaloneAncientScepter", "1.1.1")]
    public class AncientScepterMain : BaseUnityPlugin
    {
        private void Awake() { AncientScepterItem.instance = new AncientScepterItem(); }
    }

    public class AncientScepterItem
    {
        public static AncientScepterItem instance;

        public class ScepterReplacer
        {
            public string bodyName;
            public SkillSlot slotIndex;
            public int variantIndex;
            public SkillDef replDef;
        }

        public readonly List<ScepterReplacer> scepterReplacers = new List<ScepterReplacer>();
        public ItemDef ItemDef;

        public AncientScepterItem()
        {
            ItemDef = ScriptableObject.CreateInstance<ItemDef>();
            ItemDef.name = "ITEM_ANCIENT_SCEPTER";
            ItemDef.nameToken = "ITEM_ANCIENT_SCEPTER_NAME";
            R2API.ContentManagement.R2APIContentManager.ItemDefs.Add(ItemDef);
            CharacterBody.onBodyStartGlobal += body => { if (body.inventory) body.inventory.onInventoryChanged += () => HandleScepterSkill(body); HandleScepterSkill(body); };
        }

        // A holder of the scepter gets the upgrade of each skill variant registered for its body; the upgrade goes when the scepter does.
        public void HandleScepterSkill(CharacterBody body)
        {
            if (!body || !body.skillLocator) return;
            bool held = body.inventory && body.inventory.GetItemCount(ItemDef) > 0;
            foreach (var r in scepterReplacers)
            {
                var slot = body.skillLocator.GetSkill(r.slotIndex);
                if (!slot || BodyCatalog.GetBodyName(body.bodyIndex) != r.bodyName) continue;
                var variants = slot.skillFamily ? slot.skillFamily.variants : null;
                bool match = variants != null && r.variantIndex < variants.Length && slot.baseSkill == variants[r.variantIndex].skillDef;
                if (held && match) slot.SetSkillOverride(body, r.replDef, GenericSkill.SkillOverridePriority.Upgrade);
                else slot.UnsetSkillOverride(body, r.replDef, GenericSkill.SkillOverridePriority.Upgrade);
            }
        }

        public bool RegisterScepterSkill(SkillDef replacingDef, string targetBodyName, SkillSlot targetSlot, int targetVariant)
        {
            if (replacingDef == null || targetVariant < 0 || scepterReplacers.Exists(r => r.bodyName == targetBodyName && r.slotIndex == targetSlot && r.variantIndex == targetVariant)) return false;
            scepterReplacers.Add(new ScepterReplacer { bodyName = targetBodyName, slotIndex = targetSlot, variantIndex = targetVariant, replDef = replacingDef });
            return true;
        }
    }
}
