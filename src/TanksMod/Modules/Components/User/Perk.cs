/*
 * Describes one stat bonus: bonus is the amount and statToModify selects which stat it applies to.
 * Nothing is applied in this class.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class Perk : MonoBehaviour
    {
        public float bonus;
        [Tooltip("When choosing a multiplier bonus, the 'bonus' value is calculated already in-game.")]
        public ModStat statToModify;

        /// <summary>
        /// Most stats have both a flat entry and a Multi entry. CritChance and Armor are flat only,
        /// CooldownReduction pairs with CooldownMulti, and the four per-skill cooldown entries are
        /// multipliers only.
        /// </summary>
        public enum ModStat
        {
            Health,
            HealthMulti,
            Shield,
            ShieldMulti,
            HealthRegen,
            HealthRegenMulti,

            MovementSpeed,
            MovementSpeedMulti,

            JumpPower,
            JumpPowerMulti,

            Damage,
            DamageMulti,
            AttackSpeed,
            AttackSpeedMulti,
            CritChance,

            Armor,

            CooldownReduction,
            CooldownMulti,

            CooldownPrimaryMulti,
            CooldownSecondaryMulti,
            CooldownUtilityMulti,
            CooldownSpecialMulti,
        }
    }
}
