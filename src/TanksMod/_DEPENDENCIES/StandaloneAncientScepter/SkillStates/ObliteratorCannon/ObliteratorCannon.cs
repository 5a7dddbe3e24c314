/*
 * Swaps in the scepter-upgraded Obliterator cannon. The charge state sets its upgraded shoot state
 * before base.OnEnter, and that shot fires a different projectile prefab with a damage coefficient
 * of 240.
 */
using TanksMod.SkillStates.BasicTank._SECONDARY.ObliteratorCannon;
using UnityEngine;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.SkillStates.ObliteratorCannon
{
    internal class Upgraded_ChargeObliteratorCannon : ChargeObliteratorCannon
    {
        public override void OnEnter()
        {
            shootCannonState = new Upgraded_ShootObliteratorCannon();

            base.OnEnter();
        }
    }

    internal class Upgraded_ShootObliteratorCannon : ShootObliteratorCannon
    {
        public override GameObject projectilePrefab
        {
            get
            {
                return Modules.Projectiles.oueCannonProjectilePrefab;
            }
        }

        public override float damageCoefficient
        {
            get
            {
                return 240;
            }
        }
    }
}
