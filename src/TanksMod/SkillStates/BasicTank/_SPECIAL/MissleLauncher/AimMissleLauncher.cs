/*
 * First stage of the missile launcher: it sets up 350-unit throwable aiming, raises
 * controller.missleLauncherAiming, cuts walk speed to a third and records a refund stock. Each
 * tick both launcher pods turn toward the aim. On the authority, holding the key for 1 s arms the
 * launcher (confirm sound) and blocks the utility skill with an override. Releasing before that
 * cancels and refunds the charge, while releasing after it passes control to FireMissleLauncher. A
 * Crash state on the tank machine drops straight to LowerMissleLauncher.
 */
using EntityStates;
using EntityStates.AI.Walker;
using RoR2;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Survivors;
using TanksMod.SkillStates.Projectile;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.BasicTank._SPECIAL.MissleLauncher
{
    class AimMissleLauncher : TankAimThrowableBase
    {
		private VisualRuntime visual;
		private EntityStates.Toolbot.AimStunDrone goodState;

		float baseHoldTime = 1f;
		public float currentHoldTimer;
		public bool holding = false;
		public bool isReadyToFire = false;

		public int currentStock;
		public override void OnEnter()
		{
			if (goodState == null)
			{
				goodState = new EntityStates.Toolbot.AimStunDrone();
			}
			this.maxDistance = 350;
			this.rayRadius = 2f;
			this.arcVisualizerPrefab = goodState.arcVisualizerPrefab;
			this.projectilePrefab = null;
			this.endpointVisualizerPrefab = goodState.endpointVisualizerPrefab;
			this.endpointVisualizerRadiusScale = 10f;
			this.setFuse = false;
			this.damageCoefficient = 0;
			this.baseMinimumDuration = 0.2f;
			this.projectileBaseSpeed = 80;
			this.useGravity = true;

			base.OnEnter();
			visual = GetComponent<TanksMod.Modules.Components.BasicTank.VisualRuntime>();
			controller.missleLauncherAiming = true;
			base.characterMotor.walkSpeedPenaltyCoefficient = 0.33f;
			// One above the current stock; CancelCharge writes it back as the refund.
			currentStock = skillLocator.special.stock + 1;
		}

		public override void FixedUpdate()
		{
			base.FixedUpdate();
			GameObject Turrets = this.FindModelChild("Turrets").gameObject;
			Vector3 mainTurretDir = GetMainTurretDirection(this.currentTrajectoryInfo.finalRay);

			GameObject missleRotLeft = this.visual.missileLauncherLeft.gameObject;
			GameObject missleRotRight = this.visual.missileLauncherRight.gameObject;

			// Both pods turn toward a point one turret direction ahead of their own positions, so
			// they stay parallel.
			this.visual.RotateTowardVectorDirection(missleRotLeft.transform.position + mainTurretDir, Turrets, missleRotLeft, new Vector3(0f, 1f, 1f), new Vector3(45f, 0f, 0f), "Right", 10f, false, false);
			this.visual.RotateTowardVectorDirection(missleRotRight.transform.position + mainTurretDir, Turrets, missleRotRight, new Vector3(0f, 1f, 1f), new Vector3(45f, 0f, 0f), "Right", 10f, false, false);
			if (base.isAuthority)
			{
				
				
				if (!isReadyToFire)
                {
					// If the key is already up on the first authority tick, the charge is
					// cancelled at once, with no deny sound since holding is still false.
					if (KeyIsDown())
                    {
						holding = true;
						// The utility override is keyed on this instance; FireMissleLauncher
						// removes it later through its source field.
						skillLocator.utility.SetSkillOverride(this, Modules.Survivors.BasicTank.disabledSkillDef, GenericSkill.SkillOverridePriority.Contextual);

						// Time.deltaTime inside FixedUpdate is the fixed step, so arming takes
						// about 1 s of holding.
						currentHoldTimer += Time.deltaTime;
						if (currentHoldTimer >= baseHoldTime)
						{
							EffectManager.SimpleSoundEffect(Sounds.missleLauncherConfirmed.index, base.gameObject.transform.position, true);
							isReadyToFire = true;
						}
					}
                    else
                    {
						CancelCharge();
					}
					
				}
				else if (isReadyToFire)
				{
					if (!KeyIsDown())
					{
						//Take a snapshot of CURRENT trajectory info
						this.UpdateTrajectoryInfo(out currentTrajectoryInfo);
						// source is this instance so the exit of the fire state can unset the
						// utility override with the same source object.
						outer.SetNextState(new FireMissleLauncher
						{
							source = this  
						});
					}
				}
				// A crash on the tank's own state machine drops the launcher without firing and
				// with no refund.
				if (controller.tankStateMachine.state.GetType() == typeof(States.Tank.Crash))
				{
					isReadyToFire = false;
					skillLocator.utility.UnsetSkillOverride(this, Modules.Survivors.BasicTank.disabledSkillDef, GenericSkill.SkillOverridePriority.Contextual);
					this.outer.SetNextState(new LowerMissleLauncher());
				}
            }
			// Clamping keeps the timer in 0 to 1 s.
			currentHoldTimer = Mathf.Clamp(currentHoldTimer, 0f, baseHoldTime);
		}

        public override void OnExit()
		{
			base.OnExit();
			// Once armed, the slowdown carries into FireMissleLauncher, which resets it on its own
			// exit.
			if (!isReadyToFire)
			{
				base.characterMotor.walkSpeedPenaltyCoefficient = 1f;
			}
		}
        /// <summary>
        /// Refunds the charge, plays a deny sound only if the key had been held, lifts the utility
        /// override and lowers the pods.
        /// </summary>
        private void CancelCharge()
		{
			controller.missleLauncherAiming = false;
			if (holding)
			{
				EffectManager.SimpleSoundEffect(Sounds.missleLauncherDenied.index, base.gameObject.transform.position, true);
			}
			base.skillLocator.special.rechargeStopwatch = 0;
			skillLocator.special.stock = currentStock;
			skillLocator.utility.UnsetSkillOverride(this, Modules.Survivors.BasicTank.disabledSkillDef, GenericSkill.SkillOverridePriority.Contextual);
			this.outer.SetNextState(new LowerMissleLauncher());
		}
	}
}
