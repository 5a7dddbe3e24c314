/*
 * Idles the shotgun between shots and decides, on the authority client only, when to fire or
 * reload. Holding the primary key with stock left moves to ShootShotgun, and an empty stock moves
 * to ReloadShotgun. A partly spent stock also reloads once the state has sat idle for the no-fire
 * wait divided by attack speed; until then it publishes reload progress on the controller.
 */
using EntityStates;
using TanksMod.SkillStates.BasicTank._BASE;

namespace TanksMod.SkillStates.BasicTank._PRIMARY.Shotgun
{
    internal class IdleShotgun : BasicSkillBase
    {
        public override void OnEnter()
        {
            base.OnEnter();
            
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (base.isAuthority)
            {
                if (base.skillLocator.primary.stock > 0)
                {
                    if (base.inputBank.skill1.down && !controller.obliteratorCannon.disableAllSkills)
                    {
                        outer.SetNextState(new ShootShotgun());
                    }
                }
                else
                {
                    outer.SetNextState(new ReloadShotgun());
                }

                if (base.skillLocator.primary.stock < base.skillLocator.primary.maxStock)
                {
                    // The wait shrinks with attack speed. While it runs, shotgunReloadTime holds
                    // progress from 0 to 1: with a 2 s wait, 0.5 s of idling gives 0.25.
                    if (base.fixedAge > (Modules.StaticValues.shotgun_noFire_waitTime / attackSpeedStat))
                    {
                        outer.SetNextState(new ReloadShotgun());
                    }
                    else
                    {
                        controller.shotgunReloadTime = base.fixedAge / (Modules.StaticValues.shotgun_noFire_waitTime / attackSpeedStat);
                    }
                }
                else
                {
                    // A full stock shows no reload progress.
                    controller.shotgunReloadTime = 0;
                }
                if (!(base.skillLocator.primary.stock > 0))
                {
                    outer.SetNextState(new ReloadShotgun());
                }
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            // Clears the progress value so it does not linger after the shotgun leaves idle.
            controller.shotgunReloadTime = 0;
        }

        public override EntityStates.InterruptPriority GetMinimumInterruptPriority()
        {
            return EntityStates.InterruptPriority.Skill;
        }
    }
}
