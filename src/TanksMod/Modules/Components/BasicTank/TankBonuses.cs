/*
 * Computes item-based speed bonuses for a tank body from the item stacks in its master's
 * inventory. Start caches the tank controller, the character body and the inventory, so both bonus
 * methods rely on Start having run. Each method adds a fixed weight per stack for a list of
 * movement items, and HalfSpeedDoubleHealth counts negatively.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.BasicTank
{
    public class TankBonuses : MonoBehaviour
    {
        private TankController tank;
        private RoR2.CharacterBody body;
        private RoR2.Inventory inventory;

        private void Start()
        {
            tank = GetComponent<TankController>();
            body = GetComponent<RoR2.CharacterBody>();
            // The inventory comes from the master that the TankController references, not from the
            // body.
            inventory = tank.master.inventory;
        }

        private int GetItemCount(RoR2.ItemDef item)
        {
            return inventory.GetItemCountPermanent(item);
        }

        /// <summary>
        /// Sums weighted stack counts into one additive bonus that can go negative; for example two
        /// Hoof stacks and one HalfSpeedDoubleHealth give 2 × 0.04 − 0.1 = −0.02.
        /// </summary>
        public float TraverseSpeedBonusFromItems()
        {
            // item traverse bonuses
            float speed = 0f;
            speed += 0.025f * GetItemCount(RoR2.DLC1Content.Items.AttackSpeedAndMoveSpeed);
            speed += 0.03f * GetItemCount(RoR2.DLC2Content.Items.SpeedBoostPickup);
            speed += 0.04f * GetItemCount(RoR2.RoR2Content.Items.Hoof);
            speed += 0.025f * GetItemCount(RoR2.RoR2Content.Items.SprintBonus);
            speed += 0.05f * GetItemCount(RoR2.DLC1Content.Items.MoveSpeedOnKill);
            speed += 0.06f * GetItemCount(RoR2.RoR2Content.Items.WarCryOnMultiKill);
            speed += 0.07f * GetItemCount(RoR2.RoR2Content.Items.SprintOutOfCombat);
            speed += 0.1f * GetItemCount(RoR2.DLC3Content.Items.JumpDamageStrike);
            speed += 0.125f * GetItemCount(RoR2.DLC2Content.Items.BoostAllStats);
            speed += 0.1f * GetItemCount(RoR2.RoR2Content.Items.ShinyPearl);
            speed += -0.1f * GetItemCount(RoR2.DLC1Content.Items.HalfSpeedDoubleHealth);

            return speed;
        }

        /// <summary>
        /// Returns 0 unless Helpers.HasRequiredXtraTankBody accepts the cached body; otherwise one
        /// SprintBonus and one ShinyPearl, for example, give 0.5 + 1 = 1.5.
        /// </summary>
        public float TurretRotationSpeedBonusFromItems()
        {
            // item turret rotation speed bonuses
            float speed = 0f;

            if (Helpers.HasRequiredXtraTankBody(body))
            {
                speed += 0.1f * GetItemCount(RoR2.DLC1Content.Items.AttackSpeedAndMoveSpeed);
                speed += 0.2f * GetItemCount(RoR2.DLC2Content.Items.SpeedBoostPickup);
                speed += 0.3f * GetItemCount(RoR2.RoR2Content.Items.Hoof);
                speed += 0.5f * GetItemCount(RoR2.RoR2Content.Items.SprintBonus);
                speed += 0.4f * GetItemCount(RoR2.DLC1Content.Items.MoveSpeedOnKill);
                speed += 0.5f * GetItemCount(RoR2.RoR2Content.Items.WarCryOnMultiKill);
                speed += 0.5f * GetItemCount(RoR2.RoR2Content.Items.SprintOutOfCombat);
                speed += 1f * GetItemCount(RoR2.DLC3Content.Items.JumpDamageStrike);
                speed += 1.25f * GetItemCount(RoR2.DLC2Content.Items.BoostAllStats);
                speed += 1f * GetItemCount(RoR2.RoR2Content.Items.ShinyPearl);
                speed += -1f * GetItemCount(RoR2.DLC1Content.Items.HalfSpeedDoubleHealth);
            }

            return speed;
        }
    }
}
