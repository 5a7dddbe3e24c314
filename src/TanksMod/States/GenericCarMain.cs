/*
 * Acts as the main per-tick state for a vehicle-style body. Each FixedUpdate reads the input bank,
 * then drives movement and jumping, then fires skills, in that order. A jump that goes past the
 * base jump count gets 1.5x velocity on both axes and a feather effect. A JumpBoost item stretches
 * the horizontal speed of a sprinting jump that is still within the base count. OnEnter enables
 * the model's AimAnimator, and OnExit disables it again and, on the authority, zeroes all movement
 * input.
 */
using EntityStates;
using KinematicCharacterController;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using R2API;

namespace TanksMod.States
{
	internal class GenericCarMain : BaseCharacterMain
	{
		/// <summary>
		/// These hold the input snapshot that GatherInputs refreshes every tick, and they keep
		/// their last values if there is no input bank.
		/// </summary>
		private Vector3 moveVector = Vector3.zero;

		private Vector3 aimDirection = Vector3.forward;

		private AimAnimator aimAnimator;

		protected bool jumpInputReceived;

		protected bool sprintInputReceived;

		private bool hasAimAnimator;

		public override void OnEnter()
		{
			base.OnEnter();
			Transform modelTransform = base.GetModelTransform();
			if (modelTransform)
			{
				aimAnimator = modelTransform.GetComponent<AimAnimator>();
				if (aimAnimator)
				{
					aimAnimator.enabled = true;
				}
			}
			hasAimAnimator = (bool)aimAnimator;
		}

		public override void Update()
		{
			base.Update();
		}

		public override void FixedUpdate()
		{
			base.FixedUpdate();
			// Inputs are read first so that movement and skills act on this tick's values rather
			// than the previous tick's.
			GatherInputs();
			HandleMovements();
			PerformInputs();
		}

		public virtual void HandleMovements()
		{
			if (hasCharacterMotor)
			{
				base.characterMotor.moveDirection = moveVector;
			}
			if (hasRailMotor)
			{
				base.railMotor.inputMoveVector = moveVector;
			}
			if (hasCharacterBody)
			{
				bool isSprinting = sprintInputReceived;
				// Sprint is dropped when the move vector's magnitude is 0.5 or less, so standing
				// still or light stick input never sprints.
				if (moveVector.magnitude <= 0.5f)
				{
					isSprinting = false;
				}
				base.characterBody.isSprinting = isSprinting;
			}
			ProcessJump(false);
		}

		public void ProcessJump(bool ignoreRequirements)
		{
			if (!hasCharacterMotor)
			{
				return;
			}
			bool playEffect = false;
			bool boostJump = false;
			// ignoreRequirements skips the jump-count cap, while HandleMovements passes false; a
			// jump only happens on the tick the button was just pressed.
			bool canJump = ignoreRequirements || base.characterMotor.jumpCount < base.characterBody.maxJumpCount;
			if (jumpInputReceived && base.characterBody && canJump)
			{
				int itemCount = base.characterBody.inventory.GetItemCount(RoR2Content.Items.JumpBoost);
				float horizontalMultiplier = 1f;
				float verticalMultiplier = 1f;
				// Once jumpCount has reached the base count, this jump is an extra air jump, so
				// both axes are scaled by 1.5 and the feather effect plays.
				if (base.characterMotor.jumpCount >= base.characterBody.baseJumpCount)
				{
					playEffect = true;
					horizontalMultiplier = 1.5f;
					verticalMultiplier = 1.5f;
				}
				else if (itemCount > 0f && base.characterBody.isSprinting)
				{
					float airAcceleration = base.characterBody.acceleration * base.characterMotor.airControl;
					// Both values must be positive, which keeps the two divisions below away from
					// zero.
					if (base.characterBody.moveSpeed > 0f && airAcceleration > 0f)
					{
						boostJump = true;
						// Example: itemCount 1, acceleration 80 and airControl 0.5 give
						// airAcceleration 40, so boostTime = sqrt(10/40) = 0.5; moveSpeed 10 gives
						// speedUpTime 0.25, so the multiplier is (0.5+0.25)/0.25 = 3.
						float boostTime = Mathf.Sqrt(10f * itemCount / airAcceleration);
						float speedUpTime = base.characterBody.moveSpeed / airAcceleration;
						horizontalMultiplier = (boostTime + speedUpTime) / speedUpTime;
					}
				}
				ApplyJumpVelocity(base.characterMotor, base.characterBody, horizontalMultiplier, verticalMultiplier);
				if (playEffect)
				{
					EffectManager.SpawnEffect(LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/FeatherEffect"), new EffectData
					{
						origin = base.characterBody.footPosition
					}, true);
				}
				else if (base.characterMotor.jumpCount > 0)
				{
					// This branch runs only for a jump below the base count that is not the first,
					// because jumpCount is already above zero; a first ground jump spawns no
					// effect here.
					EffectManager.SpawnEffect(LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/ImpactEffects/CharacterLandImpact"), new EffectData
					{
						origin = base.characterBody.footPosition,
						scale = base.characterBody.radius
					}, true);
				}
				if (boostJump)
				{
					EffectManager.SpawnEffect(LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/BoostJumpEffect"), new EffectData
					{
						origin = base.characterBody.footPosition,
						rotation = Util.QuaternionSafeLookRotation(base.characterMotor.velocity)
					}, true);
				}
				// The counter is raised only after the velocity and effects, so every jumpCount
				// check above sees the pre-jump count.
				base.characterMotor.jumpCount++;
				CharacterBody.JumpDelegate onJump = base.characterBody.onJump;
				if (onJump != null)
				{
					onJump();
				}
			}
		}

