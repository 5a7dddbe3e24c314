/*
 * Makes the Trencher tank dig in and travel underground. On entry, if fuel is empty or the tank is
 * airborne, it resets the model and moves to EmergeFailed. Otherwise the server grants
 * HiddenInvincibility, the digging sound loops and one stunning ram hit fires. Each tick it pushes
 * the tank forward for the first second, sinks and pitches the ROOT model child, and drains fuel.
 * After that second, releasing the key or running out of fuel leads to EmergeSuccessful when
 * grounded, or to EmergeFailed in the air; the root offsets and loop ID are handed on so the next
 * state can finish the animation and stop the sound.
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
    class Burrow : BasicSkillBase
    {
        /// <summary>
        /// Offset, scale and extra rotation applied to ROOT each tick; position and scale are
        /// passed to EmergeSuccessful.
        /// </summary>
        Vector3 newRootPos;
        Vector3 newRootScale = Vector3.one;
        Vector3 newRootRot;

        /// <summary>
        /// Seconds of the forced forward push and sinking; leaving through the key or fuel check is
        /// only accepted after it.
        /// </summary>
        float burrowTime = 1f;

        ParticleSystem rocks;
        ParticleSystem dust;

        /// <summary>
        /// Playing ID of the digging loop, stopped on exit and handed to the following state.
        /// </summary>
        uint loop;

        OverlapAttack attack;

        public override void OnEnter()
        {
            base.OnEnter();

            rocks = FindModelChild("DiggingRockEffects").GetComponent<ParticleSystem>();
            dust = FindModelChild("DiggingDustEffects").GetComponent<ParticleSystem>();

            if (controller.CurrentFuel() <= 0f || !isGrounded)
            {
                //reset model to old values
                ResetModelAndSetStateToMain();
            }

            if (controller.CurrentFuel() > 0f)
            {
                if (isGrounded)
                {
                    //set proper immunity
                    if (NetworkServer.active) characterBody.AddBuff(RoR2Content.Buffs.HiddenInvincibility);
                }
            }

            if (controller.CurrentFuel() > 0f && isGrounded)
            {
                Util.PlaySound("Play_ThrusterSound", this.gameObject);
                controller.visual.GroundThrusterEffects(true, false);
                loop = Util.PlaySound("Play_TrencherDiggingLoop", gameObject);
            }

            HitBoxGroup attackHitbox = null;
            Transform modelTransform = GetModelTransform();
            if (modelTransform)
            {
                attackHitbox = Array.Find<HitBoxGroup>(modelTransform.GetComponents<HitBoxGroup>(), (HitBoxGroup element) => element.groupName == "DashRam");
            }
            attack = new OverlapAttack
            {
                damageType = DamageType.Stun1s,
                attacker = gameObject,
                inflictor = gameObject,
                teamIndex = GetTeam(),
                damage = (StaticValues.trench_Damage_Coefficient) * damageStat,
                procCoefficient = 1f,
                hitEffectPrefab = Assets.aaGunFireEffect,
                forceVector = Vector3.up * 100f,
                pushAwayForce = 1000f,
                hitBoxGroup = attackHitbox,
                isCrit = RollCrit(),
                impactSound = Sounds.dashRamImpactEvent.index
            };
            attack.damageType.damageSource = DamageSource.Utility;

            // Only this one hit fires, at entry, stunning for 1 s with trench_Damage_Coefficient
            // damage.
            if (isAuthority && controller.CurrentFuel() > 0f && isGrounded) attack.Fire();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            // Pitch curve in degrees over seconds: it rises to 30 at 0.25 s, is back to 0 by 0.5 s
            // and stays flat after.
            AnimationCurve ac = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 30f), new Keyframe(0.5f, 0f), new Keyframe(0.75f, 0f), new Keyframe(1f, 0f));

            // During the first second, speed falls linearly from 2x to 1x move speed (1.5x at 0.5
            // s), and newRootPos closes on 2 units below rest, reaching it by one second.
            if (fixedAge < burrowTime && isGrounded)
            {
                //move forward
                characterMotor.velocity = Vector3.Cross(FindModelChild("ROOT").transform.right, Vector3.up) * (moveSpeedStat * (2f - (fixedAge / burrowTime))) + new Vector3(0f, characterMotor.velocity.y, 0f);

                //dig into ground and change pitch
                newRootPos = Vector3.Lerp(newRootPos, new Vector3(0f, -2f, 0f), fixedAge / burrowTime);

                // The curve is read at fixedAge directly, which spans its full 0–1 s range because
                // burrowTime is 1.
                newRootRot = new Vector3(ac.Evaluate(fixedAge), 0f, 0f);
            }

            // Applied every tick, so after the first second the last offsets hold while burrowed.
            SetRootPosition(newRootPos);
            SetRootScale(newRootScale);
            SetRootExtraRotation(newRootRot);

            // Drains fuel each tick at the per-second rate times the tick length.
            controller.CurrentFuel() -= StaticValues.trench_FuelConsumptionPerSecond * Time.deltaTime;

            if (isAuthority)
            {
                // Exit is only considered past burrowTime, so the first second runs in full unless
                // the crash check below fires.
                if (!inputBank.skill3.down || controller.CurrentFuel() <= 0f)
                {
                    if (fixedAge > burrowTime)
                    {
                        //player is done
                        if (isGrounded) Emerge();
                        else ResetModelAndSetStateToMain();
                    }
                }

                //did we fail mid air?
                if (!controller.IsNotCrashed()) ResetModelAndSetStateToMain();
            }

            // normalized.magnitude is 1 for any nonzero velocity and 0 for zero, so the effects
            // play whenever the tank moves on the ground.
            if (characterMotor.velocity.normalized.magnitude > 0f && isGrounded) DiggingEffects(true);
            else DiggingEffects(false);
        }

        public override void OnExit()
        {
            base.OnExit();

            // The server removes the buff granted on entry.
            if (NetworkServer.active) characterBody.RemoveBuff(RoR2Content.Buffs.HiddenInvincibility);

            // Only a grounded tank with fuel left after the full burrow time jumps on leaving,
            // with multipliers 1 and 2.
            if (characterMotor.isGrounded && controller.CurrentFuel() > 0f && fixedAge > burrowTime)
                if (isAuthority)
                    characterMotor.Jump(1f, 2f, false);

            AkSoundEngine.StopPlayingID(loop);
        }

        void Emerge()
        {
            // Rotation is not handed over; EmergeSuccessful sets its own pitch.
            EmergeSuccessful nextState = new EmergeSuccessful();

            nextState.newRootPos = newRootPos;
            nextState.newRootScale = newRootScale;
            nextState.loop = loop;

            outer.SetNextState(nextState);

            AkSoundEngine.StopPlayingID(loop);
        }

        /// <summary>
        /// Snaps ROOT back to rest at once, then hands the loop ID to EmergeFailed.
        /// </summary>
        void ResetModelAndSetStateToMain()
        {
            //reset model location update
            SetRootPosition(Vector3.zero);
            SetRootScale(Vector3.one);
            SetRootExtraRotation(Vector3.zero);

            AkSoundEngine.StopPlayingID(loop);
            outer.SetNextState(new EmergeFailed() { loop = loop });
        }

        void DiggingEffects(bool play)
        {
            // Only stopped systems are started, so repeated calls while moving leave playing ones
            // alone.
            if (play)
            {
                //sync dust
                if (!rocks.isPlaying) rocks.Play();
                if (!dust.isPlaying) dust.Play();
            }
            else
            {
                rocks.Stop();
                dust.Stop();
            }
        }
    }
}
