/*
 * Plays the shotgun's pull-back sound and animation on the authority client, waits 0.375 s divided
 * by attack speed, then moves to IdleShotgun.
 */
using EntityStates;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using RoR2;
using TanksMod.Modules;
using TanksMod.Modules.Components.User;

namespace TanksMod.SkillStates.BasicTank._PRIMARY.Shotgun
{
    internal class PullBackShotgun : BasicSkillBase
    {

        private float baseDuration = 0.375f;

        public float duration;

        public override void OnEnter()
        {
            base.OnEnter();
            // At attack speed 1.5 the wait is 0.25 s. fixedAge must strictly exceed it before the
            // switch happens.
            duration = baseDuration / attackSpeedStat;

            if (base.isAuthority)
            {
                Util.PlaySound("Play_ShotgunCockback", base.gameObject);
                controller.visual.FindAnimator("Shotgun", AnimationIdentifier.AnimationType.Weapon).Play("ShotgunPullBack", -1, 0f);
            }
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (base.fixedAge > duration && base.isAuthority)
            {
                outer.SetNextState(new IdleShotgun());
            }
        }

        public override EntityStates.InterruptPriority GetMinimumInterruptPriority()
        {
            return EntityStates.InterruptPriority.Skill;
        }
    }
}
