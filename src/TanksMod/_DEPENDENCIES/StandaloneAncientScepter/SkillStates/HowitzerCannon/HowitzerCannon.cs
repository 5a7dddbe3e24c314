/*
 * Defines scepter-upgraded Howitzer cannon states. The charge state reuses the base charge logic
 * but has a one-unit max charge time, its own failed-charge penalty, and a shoot state that fires
 * a different projectile with a larger damage coefficient and larger knockback.
 */
using EntityStates;
using TanksMod.SkillStates.BasicTank._SECONDARY.HowitzerCannon;
using UnityEngine;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.SkillStates.HowitzerCannon
{
    internal class Upgraded_ChargeHowitzerCannon : ChargeHowitzerCannon
    {
        public override void OnEnter()
        {
            // These are set before base.OnEnter, including the follow-up shoot state, so they are
            // already in place when the base entry logic runs.
            maxChargeTime = 1;
            shootCannonState = new Upgraded_ShootHowitzerCannon();
            failedChargePenaltyDeduction = 12;
            base.OnEnter();
        }
    }

    internal class Upgraded_ShootHowitzerCannon : ShootHowitzerCannon
    {
        public override GameObject projectilePrefab
        {
            get
            {
                return Modules.Projectiles.fatmansCannonProjectilePrefab;
            }
        }

        public override float damageCoefficient
        {
            get
            {
                return 91;
            }
        }

        public override float bodyKnockbackForce
        {
            get
            {
                return 4000;
            }
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // Set after base.OnEnter, so these values replace whatever the base entry gave the two
            // knockback fields.
            groundKnockbackForce = 30;
            airKnockbackForce = 50;
        }
    }
}