		/// <summary>
		/// Replaces the velocity rather than adding to it. A vault uses the unit move direction as
		/// is. Otherwise the direction is flattened and scaled by moveSpeed times horizontalBonus,
		/// and the vertical part is jumpPower times verticalBonus; for example, moveSpeed 7 and
		/// bonus 1.5 give a horizontal speed of 10.5.
		/// </summary>
		public void ApplyJumpVelocity(CharacterMotor characterMotor, CharacterBody characterBody, float horizontalBonus, float verticalBonus, bool vault = false)
		{
			Vector3 normalized = characterMotor.moveDirection.normalized;
			if (vault)
			{
				characterMotor.velocity = normalized;
			}
			else
			{
				normalized.y = 0f;
				Vector3 jumpVelocity = normalized * characterBody.moveSpeed * horizontalBonus;
				jumpVelocity.y = characterBody.jumpPower * verticalBonus;
				characterMotor.velocity = jumpVelocity;
			}
			// Forcing the motor unground for 0.1 seconds stops it from snapping straight back to
			// the ground before the jump lifts off.
			characterMotor.Motor.ForceUnground(0.1f);
		}

		protected void PerformInputs()
		{
			// Each slot is tried on its own in a fixed order, so several skills can fire on the
			// same tick.
			HandleSkill(base.skillLocator.primary, ref base.inputBank.skill1);
			HandleSkill(base.skillLocator.secondary, ref base.inputBank.skill2);
			HandleSkill(base.skillLocator.utility, ref base.inputBank.skill3);
			HandleSkill(base.skillLocator.special, ref base.inputBank.skill4);
		}

		protected void GatherInputs()
		{
			if (hasInputBank)
			{
				moveVector = base.inputBank.moveVector;
				jumpInputReceived = base.inputBank.jump.justPressed;
				sprintInputReceived = base.inputBank.sprint.down;
				aimDirection = base.inputBank.aimDirection;
			}
		}

		/// <summary>
		/// This is a hook for subclasses; the base version lets every skill through.
		/// </summary>
		protected virtual bool CanExecuteSkill(GenericSkill skillSlot)
		{
			return true;
		}

		private void HandleSkill(GenericSkill skillSlot, ref InputBankTest.ButtonState buttonState)
		{
			// Nothing happens unless the button is held and the slot exists.
			if (!buttonState.down || !skillSlot)
			{
				return;
			}
			// A mustKeyPress slot fires once per press, so holding the button after the press is
			// claimed does not fire it again.
			if (skillSlot.mustKeyPress && buttonState.hasPressBeenClaimed)
			{
				return;
			}
			if (CanExecuteSkill(skillSlot))
			{
				// Only a successful execution claims the press, so a held button keeps retrying
				// each tick until the skill is ready.
				if (skillSlot.ExecuteIfReady())
				{
					buttonState.hasPressBeenClaimed = true;
				}
			}
		}

		public override void OnExit()
		{
			Transform modelTransform = GetModelTransform();
			if (modelTransform)
			{
				AimAnimator component = modelTransform.GetComponent<AimAnimator>();
				if (component)
				{
					component.enabled = false;
				}
			}
			// Only the authority zeroes the motor inputs, so leftover input does not keep driving
			// the body after this state ends.
			if (isAuthority)
			{
				if (base.characterMotor)
				{
					base.characterMotor.moveDirection = Vector3.zero;
				}
				if (base.railMotor)
				{
					base.railMotor.inputMoveVector = Vector3.zero;
				}
			}
			base.OnExit();
		}
	}
}
