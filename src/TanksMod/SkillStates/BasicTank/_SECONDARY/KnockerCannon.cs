/*
 * Cannon shot whose damage coefficient is 17 plus a bonus for each stack of the listed proc and
 * on-hit items in the body's inventory. OnEnter computes the coefficient before calling
 * base.OnEnter, so the base fires with it. The rest of the firing comes from CannonBase, tuned
 * here for no duration, spread from 0 to 1.5 and a bloom of 3.
 */
using EntityStates.Commando.CommandoWeapon;
using RoR2;
using RoR2.Projectile;
using RoR2.UI;
using System;
using System.Runtime.CompilerServices;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;
using TanksMod.States.Tank;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY
{
    public class KnockerCannon : CannonBase
    {
        public override GameObject effectPrefab => Assets.cromwellCannonFireEffect;
        public override GameObject projectilePrefab => Projectiles.cromwellCannonProjectilePrefab;
        public override float minSpread => 0f;
        public override float maxSpread => 1.5f;
        public override float baseDuration => 0;
        public override float recoilAmplitude => 1f;
        public override float spreadBloom => 3f;
        public override RoR2.NetworkSoundEventDef sound => Sounds.knockerCannonSound;

        public override void OnEnter()
        {
            damageCoefficient = 17f + GetBonusDamageFromItems();

            base.OnEnter();
        }

        /// <summary>
        /// Sums per-stack bonuses grouped by weight: 1.4 for the first three items, 3 for the next
        /// four, 6.5 for the next four, 4 for the two after, 4 for the four void items and 3.5 for
        /// the last three. For example, 2 Missile stacks and 1 BounceNearby give 2 × 3 + 6.5 =
        /// 12.5, so the coefficient becomes 29.5.
        /// </summary>
        public float GetBonusDamageFromItems()
        {
            float multi = 1.4f;
            float multiNormal = 3f;
            float multiRare = 6.5f;
            float multiBoss = 4f;
            float multiVoid = 4f;
            float multiVariety = 3.5f;
            float output = 0;

            // Standard RoR2 Items
            output += GetBonusFromItemInInventory(multi, RoR2Content.Items.BleedOnHit);
            output += GetBonusFromItemInInventory(multi, RoR2Content.Items.StunChanceOnHit);
            output += GetBonusFromItemInInventory(multi, RoR2Content.Items.StickyBomb);

            output += GetBonusFromItemInInventory(multiNormal, RoR2Content.Items.Missile);
            output += GetBonusFromItemInInventory(multiNormal, RoR2Content.Items.ChainLightning);
            output += GetBonusFromItemInInventory(multiNormal, DLC2Content.Items.KnockBackHitEnemies);
            output += GetBonusFromItemInInventory(multiNormal, DLC2Content.Items.TriggerEnemyDebuffs);

            output += GetBonusFromItemInInventory(multiRare, DLC1Content.Items.PermanentDebuffOnHit);
            output += GetBonusFromItemInInventory(multiRare, RoR2Content.Items.BounceNearby);
            output += GetBonusFromItemInInventory(multiRare, DLC2Content.Items.MeteorAttackOnHighDamage);
            output += GetBonusFromItemInInventory(multiRare, DLC2Content.Items.StunAndPierce);

            output += GetBonusFromItemInInventory(multiBoss, RoR2Content.Items.FireballsOnHit);
            output += GetBonusFromItemInInventory(multiBoss, RoR2Content.Items.LightningStrikeOnHit);

            // Void Item Variants
            output += GetBonusFromItemInInventory(multiVoid, DLC1Content.Items.BleedOnHitVoid);
            output += GetBonusFromItemInInventory(multiVoid, DLC1Content.Items.CritGlassesVoid);
            output += GetBonusFromItemInInventory(multiVoid, DLC1Content.Items.ChainLightningVoid);
            output += GetBonusFromItemInInventory(multiVoid, DLC1Content.Items.SlowOnHitVoid);

            //Variety Mode
            output += GetBonusFromItemInInventory(multiVariety, DLC4Content.Items.SanguineChalice);
            output += GetBonusFromItemInInventory(multiVariety, DLC4Content.Items.VileCenser);
            output += GetBonusFromItemInInventory(multiVariety, DLC4Content.Items.DreamDemon);

            return output;
        }
        /// <summary>
        /// Multiplies the bonus by the stack count; an item the body does not hold has a count of 0
        /// and adds nothing.
        /// </summary>
        private float GetBonusFromItemInInventory(float bonus, ItemDef item) {
            
            float output = 0f;
            int count = base.characterBody.inventory.GetItemCount(item);

            output += bonus * count;

            return output;
        }
    }
}
