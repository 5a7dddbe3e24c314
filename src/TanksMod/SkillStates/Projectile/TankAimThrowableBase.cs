/*
 * Base aim state for tank throwables. It finds the main turret and gun through the
 * TankController's config and blends the turret's facing with the aim ray.
 */
using EntityStates;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.User;
using UnityEngine;

namespace TanksMod.SkillStates.Projectile
{
    public class TankAimThrowableBase : AimThrowableBaseAimOnly
    {
        protected TankController controller;

        public override void OnEnter()
        {
            base.OnEnter();
            controller = GetComponent<TankController>();
        }

        public Turret GetMainTurret()
        {
            return controller.config.currentActiveTurret;
        }

        public Vector3 GetMainTurretDirection(Ray aimRay)
        {
            // The result is not normalised. With factor f, forward (0,0,1) and aim (1,0,0) give
            // (f,0,1). Hardcore mode drops the aim term and fires straight along the turret.
            Vector3 dir = GetMainTurret().transform.forward + aimRay.direction * StaticValues.mainTurretDirectionGraceConeFactor;
            if (Config.enableHardcore.Value) dir = GetMainTurret().transform.forward;

            return dir;
        }

        public Gun GetMainGun()
        {
            TankModel hull = controller.config.currentActiveHull;
            if (hull.tankDestroyer) return hull.tdGun ? hull.tdGun : null;
            Turret turret = GetMainTurret();
            return turret && turret.mainGun ? turret.mainGun : null;
        }
    }
}
