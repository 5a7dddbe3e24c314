/*
 * Special skill state that drops one landmine projectile from the "LandmineDropPoint" model child.
 * The mine's damage coefficient is 30 plus a flat amount for each stack of a fixed list of items,
 * and the hit crits whenever the inventory holds any lunar-tier item. The shot is made once, from
 * OnEnter and only on the authority; the state then waits out duration in FixedUpdate before the
 * authority returns to main.
 */
using BepInEx.Configuration;
using EntityStates;
using R2API.Networking.Interfaces;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.Modules.Survivors;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using UnityEngine.Networking;
using static RoR2.CharacterAI.AISkillDriver;

namespace TanksMod.SkillStates.BasicTank._SPECIAL
{
    public class DropLandmine : BasicSkillBase
    {
        /// <summary>
        /// Serialized so the values can be set per state configuration; the defaults are the
        /// landmine prefab, coefficient 30 and force 4000.
        /// </summary>
        [SerializeField]
        public GameObject projectilePrefab = Projectiles.landminePrefab;
        [SerializeField]
        public float damageCoefficient = 30f;
        [SerializeField]
        public float force = 4000f;

        public static GameObject effectPrefab;

        public static GameObject hitEffectPrefab;

        public static float baseDuration;

        [SerializeField]
        public string targetMuzzle = "LandmineDropPoint";

        public static string throwMineSoundString;

        private float duration;
        public bool forceFullCrit;
        bool isCrit;
        public override void OnEnter()
        {
            base.OnEnter();
            // Attack speed shortens the wait, e.g. a baseDuration of 1 s at attack speed 2 gives
            // 0.5 s.
            this.duration = baseDuration / attackSpeedStat;
            // The muzzle flash is skipped when no effect prefab has been assigned.
            if(effectPrefab)
            {
                EffectManager.SimpleMuzzleFlash(DropLandmine.effectPrefab, base.gameObject, this.targetMuzzle, true);
            }
            // Holding even one lunar-tier item of any kind forces the crit.
            if (base.characterBody.inventory.GetTotalItemCountOfTier(ItemTier.Lunar) > 0)
            {
                forceFullCrit = true;
            }
            if(!forceFullCrit)
            {
                // Otherwise a normal crit roll against critStat, with the master passed for luck.
                isCrit = Util.CheckRoll(critStat, base.characterBody.master);
            }
            else
            {
                isCrit = true;
            }
            // Called from OnEnter only, so exactly one mine per activation.
            FireProjectile();
        }
        protected virtual void FireProjectile()
        {
            if (isAuthority)
            {
                Ray aimRay = base.GetAimRay();
                aimRay = ModifyProjectileAimRay(aimRay);

                // Damage is damageStat × (30 + item bonus), e.g. damageStat 12 with two Bleed On
                // Hit (3) and one Missile (3.5) gives 12 × 36.5 = 438.
                ProjectileManager.instance.FireProjectile(this.projectilePrefab, aimRay.origin, Util.QuaternionSafeLookRotation(aimRay.direction), base.gameObject, damageStat * (this.damageCoefficient + GetBonusDamageFromItems()), this.force, isCrit, DamageColorIndex.Default, null, -1f, DamageTypeCombo.GenericSpecial);
            }
        }
        /// <summary>
        /// Sums weight × stack count over the listed items, with weights of 1.5, 3.5, 7, 4.5, 5 or
        /// 4; the result is 0 when none are held.
        /// </summary>
        private float GetBonusDamageFromItems()
        {
            float bonus1 = 1.5f;
            float bonus2 = 3.5f;
            float bonus3 = 7f;
            float bonus4 = 4.5f;
            float bonus5 = 5f;
            float bonus6 = 4f;
            float total = 0;
            //Bleed On Hit
            total += GetBonusFromItemInInventory(bonus1, RoR2Content.Items.BleedOnHit);
            //Stun On Hit
            total += GetBonusFromItemInInventory(bonus1, RoR2Content.Items.StunChanceOnHit);
            //Sticky Bomb
            total += GetBonusFromItemInInventory(bonus1, RoR2Content.Items.StickyBomb);
            //Missile Launcher
            total += GetBonusFromItemInInventory(bonus2, RoR2Content.Items.Missile);
            //Chain Lightning
            total += GetBonusFromItemInInventory(bonus2, RoR2Content.Items.ChainLightning);
            // The items in this group add 7 per stack.
            total += GetBonusFromItemInInventory(bonus3, DLC1Content.Items.PermanentDebuffOnHit);
            total += GetBonusFromItemInInventory(bonus3, RoR2Content.Items.BounceNearby);
            total += GetBonusFromItemInInventory(bonus3, DLC2Content.Items.MeteorAttackOnHighDamage);
            total += GetBonusFromItemInInventory(bonus3, DLC2Content.Items.StunAndPierce);
            total += GetBonusFromItemInInventory(bonus4, RoR2Content.Items.FireballsOnHit);
            total += GetBonusFromItemInInventory(bonus4, RoR2Content.Items.LightningStrikeOnHit);
            total += GetBonusFromItemInInventory(bonus5, DLC1Content.Items.BleedOnHitVoid);
            total += GetBonusFromItemInInventory(bonus5, DLC1Content.Items.CritGlassesVoid);
            total += GetBonusFromItemInInventory(bonus5, DLC1Content.Items.ChainLightningVoid);
            total += GetBonusFromItemInInventory(bonus5, DLC1Content.Items.SlowOnHitVoid);
            //Sanguine Chalice
            total += GetBonusFromItemInInventory(bonus6, DLC4Content.Items.SanguineChalice);
            total += GetBonusFromItemInInventory(bonus6, DLC4Content.Items.VileCenser);
            total += GetBonusFromItemInInventory(bonus6, DLC4Content.Items.DreamDemon);

            return total;
        }
        /// <summary>
        /// Stack count times the weight, so an item that is not held adds 0.
        /// </summary>
        private float GetBonusFromItemInInventory(float bonus, ItemDef item)
        {
            float itemBonus = 0;
            int itemInInventory = base.characterBody.inventory.GetItemCount(item);
            itemBonus += bonus * itemInInventory;
            return itemBonus;
        }

        protected virtual Ray ModifyProjectileAimRay(Ray aimRay)
        {
            // Only the origin moves to the drop point child; the aim direction is kept for the
            // projectile's rotation.
            aimRay.origin = GetModelChildLocator().FindChild(targetMuzzle).transform.position;
            return aimRay;
        }

        public override void OnExit()
        {
            base.OnExit();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Only the authority leaves the state, once fixedAge reaches duration.
            if (fixedAge >= this.duration && isAuthority)
            {
                this.outer.SetNextStateToMain();
            }
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.PrioritySkill;
        }
    }
}
