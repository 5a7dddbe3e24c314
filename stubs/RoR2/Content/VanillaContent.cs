// Stand-in for RoR2's built-in content: the vanilla items and equipment the mod names, each a blank def with its name.
using UnityEngine;

namespace RoR2
{
    internal static class Def
    {
        internal static ItemDef Item(string name) { var d = ScriptableObject.CreateInstance<ItemDef>(); d.name = name; return d; }
        internal static EquipmentDef Equipment(string name) { var d = ScriptableObject.CreateInstance<EquipmentDef>(); d.name = name; return d; }
    }

    public static partial class RoR2Content
    {
        public static class Items
        {
            public static ItemDef AlienHead = Def.Item("AlienHead");
            public static ItemDef AutoCastEquipment = Def.Item("AutoCastEquipment");
            public static ItemDef Bandolier = Def.Item("Bandolier");
            public static ItemDef BarrierOnKill = Def.Item("BarrierOnKill");
            public static ItemDef BleedOnHit = Def.Item("BleedOnHit");
            public static ItemDef BonusGoldPackOnKill = Def.Item("BonusGoldPackOnKill");
            public static ItemDef BoostEquipmentRecharge = Def.Item("BoostEquipmentRecharge");
            public static ItemDef BounceNearby = Def.Item("BounceNearby");
            public static ItemDef ChainLightning = Def.Item("ChainLightning");
            public static ItemDef EquipmentMagazine = Def.Item("EquipmentMagazine");
            public static ItemDef ExplodeOnDeath = Def.Item("ExplodeOnDeath");
            public static ItemDef ExtraLife = Def.Item("ExtraLife");
            public static ItemDef FallBoots = Def.Item("FallBoots");
            public static ItemDef Feather = Def.Item("Feather");
            public static ItemDef FireballsOnHit = Def.Item("FireballsOnHit");
            public static ItemDef GhostOnKill = Def.Item("GhostOnKill");
            public static ItemDef HeadHunter = Def.Item("HeadHunter");
            public static ItemDef Hoof = Def.Item("Hoof");
            public static ItemDef IgniteOnKill = Def.Item("IgniteOnKill");
            public static ItemDef JumpBoost = Def.Item("JumpBoost");
            public static ItemDef KillEliteFrenzy = Def.Item("KillEliteFrenzy");
            public static ItemDef LightningStrikeOnHit = Def.Item("LightningStrikeOnHit");
            public static ItemDef LunarBadLuck = Def.Item("LunarBadLuck");
            public static ItemDef Missile = Def.Item("Missile");
            public static ItemDef SecondarySkillMagazine = Def.Item("SecondarySkillMagazine");
            public static ItemDef ShinyPearl = Def.Item("ShinyPearl");
            public static ItemDef SprintBonus = Def.Item("SprintBonus");
            public static ItemDef SprintOutOfCombat = Def.Item("SprintOutOfCombat");
            public static ItemDef Squid = Def.Item("Squid");
            public static ItemDef StickyBomb = Def.Item("StickyBomb");
            public static ItemDef StunChanceOnHit = Def.Item("StunChanceOnHit");
            public static ItemDef Talisman = Def.Item("Talisman");
            public static ItemDef Tooth = Def.Item("Tooth");
            public static ItemDef UtilitySkillMagazine = Def.Item("UtilitySkillMagazine");
            public static ItemDef WarCryOnMultiKill = Def.Item("WarCryOnMultiKill");
            public static ItemDef WardOnLevel = Def.Item("WardOnLevel");
            public static ItemDef Medkit = Def.Item("Medkit");
            public static ItemDef ArmorReductionOnHit = Def.Item("ArmorReductionOnHit");
            public static ItemDef ArmorPlate = Def.Item("ArmorPlate");
            public static ItemDef DeathMark = Def.Item("DeathMark");
            public static ItemDef SprintArmor = Def.Item("SprintArmor");
            public static ItemDef Bear = Def.Item("Bear");
            public static ItemDef BarrierOnOverHeal = Def.Item("BarrierOnOverHeal");
            public static ItemDef AttackSpeedOnCrit = Def.Item("AttackSpeedOnCrit");
            public static ItemDef Syringe = Def.Item("Syringe");
            public static ItemDef Behemoth = Def.Item("Behemoth");
            public static ItemDef CritGlasses = Def.Item("CritGlasses");
            public static ItemDef IceRing = Def.Item("IceRing");
            public static ItemDef FireRing = Def.Item("FireRing");
            public static ItemDef ShockNearby = Def.Item("ShockNearby");
            public static ItemDef LaserTurbine = Def.Item("LaserTurbine");
        }

