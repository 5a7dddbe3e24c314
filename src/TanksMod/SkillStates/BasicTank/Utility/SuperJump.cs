/*
 * Performs a fuel-paid super jump with two variants, chosen at entry from the sprint key. A normal
 * jump costs 50 fuel and launches at three times base jump power with regular move speed. A sprint
 * jump costs 75 fuel, launches lower, quadruples horizontal speed and fires a stunning ram attack
 * every airborne tick. The first tick off the ground switches the separate "Tank" state machine to
 * Flight for a normal jump or ControlLoss for a sprint jump, then marks the state as airborne. The
 * state ends on landing, after 5 s, or at once when fuel is short; on exit it turns off the
 * thruster effects and restores the previous tick's velocity.
 */
using EntityStates;
using RoR2;
using RoR2.Networking;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components;
using UnityEngine;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;
using System;

namespace TanksMod.SkillStates.BasicTank.Utility
{
	internal class SuperJump : BasicSkillBase
	{
		private VisualRuntime visual;

		public bool inAir;

		public bool hasFired;

		/// <summary>
		/// A normal jump sets vertical speed to baseJumpPower × 3. For example, a base of 15 gives
		/// 45.
		/// </summary>
		protected float jumpPowerMultiplier = 3f;

		protected float sprintMultiplier = 4f;

		/// <summary>
		/// A sprint jump's vertical multiplier is 3 / 1.25 = 2.4, so the base of 15 gives 36.
		/// </summary>
		protected float sprintJumpReductionMultiplier = 1.25f;

		/// <summary>
		/// Checked for entry and spent on a normal jump. A sprint jump spends maxRequiredFuel
		/// instead.
		/// </summary>
		public static float minRequiredFuel = 50f;

		public static float maxRequiredFuel = 75f;

		protected string hitboxName = "SuperJumpRam";

		public DamageType damageType = DamageType.Stun1s;

		public float DamageCoefficient = 25f;

		protected float procCoefficient = 1f;

		protected GameObject hitEffectPrefab = Assets.aaGunFireEffect;

		protected RoR2.Audio.NetworkSoundEventIndex impactSound = Sounds.dashRamImpactEvent.index;

		private OverlapAttack attack;

		public Vector3 inAirMoveVector;

		/// <summary>
		/// Copied at the start of each FixedUpdate, before any movement for that tick. OnExit
		/// restores it.
		/// </summary>
		public Vector3 previousVelocity;

		/// <summary>
		/// Selects the sprint variant for the air steering target, the per-tick ram attack and the
		/// ControlLoss transition.
		/// </summary>
		public bool sprintedBeforeJump;

		private EntityStateMachine tankStateMachine;

		public override void OnEnter()
		{
			base.OnEnter();
            visual = base.characterBody.GetComponent<VisualRuntime>();
            // Looks up the "Tank" state machine so the jump can drive it once the tank leaves the
            // ground.
            tankStateMachine = EntityStateMachine.FindByCustomName(gameObject, "Tank");
            base.characterMotor.velocity = base.characterMotor.velocity;
			// The attack is built before the fuel checks, so it exists even when the state exits
			// immediately.
			SetupAttackHitbox();
			if (this.controller.HasSufficientFuel(minRequiredFuel))
            {
                // With enough fuel but already airborne, no fuel is spent and no launch happens.
                // FixedUpdate then sees the tank off the ground and follows the normal-jump path.
                if (base.characterMotor.isGrounded)
                {
                    if (!(base.inputBank.sprint.down))
                    {
                        if (this.controller.ReduceFuel(minRequiredFuel))
                        {
                            // Forcing ungrounding for 0.1 s keeps the motor from snapping back to
                            // the ground before the new upward velocity takes effect.
                            base.characterMotor.Motor.ForceUnground(0.1f);
                            Vector3 moveVelocity = base.inputBank.moveVector * this.moveSpeedStat;
                            this.visual.JumpThrusterEffects(true, false);
                            base.characterMotor.velocity = new Vector3(moveVelocity.x, base.characterBody.baseJumpPower * this.jumpPowerMultiplier, moveVelocity.z);
                            this.inAirMoveVector = moveVelocity;
                            if (base.isAuthority)
                            {
                                EffectManager.SimpleEffect(Assets.smokeRing, gameObject.transform.position, FindModelChild("ROOT").transform.rotation, true);
                            }
                        }
                        else
                        {
                            outer.SetNextStateToMain();
                        }                    
                    }
                    else
                    {
                        if (this.controller.ReduceFuel(maxRequiredFuel))
                        {
                            Util.PlaySound("Play_ThrusterSound", gameObject);
                            base.characterMotor.Motor.ForceUnground(0.1f);
                            Vector3 moveVelocity = base.inputBank.moveVector * this.moveSpeedStat;
                            this.visual.GroundThrusterEffects(true, false);
                            this.visual.JumpThrusterEffects(true, false);

                            // Sprint launch: for example, a moveVector of (1,0,0), moveSpeed 7 and
                            // base jump 15 give velocity (28, 36, 0).
                            base.characterMotor.velocity = new Vector3(moveVelocity.x * this.sprintMultiplier, base.characterBody.baseJumpPower * (this.jumpPowerMultiplier/ this.sprintJumpReductionMultiplier), moveVelocity.z * this.sprintMultiplier);
                            this.sprintedBeforeJump = true;
                            this.inAirMoveVector = moveVelocity * this.sprintMultiplier;
                            if (base.isAuthority)
                            {
                                EffectManager.SimpleEffect(Assets.smokeRing, gameObject.transform.position, FindModelChild("ROOT").transform.rotation, true);
                            }
                        }
                        else
                        {
                            outer.SetNextStateToMain();
                        }
                    }
                }
            }
            else
            {
                outer.SetNextStateToMain();
            }
            
		}

