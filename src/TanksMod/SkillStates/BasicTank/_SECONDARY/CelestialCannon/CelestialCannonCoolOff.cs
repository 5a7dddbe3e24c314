/*
 * Plays the cannon's cool-off sound on entry and, after 0.75 s, returns the authority client to
 * the main state. It derives from BaseState rather than the tank's skill base.
 */
using EntityStates;
using RoR2;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.CelestialCannon
{
    internal class CelestialCannonCoolOff : BaseState
    {
        public override void OnEnter()
        {
            base.OnEnter();
            Util.PlaySound("Play_CelestialCannonCoolOff", base.gameObject);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (base.isAuthority && base.fixedAge > 0.75f)
            {
                outer.SetNextStateToMain();
            }
        }
    }
}