        public static class Equipment
        {
            public static EquipmentDef QuestVolatileBattery = Def.Equipment("QuestVolatileBattery");
            public static EquipmentDef Saw = Def.Equipment("Saw");
            public static EquipmentDef BossHunter = Def.Equipment("BossHunter");
        }
    }

    public static partial class DLC1Content
    {
        public static class Items
        {
            public static ItemDef AttackSpeedAndMoveSpeed = Def.Item("AttackSpeedAndMoveSpeed");
            public static ItemDef BleedOnHitVoid = Def.Item("BleedOnHitVoid");
            public static ItemDef ChainLightningVoid = Def.Item("ChainLightningVoid");
            public static ItemDef CritGlassesVoid = Def.Item("CritGlassesVoid");
            public static ItemDef EquipmentMagazineVoid = Def.Item("EquipmentMagazineVoid");
            public static ItemDef HalfAttackSpeedHalfCooldowns = Def.Item("HalfAttackSpeedHalfCooldowns");
            public static ItemDef HalfSpeedDoubleHealth = Def.Item("HalfSpeedDoubleHealth");
            public static ItemDef MoreMissile = Def.Item("MoreMissile");
            public static ItemDef MoveSpeedOnKill = Def.Item("MoveSpeedOnKill");
            public static ItemDef PermanentDebuffOnHit = Def.Item("PermanentDebuffOnHit");
            public static ItemDef RandomEquipmentTrigger = Def.Item("RandomEquipmentTrigger");
            public static ItemDef SlowOnHitVoid = Def.Item("SlowOnHitVoid");
            public static ItemDef StrengthenBurn = Def.Item("StrengthenBurn");
            public static ItemDef ImmuneToDebuff = Def.Item("ImmuneToDebuff");
            public static ItemDef BearVoid = Def.Item("BearVoid");
            public static ItemDef CritDamage = Def.Item("CritDamage");
        }
    }

    public static partial class DLC2Content
    {
        public static class Items
        {
            public static ItemDef BoostAllStats = Def.Item("BoostAllStats");
            public static ItemDef IncreaseDamageOnMultiKill = Def.Item("IncreaseDamageOnMultiKill");
            public static ItemDef KnockBackHitEnemies = Def.Item("KnockBackHitEnemies");
            public static ItemDef LowerPricedChests = Def.Item("LowerPricedChests");
            public static ItemDef MeteorAttackOnHighDamage = Def.Item("MeteorAttackOnHighDamage");
            public static ItemDef SpeedBoostPickup = Def.Item("SpeedBoostPickup");
            public static ItemDef StunAndPierce = Def.Item("StunAndPierce");
            public static ItemDef TriggerEnemyDebuffs = Def.Item("TriggerEnemyDebuffs");
        }
    }

    public static partial class DLC3Content
    {
        public static class Items
        {
            public static ItemDef JumpDamageStrike = Def.Item("JumpDamageStrike");
        }
    }

    public static partial class DLC4Content
    {
        public static class Items
        {
            public static ItemDef DreamDemon = Def.Item("DreamDemon");
            public static ItemDef SanguineChalice = Def.Item("SanguineChalice");
            public static ItemDef VileCenser = Def.Item("VileCenser");
        }
    }
}

namespace RoR2.Items
{
    /// <summary>
    /// The body is empty here, unlike RoR2, whose behaviour teleports a minion back toward its
    /// owner once it strays too far.
    /// </summary>
    public class MinionLeashBodyBehavior : MonoBehaviour { }
}
