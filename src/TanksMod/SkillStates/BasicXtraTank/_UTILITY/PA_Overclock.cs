/*
 * A one-shot power ability. It removes the shield, then, on the authority, fires a stunning blast
 * around the body and launches it upward. It returns to the main state after one second.
 */
using RoR2;
using UnityEngine;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;

namespace TanksMod.SkillStates.BasicXtraTank._UTILITY
{
    public class PA_Overclock : BasicSkillBase
    {
        public static float launchSpeed = 40f;

        public override void OnEnter()
        {
            base.OnEnter();

            DestroyShield();
            Util.PlaySound("Play_ThrusterSound", gameObject);
            GetVisualRuntime().JumpThrusterEffects(true, false);

            if (isAuthority)
            {
                // With no falloff, every target in the radius takes the full damage.
                new BlastAttack
                {
                    procCoefficient = 1f,
                    attacker = gameObject,
                    inflictor = gameObject,
                    teamIndex = GetTeam(),
                    baseDamage = damageStat * StaticValues.PA_Overclock_JumpDamageCoefficient,
                    damageType = DamageType.Stun1s,
                    falloffModel = BlastAttack.FalloffModel.None,
                    crit = RollCrit(),
                    radius = StaticValues.PA_Overclock_JumpRadius,
                    position = transform.position
                }.Fire();

                // Ungrounding first keeps the motor from holding the body on the ground against
                // the new upward speed.
                characterMotor.Motor.ForceUnground();
                // Downward speed is discarded before the boost, so the vertical speed ends at 40
                // or more: falling at -10 gives 40, and rising at 5 gives 45. Horizontal speed is
                // kept.
                characterMotor.velocity = new Vector3(characterMotor.velocity.x, Mathf.Max(characterMotor.velocity.y, 0f) + launchSpeed, characterMotor.velocity.z);
                controller.PA_overclockLaunched = true;
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (fixedAge > 1f && isAuthority) outer.SetNextStateToMain();
        }

        public override void OnExit()
        {
            base.OnExit();
            GetVisualRuntime().JumpThrusterEffects(false, false);
        }
    }
}
