/*
 * Finishes a Trencher burrow by bringing the ROOT model child back from the offsets Burrow left.
 * With fuel remaining, the authority fires a stunning blast, every instance spawns a tinted emerge
 * effect, and the model pitches up 90 degrees; without fuel it only tilts 30 degrees. For one
 * second each tick eases position, scale and pitch back to rest, and a grounded tank without fuel
 * is moved forward at a speed set by the player's input. OnExit snaps ROOT to rest whenever the
 * state ends.
 */
using System;
using RoR2;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.BasicTank._UTILITY.Trencher
{
    class EmergeSuccessful : BasicSkillBase
    {
        public Vector3 newRootPos;
        public Vector3 newRootScale = Vector3.one;
        public Vector3 newRootRot;
        /// <summary>
        /// Playing ID of Burrow's digging loop, stopped on entry.
        /// </summary>
        public uint loop;

        float emergeTime = 1f;

        //damage
        BlastAttack attack;

        public override void OnEnter()
        {
            base.OnEnter();

            if (controller.CurrentFuel() > 0f)
            {
                if (isAuthority)
                {
                    attack = new BlastAttack();
                    attack.attacker = this.gameObject;
                    attack.inflictor = this.gameObject;
                    attack.teamIndex = this.teamComponent.teamIndex;
                    attack.position = this.gameObject.transform.position;
                    attack.radius = StaticValues.trench_BlastRadius;
                    // Linear falloff makes damage shrink with distance from the tank out to
                    // trench_BlastRadius.
                    attack.falloffModel = BlastAttack.FalloffModel.Linear;
                    attack.baseDamage = damageStat * StaticValues.trench_Damage_Coefficient;
                    attack.damageType = DamageType.Stun1s;
                    attack.baseForce = 4000f;
                    attack.bonusForce = new Vector3(0f, 100f, 0f);
                    attack.crit = RollCrit();
                    attack.procCoefficient = 1f;
                    attack.damageType.damageSource = DamageSource.Utility;
                    attack.Fire();
                }

                // Spawned on every instance, not only the authority, and destroyed after 5 s.
                GameObject emergeEffect = UnityEngine.Object.Instantiate(Assets.trencherEmergeEffect, transform.position, root.rotation);

                ParticleSystem[] particles = emergeEffect.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem p in particles)
                {
                    // Adding Color.black (0,0,0,1) keeps the ground color's RGB and raises alpha
                    // by 1.
                    p.startColor = controller.visual.groundColor + Color.black;
                }

                UnityEngine.Object.Destroy(emergeEffect, 5f);

                //pitch up
                newRootRot = new Vector3(-90f, 0f, 0f);

                Util.PlaySound("Play_TrencherEmerge", this.gameObject);
            }
            else
            {
                newRootRot = new Vector3(-30f, 0f, 0f);
            }

            FindModelChild("DiggingRockEffects").GetComponent<ParticleSystem>().Stop();
            AkSoundEngine.StopPlayingID(loop);
        }

        /// <summary>
        /// Each Lerp starts from last tick's value, so each tick closes a fraction
        /// fixedAge/emergeTime of the remaining gap; the gap shrinks faster than linear and is gone
        /// once fixedAge reaches 1 s.
        /// </summary>
        public override void FixedUpdate()
        {
            base.FixedUpdate();

            //move back to the original position
            newRootPos = Vector3.Lerp(newRootPos, Vector3.zero, fixedAge / emergeTime);

            newRootScale = Vector3.Lerp(newRootScale, Vector3.one, fixedAge / emergeTime);

            newRootRot = Vector3.Lerp(newRootRot, Vector3.zero, fixedAge / emergeTime);

            SetRootPosition(newRootPos);
            SetRootScale(newRootScale);
            SetRootExtraRotation(newRootRot);

            if (isAuthority)
            {
                if (fixedAge > emergeTime)
                {
                    outer.SetNextStateToMain();
                }
                else
                {
                    // Only without fuel and grounded; with fuel this state does not set velocity.
                    if (controller.CurrentFuel() <= 0f && characterMotor.isGrounded)
                    {
                        //just move forward "normally" instead of hyperdashing

                        float speed;

                        // normalized.magnitude is 1 for any input and 0 for none, so speed either
                        // stays at moveSpeedStat or fades from it to 0 over the second; with no
                        // input at 0.5 s it is half move speed.
                        float speedPercentage = characterMotor.moveDirection.normalized.magnitude;

                        speed = Mathf.Lerp(moveSpeedStat, moveSpeedStat * speedPercentage, fixedAge / emergeTime);

                        //move forward
                        characterMotor.velocity = Vector3.Cross(FindModelChild("ROOT").transform.right, Vector3.up) * speed + new Vector3(0f, characterMotor.velocity.y, 0f);
                    }
                }
            }
        }

        public override void OnExit()
        {
            base.OnExit();

            SetRootPosition(Vector3.zero);
            SetRootScale(Vector3.one);
            SetRootExtraRotation(Vector3.zero);

            FindModelChild("DiggingRockEffects").GetComponent<ParticleSystem>().Stop();
            FindModelChild("DiggingDustEffects").GetComponent<ParticleSystem>().Stop();
        }
    }
}
