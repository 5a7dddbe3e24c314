/*
 * A placeholder state that returns its machine to the main state as soon as it is entered.
 */
using EntityStates;

namespace TanksMod.SkillStates
{
    public class Empty : BaseState
    {
        public override void OnEnter()
        {
            base.OnEnter();
            outer.SetNextStateToMain();
        }
    }
}
