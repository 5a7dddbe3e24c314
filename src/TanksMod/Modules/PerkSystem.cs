/*
 * Hooks every body as it starts, and for the mod's tanks adds stat bonuses from perk components on
 * the active turret each time stats are recalculated. On the server, money-generating perks under
 * the body get its master and start earning. Init should run once, because each call adds another
 * global handler and every tank would then subscribe its perks repeatedly.
 */
using RoR2;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.User;
using TanksMod.Modules.Components.User.CustomPerks;
using UnityEngine.Networking;

namespace TanksMod.Modules
{
    internal static class PerkSystem
    {
        internal static void Init()
        {
            CharacterBody.onBodyStartGlobal += OnBodyStart;
        }

        private static void OnBodyStart(CharacterBody body)
        {
            if (!Helpers.HasRequiredTankBodyType(body)) return;
            // Hooking the recalculation means the bonuses are reapplied whenever stats are
            // rebuilt, rather than added once and lost.
            body.onRecalculateStats += ApplyPerks;
            // Recalculates at once so the turret's perks take effect from the start.
            body.RecalculateStats();
            // Money is handled only on the server, and a body without a master has no one to pay.
            if (!NetworkServer.active || !body.master) return;
            // The true argument includes inactive children, so money perks under hidden objects
            // start as well.
            foreach (MoneyGeneratePerk moneyPerk in body.GetComponentsInChildren<MoneyGeneratePerk>(true))
            {
                moneyPerk.master = body.master;
                moneyPerk.BeginGeneratingMoney();
            }
        }

        // Stat perks of the chosen turret; the cooldown perks are applied by TankController.
        private static void ApplyPerks(CharacterBody body)
        {
            TankConfiguration config = body.GetComponent<TankConfiguration>();
            if (!config || !config.currentActiveTurret) return;
            // Only active perks are read, and they apply in component order. A flat bonus placed
            // before a multiplier gets multiplied, and one placed after does not: health 100 with
            // +20 then x1.5 gives 180, the other way round 170.
            foreach (Perk perk in config.currentActiveTurret.GetComponentsInChildren<Perk>())
            {
                // The same bonus serves as a percent for the Multi stats (25 gives 1.25) and as a
                // flat amount for the others.
                float multi = 1f + perk.bonus * 0.01f;
                switch (perk.statToModify)
                {
                    case Perk.ModStat.Health:
                        body.maxHealth += perk.bonus;
                        break;
                    case Perk.ModStat.HealthMulti:
                        body.maxHealth *= multi;
                        break;
                    case Perk.ModStat.Shield:
                        body.maxShield += perk.bonus;
                        break;
                    case Perk.ModStat.ShieldMulti:
                        body.maxShield *= multi;
                        break;
                    case Perk.ModStat.HealthRegen:
                        body.regen += perk.bonus;
                        break;
                    case Perk.ModStat.HealthRegenMulti:
                        body.regen *= multi;
                        break;
                    case Perk.ModStat.MovementSpeed:
                        body.moveSpeed += perk.bonus;
                        break;
                    case Perk.ModStat.MovementSpeedMulti:
                        body.moveSpeed *= multi;
                        break;
                    case Perk.ModStat.JumpPower:
                        body.jumpPower += perk.bonus;
                        break;
                    case Perk.ModStat.JumpPowerMulti:
                        body.jumpPower *= multi;
                        break;
                    case Perk.ModStat.Damage:
                        body.damage += perk.bonus;
                        break;
                    case Perk.ModStat.DamageMulti:
                        body.damage *= multi;
                        break;
                    case Perk.ModStat.AttackSpeed:
                        body.attackSpeed += perk.bonus;
                        break;
                    case Perk.ModStat.AttackSpeedMulti:
                        body.attackSpeed *= multi;
                        break;
                    case Perk.ModStat.CritChance:
                        // CritChance and Armor have only flat forms, and any stat with no case
                        // here is left unchanged.
                        body.crit += perk.bonus;
                        break;
                    case Perk.ModStat.Armor:
                        body.armor += perk.bonus;
                        break;
                }
            }
        }
    }
}