		public void SetupAttackHitbox()
		{
			HitBoxGroup hitBoxGroup = null;
			Transform modelTransform = GetModelTransform();
			if (modelTransform)
			{
				hitBoxGroup = Array.Find(modelTransform.GetComponents<HitBoxGroup>(), (HitBoxGroup element) => element.groupName == hitboxName);
			}

            // Maps weightRatio to a damage scale: 0 gives 0.5, 1 gives 1 and 2 gives 3, with the
            // curve's own interpolation between the keys.
            AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(1f, 1f), new Keyframe(2f, 3f));

            this.attack = new OverlapAttack();
            this.attack.damageType = this.damageType;
            this.attack.attacker = base.gameObject;
            this.attack.inflictor = base.gameObject;
            this.attack.teamIndex = GetTeam();
            // Evaluated once on entry. With damageStat 12, moveSpeed 7 and weightRatio 1, the
            // damage is 25 × 12 × 0.7 × 1 = 210.
            this.attack.damage = this.DamageCoefficient * this.damageStat * (moveSpeedStat * 0.1f) * animationCurve.Evaluate(controller.weightRatio);
            this.attack.procCoefficient = this.procCoefficient;
            this.attack.hitEffectPrefab = this.hitEffectPrefab;
            this.attack.forceVector = Vector3.zero;
            this.attack.pushAwayForce = 0f;
            this.attack.hitBoxGroup = hitBoxGroup;
            this.attack.isCrit = RollCrit();
            this.attack.impactSound = this.impactSound;
            this.attack.damageType.damageSource = DamageSource.Utility;
		}

		public override void FixedUpdate()
		{
			base.FixedUpdate();
			this.previousVelocity = base.characterMotor.velocity;
			if (!this.sprintedBeforeJump)
			{
				// Moves the stored air vector toward the current input at no more than
				// acceleration × 0.1 × deltaTime per tick. The sprint variant targets four times
				// the move speed.
				this.inAirMoveVector = Vector3.MoveTowards(this.inAirMoveVector, base.inputBank.moveVector * this.moveSpeedStat, base.characterMotor.acceleration * 0.1f * Time.deltaTime);
			}
			else
			{
				this.inAirMoveVector = Vector3.MoveTowards(this.inAirMoveVector, base.inputBank.moveVector * this.moveSpeedStat * this.sprintMultiplier, base.characterMotor.acceleration * 0.1f * Time.deltaTime);
			}
			
			if (this.inAir)
			{
				// Only sprint jumps deal damage, and they try every airborne tick. OverlapAttack's
				// ignore list keeps each target from being hit twice.
				if (this.sprintedBeforeJump) this.FireAttack();
                if (base.characterMotor.isGrounded)
				{
					this.outer.SetNextStateToMain();
				}

			}
			else if (!base.characterMotor.isGrounded && !this.hasFired)
			{
                if (sprintedBeforeJump)
                {
                    if (!this.inAir)
                    {
                        this.tankStateMachine.SetNextState(new TanksMod.States.Tank.ControlLoss());
                    }
                }
                else
                {
                    if (!this.inAir)
                    {
                        this.tankStateMachine.SetNextState(new TanksMod.States.Tank.Flight());
                    }
                }
				this.hasFired = true;
				this.inAir = true;
			}
            // Five seconds is a safety cap that ends the state even if the tank never lands.
            if (fixedAge > 5f)
            {
                outer.SetNextStateToMain();
            }

		}

		protected virtual void OnHitEnemyAuthority()
		{
			GetModelAnimator().Play("Ram Impact");
			AddRecoil(-1f, -1f, -1f, 1f);
		}

		private void FireAttack()
		{
			// The attack is fired only on the authority, so hits are not computed twice.
			if (base.isAuthority)
			{
				if (this.attack.Fire())
				{
					this.OnHitEnemyAuthority();
				}
			}
		}

		public override void OnExit()
		{
			base.OnExit();
            VisualRuntime characterVisualRuntime = base.characterBody.GetComponent<VisualRuntime>();
            characterVisualRuntime.GroundThrusterEffects(false, false);
            characterVisualRuntime.JumpThrusterEffects(false, false);
            // The last tick's starting velocity is restored unless the tank is fully at rest.
            if (base.characterMotor.velocity.magnitude > 0f) base.characterMotor.velocity = this.previousVelocity;
		}

		/// <summary>
		/// Returning PrioritySkill means only interrupts of that priority or higher can cut the
		/// jump short.
		/// </summary>
		public override InterruptPriority GetMinimumInterruptPriority()
		{
			return InterruptPriority.PrioritySkill;
		}
	}
}
