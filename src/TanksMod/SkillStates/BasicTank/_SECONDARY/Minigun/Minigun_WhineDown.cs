/*
 * Spins the minigun barrel down after firing stops and plays the whine-down sound. Each tick eases
 * TankController's barrel speed toward zero. The authority returns to the main state when the
 * secondary key is pressed again or after one second. On exit the speed is forced to exactly zero.
 */
using EntityStates;
using RoR2;
using RoR2.Audio;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.Minigun
{
    class Minigun_WhineDown : BasicSkillBase
    {
        public bool playNormalMinigunSound = true;
        TankController tank;
        public override void OnEnter()
        {
            tank = GetComponent<TankController>();
            base.OnEnter();
            if (playNormalMinigunSound)
                AkSoundEngine.PostEvent(Sounds.minigunWhineDown.eventName, characterBody.gameObject);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Lerp factor 3 × deltaTime: at 0.02 s per tick, each tick keeps 94% of the current
            // speed.
            tank.minigun_barrelSpinSpeed = Mathf.Lerp(tank.minigun_barrelSpinSpeed, 0f, 3f * Time.deltaTime);
            if (base.isAuthority)
            {
                // Pressing the secondary again ends the spin-down early, so the skill can start
                // over from the main state.
                if (base.inputBank.skill2.down)
                {
                    this.outer.SetNextStateToMain();
                }
            }

            if (base.fixedAge > 1.0f)
            {
                if (base.isAuthority)
                    this.outer.SetNextStateToMain();
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            // Lerping only approaches zero, so exiting snaps the speed to exactly 0.
            tank.minigun_barrelSpinSpeed = 0;
        }
    }
}
