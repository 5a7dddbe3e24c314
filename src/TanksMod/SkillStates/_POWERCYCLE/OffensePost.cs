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
