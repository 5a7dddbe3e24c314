/*
 * Plays a sound on entry. Then, on every fixed tick while a body exists, it sets the body's base
 * and current regen and armor to zero, so both stay at zero for as long as this state runs.
 */
using TanksMod.SkillStates.BasicTank._BASE;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Networking;
using TanksMod.Modules;
using R2API.Networking.Interfaces;

namespace TanksMod.SkillStates.BasicXtraTank._POWERCYCLE
{
    public class Offense : BasicSkillBase
    {
        public override void OnEnter()
        {
            base.OnEnter();
            Util.PlaySound("Play_Ultrantenna", base.gameObject);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // The base update runs first; the stat writes are skipped when no body is attached.
            if (!characterBody) return;
            characterBody.baseRegen = 0.0f;
            characterBody.regen = 0.0f;

            characterBody.baseArmor = 0.0f;
            characterBody.armor = 0.0f;
        }

        public override void OnExit()
        {
            base.OnExit();
        }
    }
}
