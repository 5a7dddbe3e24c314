/*
 * Tells the controller that the Blasticular cooldown has begun, then returns to the main state
 * after half of duration; for example, a duration of 2 gives 1 s. Left at 0, it leaves on the
 * first authority tick.
 */
using TanksMod.SkillStates.BasicTank._BASE;

namespace TanksMod.SkillStates.BasicXtraTank._SPECIAL.Blasticular
{
    public class BlasticularCooldown : BasicSkillBase
    {
        public float duration;

        public override void OnEnter()
        {
            base.OnEnter();
            controller.blasticularBeginCooldown = true;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (fixedAge >= duration / 2f && isAuthority) outer.SetNextStateToMain();
        }
    }
}
