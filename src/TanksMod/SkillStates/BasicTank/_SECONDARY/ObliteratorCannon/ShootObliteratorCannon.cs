/*
 * Fires the obliterator shell through CannonBase with the heaviest damage, force and knockback of
 * these cannons, and its damage bypasses one-shot protection. The authority saves the primary,
 * utility and special icons on entry. After firing, it swaps them for NoPowerIcon and sets the
 * controller's disableAllSkills flag. On exit it hands the saved icons to a new
 * CooldownObliteratorCannon state.
 */
using RoR2.Projectile;
using TanksMod.Modules;
using RoR2;
using EntityStates;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.ObliteratorCannon
{
    class ShootObliteratorCannon : TanksMod.SkillStates.BasicTank._BASE.Cannon.CannonBase
    {
        public override UnityEngine.GameObject effectPrefab { get; } = Assets.obliteratorCannonFireEffect;
        public override UnityEngine.GameObject projectilePrefab => Projectiles.obliteratorProjectilePrefab;
        public override float damageCoefficient { get; set; } = 120f;
        public override RoR2.DamageType damageType { get; } = DamageType.BypassOneShotProtection;
        public override float force { get; } = 10000f;
        public override float recoilAmplitude { get; } = 4f;
        public override float bodyKnockbackForce { get; } = 30f;
        public override float characterKnockbackForce { get; } = 15f;
        public override NetworkSoundEventDef sound { get; } = Sounds.obilteratorCannonSound;

        /// <summary>
        /// Snapshots taken on entry, before FireProjectile overwrites the icons.
        /// </summary>
        public Sprite currentPrimarySkillIcon = null;
        public Sprite currentUtilitySkillIcon = null;
        public Sprite currentSpecialSkillIcon = null;

        public override void OnEnter()
        {
            base.OnEnter();
            if (isAuthority)
            {
                // Must run before FireProjectile, or the saved value would already be NoPowerIcon.
                currentPrimarySkillIcon = base.skillLocator.primary.baseSkill.icon;
                currentUtilitySkillIcon = base.skillLocator.utility.baseSkill.icon;
                currentSpecialSkillIcon = base.skillLocator.special.baseSkill.icon;
            }
        }

        // remove skill icons by swapping to blank icons and locking player out from using skills
        public override void FireProjectile()
        {
            base.FireProjectile();

            if (isAuthority)
            {
                // Writes to each skill's baseSkill definition, not to a per-slot override.
                base.skillLocator.primary.baseSkill.icon = Assets.NoPowerIcon;
                base.skillLocator.utility.baseSkill.icon = Assets.NoPowerIcon;
                base.skillLocator.special.baseSkill.icon = Assets.NoPowerIcon;
                // Shared flag on the controller's obliterator component that blocks all skills.
                controller.obliteratorCannon.disableAllSkills = true;
            }
        }

        public override void OnExit()
        {
            base.OnExit();

            if (isAuthority)
            {
                // The cooldown state receives the icons saved on entry; the values are only filled
                // in on the authority.
                CooldownObliteratorCannon nextState = new CooldownObliteratorCannon();
                nextState.primarySkillIcon = currentPrimarySkillIcon;
                nextState.utilitySkillIcon = currentUtilitySkillIcon;
                nextState.specialSkillIcon = currentSpecialSkillIcon;

                outer.SetNextState(nextState);
            }
        }
    }
}
