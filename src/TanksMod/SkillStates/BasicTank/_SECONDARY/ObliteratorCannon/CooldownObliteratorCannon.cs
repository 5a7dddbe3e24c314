/*
 * Holds the character in a waiting state for obliteratorCannon_CooldownTime seconds after the
 * cannon fires. The authority then clears the controller's flag that disables all skills and
 * returns to the main state. On exit, the authority writes the three sprite fields back onto the
 * primary, utility and special skills' base skill icons. These fields are read only at that point,
 * so they must be set before this state ends.
 */
using UnityEngine;
using EntityStates;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.ObliteratorCannon
{
    class CooldownObliteratorCannon : TanksMod.SkillStates.BasicTank._BASE.BasicSkillBase
    {

        public override void OnEnter()
        {
            base.OnEnter();
        }

        public override void FixedUpdate()
        {

            base.FixedUpdate();

            if (isAuthority)
            {
                if (base.fixedAge >= Modules.StaticValues.obliteratorCannon_CooldownTime)
                {
                    controller.obliteratorCannon.disableAllSkills = false;
                    this.outer.SetNextStateToMain();
                }
            }
        }

        public Sprite primarySkillIcon;
        public Sprite utilitySkillIcon;
        public Sprite specialSkillIcon;

        public override void OnExit()
        {


            base.OnExit();

            if (isAuthority)
            {
                base.skillLocator.primary.baseSkill.icon = primarySkillIcon;
                base.skillLocator.utility.baseSkill.icon = utilitySkillIcon;
                base.skillLocator.special.baseSkill.icon = specialSkillIcon;
            }
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.Skill;
        }
    }
}
