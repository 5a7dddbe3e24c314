/*
 * Plays a self shock effect with a value of 2 on entry, then waits two seconds before the
 * authority sends the state machine back to its main state.
 */
using TanksMod.SkillStates.BasicTank._BASE;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Networking;
using TanksMod.Modules;
using R2API.Networking.Interfaces;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.SkillStates.BasicXtraTank._POWERCYCLE
{
    public class OffensePost : BasicSkillBase
    {
        public override void OnEnter()
        {
            base.OnEnter();
            ShockSelfEffect(2f);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Uses >= so the exit fires on the first tick at or after 2 s; only the authority
            // makes the switch.
            if (fixedAge >= 2f && isAuthority) outer.SetNextStateToMain();
        }

        public override void OnExit()
        {
            base.OnExit();
        }
    }
}
