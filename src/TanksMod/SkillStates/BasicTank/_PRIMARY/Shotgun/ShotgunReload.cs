/*
 * Reload state for the shotgun primary. It adds one shell each time the state's age passes the
 * reload time scaled by attack speed, then resets the age for the next shell. When stock reaches
 * its maximum, it moves to PullBackShotgun. On the authority, holding fire with at least one shell
 * loaded also moves there early. Each tick, the age is written to the controller's
 * shotgunReloadTime.
 */
using EntityStates;
using RoR2;
using TanksMod.SkillStates.BasicTank._BASE;
using TanksMod.SkillStates.BasicTank._PRIMARY.Shotgun;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.SkillStates.BasicTank._PRIMARY.Shotgun
{
    class ReloadShotgun : BasicSkillBase
    {
        public override void OnEnter()
        {
            base.OnEnter();
            // Advances the primary's own recharge by one second on entry, alongside the
            // shell-by-shell reload below.
            skillLocator.primary.RunRecharge(1);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            // For example, a reload time t at attack speed 2 loads a shell every t/2 seconds of
            // state age.
            if (base.fixedAge > Modules.StaticValues.shotgun_Reload_Time / attackSpeedStat)
            {
                ReloadOneBullet();
            }
            
            // Also clamps any excess stock back to the maximum before leaving.
            if (!(skillLocator.primary.stock < skillLocator.primary.maxStock))
            {
                skillLocator.primary.stock = skillLocator.primary.maxStock;
                outer.SetNextState(new PullBackShotgun());
            }

            if (base.isAuthority)
            {
                if (skillLocator.primary.stock > 0)//if you have ammo in the gun, you can fire (to prevent weird firing animation)
                {
                    if (inputBank.skill1.down)//when you press fire when reloading
                    {
                        // Resetting the age keeps shotgunReloadTime from showing the partial
                        // reload.
                        base.fixedAge = 0;
                        outer.SetNextState(new PullBackShotgun());
                    }
                }
            }

            // Reads 0 in the tick a shell was just loaded, because ReloadOneBullet resets the age.
            controller.shotgunReloadTime = base.fixedAge;
        }
        //----------------------FUNCTIONS---------------------------
        public void ReloadOneBullet()
        {
            Util.PlaySound("Play_ShotgunSingleShell", gameObject);
            skillLocator.primary.AddOneStock();
            base.fixedAge = 0;
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.Skill;
        }
    }
}
