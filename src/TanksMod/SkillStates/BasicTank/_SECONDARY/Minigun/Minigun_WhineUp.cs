/*
 * Spins the minigun up before it fires. It is skipped at once if TankController reports an
 * overheat. While the key is held, barrel speed eases toward 20 each tick. Releasing the key goes
 * to Minigun_WhineDown. Passing delayFireTime goes to Minigun_Fire. The whine-up sound is tracked
 * by its playing ID, so exiting stops it.
 */
using EntityStates;
using RoR2;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.Minigun
{
    class Minigun_WhineUp : BasicSkillBase
    {
        public EntityState whineDown = new Minigun_WhineDown();

        public EntityState fire = new Minigun_Fire();

        /// <summary>
        /// Seconds of spin-up before the state switches to firing.
        /// </summary>
        public float delayFireTime = 0.7f;

        public bool playNormalMinigunSound = true;

        public uint whineUpSound;

        TankController tank;

        public override void OnEnter()
        {
            tank = GetComponent<TankController>();

            base.OnEnter();
            // Overheated: no sound plays and the authority returns to the main state right away.
            if (!tank.minigun_Overheated)
            {
                if (playNormalMinigunSound)
                    whineUpSound = Util.PlaySound(Sounds.minigunWhineUp.eventName, characterBody.gameObject);
            }
            else
            {
                if (base.isAuthority)
                    this.outer.SetNextStateToMain();
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (!tank.minigun_Overheated)
            {
                if (!IsKeyDownAuthority() && base.isAuthority)
                {
                    this.outer.SetNextState(whineDown);
                }
                else
                {
                    // Lerp factor 8 × deltaTime: at 0.02 s per tick, 16% of the remaining gap to
                    // 20 closes each tick.
                    tank.minigun_barrelSpinSpeed = Mathf.Lerp(tank.minigun_barrelSpinSpeed, 20f, 8f * Time.deltaTime);
                }

                // Once 0.7 s have passed, the authority switches to firing.
                if (base.fixedAge > delayFireTime)
                {
                    if (base.isAuthority)
                        this.outer.SetNextState(fire);
                }
            }
        }

        public override void OnExit()
        {
            base.OnExit();

            // Uses the ID kept from OnEnter; it is nonzero only if the sound was started there.
            if (playNormalMinigunSound)
                AkSoundEngine.StopPlayingID(whineUpSound);

        }
    }
}
