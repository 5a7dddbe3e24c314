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
				if ((bool)aimAnimator)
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
			bool flag = false;
			bool flag2 = false;
			bool flag3 = ignoreRequirements || base.characterMotor.jumpCount < base.characterBody.maxJumpCount;
			if (jumpInputReceived && (bool)base.characterBody && flag3)
			{
				int itemCount = base.characterBody.inventory.GetItemCount(RoR2Content.Items.JumpBoost);
				float horizontalMultiplier = 1f;
				float verticalMutiplier = 1f;
				if (base.characterMotor.jumpCount >= base.characterBody.baseJumpCount)
				{
					flag = true;
					horizontalMultiplier = 1.5f;
					verticalMutiplier = 1.5f;
				}
				else if (itemCount > 0f && base.characterBody.isSprinting)
				{
					float num4 = base.characterBody.acceleration * base.characterMotor.airControl;
					if (base.characterBody.moveSpeed > 0f && num4 > 0f)
					{
						flag2 = true;
						float num5 = Mathf.Sqrt(10f * (float)itemCount / num4);
						float num6 = base.characterBody.moveSpeed / num4;
						horizontalMultiplier = (num5 + num6) / num6;
					}
				}
				ApplyJumpVelocity(base.characterMotor, base.characterBody, horizontalMultiplier, verticalMutiplier);
				if (flag)
				{
					EffectManager.SpawnEffect(LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/FeatherEffect"), new EffectData
					{
						origin = base.characterBody.footPosition
					}, true);
				}
				else if (base.characterMotor.jumpCount > 0)
				{
					EffectManager.SpawnEffect(LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/ImpactEffects/CharacterLandImpact"), new EffectData
					{
						origin = base.characterBody.footPosition,
						scale = base.characterBody.radius
					}, true);
				}
				if (flag2)
				{
					EffectManager.SpawnEffect(LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/BoostJumpEffect"), new EffectData
					{
						origin = base.characterBody.footPosition,
						rotation = Util.QuaternionSafeLookRotation(base.characterMotor.velocity)
					}, true);
				}
				base.characterMotor.jumpCount++;
				CharacterBody.JumpDelegate onJump = base.characterBody.onJump;
				if (onJump != null)
				{
					onJump();
				}
			}
		}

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
				Vector3 a = normalized * characterBody.moveSpeed * horizontalBonus;
				a.y = characterBody.jumpPower * verticalBonus;
				characterMotor.velocity = a;
			}
			characterMotor.Motor.ForceUnground(0.1f);
		}

		protected void PerformInputs()
		{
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

		protected virtual bool CanExecuteSkill(GenericSkill skillSlot)
		{
			return true;
		}

		private void HandleSkill(GenericSkill skillSlot, ref InputBankTest.ButtonState buttonState)
		{
			if (!buttonState.down || !skillSlot)
			{
				return;
			}
			if (skillSlot.mustKeyPress && buttonState.hasPressBeenClaimed)
			{
				return;
			}
			if (CanExecuteSkill(skillSlot))
			{
				bool flag = skillSlot.ExecuteIfReady();
				if (flag)
				{
					buttonState.hasPressBeenClaimed = true;
				}
			}
		}

		public override void OnExit()
		{
			Transform modelTransform = GetModelTransform();
			if ((bool)modelTransform)
			{
				AimAnimator component = modelTransform.GetComponent<AimAnimator>();
				if ((bool)component)
				{
					component.enabled = false;
				}
			}
			if (isAuthority)
			{
				if ((bool)base.characterMotor)
				{
					base.characterMotor.moveDirection = Vector3.zero;
				}
				if ((bool)base.railMotor)
				{
					base.railMotor.inputMoveVector = Vector3.zero;
				}
			}
			base.OnExit();
		}
	}
}
