/*
 * While active, the shield state makes the body invincible on the server, swaps the primary,
 * secondary and utility skills for three power abilities and disables the original skills. After a
 * start delay it summons a shield. The state ends when its lifetime runs out, when a power ability
 * starts, or once the summoned shield is gone, and OnExit undoes every change.
 */
using RoR2;
using UnityEngine.Networking;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;
using TanksMod.SkillStates.BasicXtraTank._PRIMARY;
using TanksMod.SkillStates.BasicXtraTank._SECONDARY;
using TanksMod.SkillStates.BasicXtraTank._UTILITY;
using XtraTank = TanksMod.Modules.Survivors.BasicXtraTank;

namespace TanksMod.SkillStates.BasicXtraTank._SPECIAL
{
    public class Shields : BasicSkillBase
    {
        private bool shieldSummoned;

        public override void OnEnter()
        {
            base.OnEnter();

            if (NetworkServer.active) characterBody.AddBuff(RoR2Content.Buffs.HiddenInvincibility);

            skillLocator.primary.SetSkillOverride(this, XtraTank.pa_empSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            skillLocator.secondary.SetSkillOverride(this, XtraTank.pa_oppensNukeSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            skillLocator.utility.SetSkillOverride(this, XtraTank.pa_OverclockSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            controller.disableOriginalSkills = true;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (fixedAge >= StaticValues.shields_StartDelay)
            {
                if (!shieldSummoned || GetSummonedShield()) SummonShield();
                shieldSummoned = true;
            }

            if (!isAuthority) return;

            // Entering any of the three power ability states ends this state, which also removes
            // the other two overrides.
            bool powerAbilityUsed = GetGenericSkillStateType(skillLocator.primary) == typeof(PA_EMP)
                || GetGenericSkillStateType(skillLocator.secondary) == typeof(PA_OppensNuke)
                || GetGenericSkillStateType(skillLocator.utility) == typeof(PA_Overclock);

            // The shieldSummoned check keeps a not-yet-summoned shield from ending the state
            // during the start delay.
            if (fixedAge >= StaticValues.shields_LifeTime || powerAbilityUsed || (shieldSummoned && !GetSummonedShield()))
                outer.SetNextStateToMain();
        }

        public override void OnExit()
        {
            DestroyShield();

            // The buff is removed only if it is still present, and only on the server, where it
            // was added.
            if (NetworkServer.active && characterBody.HasBuff(RoR2Content.Buffs.HiddenInvincibility)) characterBody.RemoveBuff(RoR2Content.Buffs.HiddenInvincibility);

            // Unset uses the same source and priority as OnEnter, so the matching overrides are
            // the ones removed.
            skillLocator.primary.UnsetSkillOverride(this, XtraTank.pa_empSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            skillLocator.secondary.UnsetSkillOverride(this, XtraTank.pa_oppensNukeSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            skillLocator.utility.UnsetSkillOverride(this, XtraTank.pa_OverclockSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            controller.disableOriginalSkills = false;

            base.OnExit();
        }
    }
}
