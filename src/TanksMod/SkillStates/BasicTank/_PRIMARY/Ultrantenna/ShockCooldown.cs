/*
 * Holds the character for cooldownTime after a self-shock, measured by fixedAge, and then the
 * authority client returns to the main state.
 */
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._PRIMARY.Ultrantenna
{
    internal class ShockCooldown : BasicSkillBase
    {
        /// <summary>
        /// The comparison is strict, so the exit happens on the first tick after 0.5 s.
        /// </summary>
        public float cooldownTime = 0.5f;
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (base.isAuthority)
            {
                if (base.fixedAge > cooldownTime)
                {
                    outer.SetNextStateToMain();
                    return;
                }
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            
        }
    }
}
