// Stand-in for the Ancient Scepter mod: its plug-in, and the scepter item recording the skill upgrades registered with it.
using System.Collections.Generic;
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

        public bool RegisterScepterSkill(SkillDef replacingDef, string targetBodyName, SkillSlot targetSlot, int targetVariant)
        {
            if (replacingDef == null || targetVariant < 0 || scepterReplacers.Exists(r => r.bodyName == targetBodyName && r.slotIndex == targetSlot && r.variantIndex == targetVariant)) return false;
            scepterReplacers.Add(new ScepterReplacer { bodyName = targetBodyName, slotIndex = targetSlot, variantIndex = targetVariant, replDef = replacingDef });
            return true;
        }
    }
}
