using EntityStates;
using RoR2;
using UnityEngine;
using UnityEngine.AddressableAssets;
using On.RoR2.UI;
using TMPro;

namespace TanksMod.SkillStates
{
    // This state is for skills that by themselves cannot be disabled (such as Gunner, Overclock or the Repair Core), so they must be disabled by a different method.

    internal class Disabled : BaseState
    {
        public override void OnEnter()
        {
            base.OnEnter();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
        }

        public override void OnExit()
        {
            base.OnExit();
        }
    }
}
