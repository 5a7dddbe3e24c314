/*
 * Main character state for a tank body: each fixed tick it reads player input, drives the motors,
 * fires skills and recomputes fuel stats into the body's TankController. While the controller
 * reports the tank is not crashed, FixedUpdate runs GatherInputs, then HandleMovements, then
 * PerformInputs. GatherInputs fills moveVector and the jump and sprint flags, HandleMovements may
 * spend them on a thruster jump, and PerformInputs clears them on authority at the end of the
 * tick. Fuel capacity, recharge, thrust and delay are rebuilt from base values, inventory and
 * attack speed every tick, even while crashed. OnExit tells clients to stop the thruster loop
 * sound and zeroes the motor inputs.
 */
using RoR2;
using System;
using UnityEngine;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.BasicTank._SECONDARY.ObliteratorCannon;
using TanksMod.SkillStates.BasicTank._PRIMARY.Ultrantenna;
using TanksMod.SkillStates.BasicTank._UTILITY.Trencher;
using TanksMod.SkillStates.BasicXtraTank._POWERCYCLE;
using EntityStates;
using TanksMod.Modules.Survivors;
using R2API.Networking.Interfaces;
using TanksMod.Modules.Networking;
using R2API.Networking;

namespace TanksMod.States
{
    internal class GenericTankMain : BaseCharacterMain
    {
        /// <summary>
        /// Cached controller; FixedUpdate retries the lookup while it is null, so a missing
        /// component at OnEnter is recovered later.
        /// </summary>
        private TankController tank;
        private AimAnimator aimAnimator;

        protected bool jumpInputReceived;
        protected bool sprintInputReceived;

        /// <summary>
        /// Cached result of Unity's implicit bool on aimAnimator, read by HandleMovements instead
        /// of testing the component each tick.
        /// </summary>
        private bool hasAimAnimator; 

        /// <summary>
        /// Kept across ticks: when input is blocked, GatherInputs eases this toward zero instead of
        /// resetting it.
        /// </summary>
        private Vector3 moveVector = Vector3.zero;
        private Vector3 aimDirection = Vector3.forward;

        public override void OnEnter()
        {
            base.OnEnter();
            tank = base.GetComponent<TankController>();
            
            Transform modelTransform = GetModelTransform();
            if (modelTransform)
            {
                aimAnimator = modelTransform.GetComponent<AimAnimator>();
                if (aimAnimator)
                {
                    aimAnimator.enabled = true;
                }
            }
            // The cast uses UnityEngine.Object's bool conversion, so a missing or destroyed
            // animator counts as false.
            hasAimAnimator = (bool)aimAnimator;

            // Called here to disable showing the fake Item Displays of each player when joining in multiplayer.
            base.characterBody.modelLocator.modelTransform.GetComponent<CharacterModel>().DisableAllItemDisplays();
            // Called here to make sure that when a player joins a networked lobby that the Item Displays work properly.
            base.characterBody.modelLocator.modelTransform.GetComponent<CharacterModel>().UpdateItemDisplay(base.characterBody.master.inventory);
        }

        public override void Update()
        {
            base.Update();
        }

        public override void FixedUpdate()
        {
            if (GetComponent<TankController>() && tank == null) tank = GetComponent<TankController>();

            base.FixedUpdate();

            if (tank) 
            {
                // For the XtraTank body the crash wait time is forced to 2 on every tick,
                // overriding any other value set on the controller.
                if (Modules.Helpers.HasRequiredXtraTankBody(base.characterBody)) 
                {
                    tank.baseCrashWaitTime = 2f;
                }

                // While crashed, no input is read and no skills fire, but fuel stats and the
                // camera offset below still update.
                if (tank.IsNotCrashed())
                {
                    GatherInputs();
                    HandleMovements();
                    PerformInputs();
                }

                if (base.characterBody)
                {
                    base.characterBody.SetAimTimer(0f);
                    UpdateFuelStats();
                }

                SetCameraForCertainSkills();
            }
        }

        private void SetCameraForCertainSkills()
        {
            if (Modules.Helpers.HasRequiredXtraTankBody(base.characterBody)) 
            {
                // Raises the aim origin and camera pivot when the primary token contains
                // PRIMARY_CALLIOPE; nothing in this class moves them back if the skill changes.
                if (skillLocator.primary.skillDef.skillNameToken.Contains("PRIMARY_CALLIOPE"))
                {
                    SetCameraPosition(new Vector3(0f, 3.5f, 0f));
                }
            }
        }

        private void SetCameraPosition(Vector3 newPos)
        {
            // Both child transforms named AimOrigin and CameraPivot must exist under the body;
            // Find returns null otherwise and the access throws.
            transform.Find("AimOrigin").transform.localPosition = newPos;
            transform.Find("CameraPivot").transform.localPosition = newPos;
        }

        #region Fuel Stuff 
        /// <summary>
        /// Every value is rebuilt from the controller's base numbers each tick, so item bonuses
        /// never compound; thrust adds thrustPowerBonus to the item-derived multiplier, while hover
        /// only adds hoverPowerBonus to its base.
        /// </summary>
        private void UpdateFuelStats()
        {
            tank.SetNewFuelAmount(SetMaxFuelAmount());
            tank.SetNewFuelRechargeRate(SetNewRechargeRate());
            tank.newJumpThrustMultiplier = SetNewJumpThrustMultiplier() + tank.thrustPowerBonus;
            tank.newJumpHoverMultiplier = tank.baseJumpHoverMultiplier + tank.hoverPowerBonus;
            tank.SetNewFuelDelayRechargeTime(SetNewDelayRecharge());
        }

        private float SetMaxFuelAmount() 
        {
            // Flat bonus per stacked item. For example, two Feather and one UtilitySkillMagazine
            // give base + 2×40 + 100 = base + 180.
            float baseMixMaxFuelAmount = tank.GetBaseFuelAmount() +
                                    (10 * base.characterBody.inventory.GetItemCount(RoR2Content.Items.EquipmentMagazine)) +
                                    (15 * base.characterBody.inventory.GetItemCount(DLC1Content.Items.EquipmentMagazineVoid)) +
                                    (5 * base.characterBody.inventory.GetItemCount(RoR2Content.Items.IgniteOnKill)) +
                                    (40 * base.characterBody.inventory.GetItemCount(RoR2Content.Items.Feather)) +
                                    (10 * base.characterBody.inventory.GetItemCount(DLC1Content.Items.StrengthenBurn)) +
                                    (25 * base.characterBody.inventory.GetItemCount(RoR2Content.Items.JumpBoost)) +
                                    (100 * base.characterBody.inventory.GetItemCount(RoR2Content.Items.UtilitySkillMagazine)) +
                                    (15 * base.characterBody.inventory.GetItemCount(RoR2Content.Items.ShinyPearl)) +
                                    (50 * base.characterBody.inventory.GetItemCount(RoR2Content.Items.FallBoots));
            
            // Holding QuestVolatileBattery as the active equipment adds a single flat 200; it does
            // not stack.
            if (base.characterBody.inventory.GetEquipmentIndex() == RoR2Content.Equipment.QuestVolatileBattery.equipmentIndex) 
            {
                baseMixMaxFuelAmount += 200;
            }

            return baseMixMaxFuelAmount;
        }

        private float SetNewRechargeRate() 
        {
            // Scales linearly with attack speed: a base rate of 10 at attackSpeed 1.5 gives 15.
            float rechargeRate = tank.GetBaseFuelRechargeRate() * base.characterBody.attackSpeed;
            return rechargeRate;
        }
        
        private float SetNewJumpThrustMultiplier() 
        {
            // For example, a base multiplier of 1 with two UtilitySkillMagazine and one ShinyPearl
            // gives 1 + 8 + 2 = 11.
            float jumpThrustMultiplier = tank.baseJumpThrustMultiplier +
                                        (4 * base.characterBody.inventory.GetItemCount(RoR2Content.Items.UtilitySkillMagazine)) +
                                        (2 * base.characterBody.inventory.GetItemCount(RoR2Content.Items.ShinyPearl));
            return jumpThrustMultiplier;
        }

        private float SetNewDelayRecharge() 
        {
            // Subtracts attack speed above 1 from the base delay: a base of 2 at attackSpeed 1.5
            // gives 1.5. Nothing here clamps the result, so attackSpeed at or above base + 1
            // yields zero or less.
            float delayRechargeTime = tank.GetBaseFuelDelayRechargeTime() - (base.characterBody.attackSpeed - 1);

            return delayRechargeTime;
        }
        #endregion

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
            if (!hasRailMotor && hasCharacterDirection && hasCharacterBody)
            {
                if (hasAimAnimator && aimAnimator.aimType == AimAnimator.AimType.Smart)
                {
                    // With Smart aim and no move input, the current facing is kept instead of
                    // writing a zero vector.
                    Vector3 direction = ((moveVector == Vector3.zero) ? base.characterDirection.forward : moveVector);
                    base.characterDirection.moveVector = direction;
                }
                else
                {
                    base.characterDirection.moveVector = moveVector;
                }
            }
            if (isAuthority)
            {
                // With the burst thrusters skill equipped, a jump is attempted on each authority
                // tick once fuel is at least 25, the amount ApplyJumpVelocity deducts. ProcessJump
                // still requires this tick's fresh jump press.
                if (hasCharacterBody)
                {
                    // Do this if we have the special thruster modded weapon
                    if (skillLocator.FindSkillByDef(Modules.Survivors.BasicTank.burstThrustersDef))
                        if (tank.CurrentFuel() >= 25) ProcessJump(false);

                    bool isSprinting = sprintInputReceived;
                    // Sprint is dropped for weak input, such as a half-tilted stick with magnitude
                    // 0.5 or less.
                    if (moveVector.magnitude <= 0.5f)
                    {
                        isSprinting = false;
                    }
                    base.characterBody.isSprinting = isSprinting;
                }
            }
        }

        /// <summary>
        /// ignoreRequirements bypasses only the maxJumpCount limit; a fresh jump press is still
        /// required. A jump at or beyond baseJumpCount is an extra jump with a 1.5× horizontal and
        /// vertical bonus plus the feather effect. Otherwise, a sprinting body with JumpBoost gets
        /// a horizontal boost.
        /// </summary>
        public void ProcessJump(bool ignoreRequirements)
        {
            if (hasCharacterMotor)
            {
                bool playEffect = false;
                bool boostJump = false;
                bool canJump = ignoreRequirements || base.characterMotor.jumpCount < base.characterBody.maxJumpCount;
                if (jumpInputReceived && base.characterBody && canJump)
                {
                    int itemCount = base.characterBody.inventory.GetItemCount(RoR2Content.Items.JumpBoost);
                    float horizontalBonus = 1f;
                    float verticalBonus = 1f;
                    if (base.characterMotor.jumpCount >= base.characterBody.baseJumpCount)
                    {
                        playEffect = true;
                        horizontalBonus = 1.5f;
                        verticalBonus = 1.5f;
                    }
                    else if (itemCount > 0 && base.characterBody.isSprinting)
                    {
                        float airAcceleration = base.characterBody.acceleration * base.characterMotor.airControl;
                        if (base.characterBody.moveSpeed > 0f && airAcceleration > 0f)
                        {
                            boostJump = true;
                            // For example, one JumpBoost with airAcceleration 10 gives boostTime
                            // √1 = 1. A moveSpeed of 10 gives speedUpTime 1, so horizontalBonus =
                            // (1+1)/1 = 2.
                            float boostTime = Mathf.Sqrt(10f * itemCount / airAcceleration);
                            float speedUpTime = base.characterBody.moveSpeed / airAcceleration;
                            horizontalBonus = (boostTime + speedUpTime) / speedUpTime;
                        }
                    }
                    ApplyJumpVelocity(base.characterMotor, base.characterBody, horizontalBonus, verticalBonus);
                    if (playEffect)
                    {
                        EffectManager.SpawnEffect(LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/FeatherEffect"), new EffectData
                        {
                            origin = base.characterBody.footPosition
                        }, transmit: true);
                    }
                    else if (base.characterMotor.jumpCount > 0)
                    {
                        // Reached only for ordinary jumps after the first, where jumpCount is
                        // between 1 and baseJumpCount−1.
                        EffectManager.SpawnEffect(LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/ImpactEffects/CharacterLandImpact"), new EffectData
                        {
                            origin = base.characterBody.footPosition,
                            scale = base.characterBody.radius
                        }, transmit: true);
                    }
                    if (boostJump)
                    {
                        EffectManager.SpawnEffect(LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/BoostJumpEffect"), new EffectData
                        {
                            origin = base.characterBody.footPosition,
                            rotation = Util.QuaternionSafeLookRotation(base.characterMotor.velocity)
                        }, transmit: true);
                    }
                    // The count rises after velocity and effects are applied, so the checks above
                    // saw the pre-jump count; onJump is copied to a local before invoking.
                    base.characterMotor.jumpCount++;
                    CharacterBody.JumpDelegate onJump = base.characterBody.onJump;
                    if (onJump != null)
                    {
                        onJump();
                    }
                }
            }
        }

        public void ApplyJumpVelocity(CharacterMotor characterMotor, CharacterBody characterBody, float horizontalBonus, float verticalBonus, bool vault = false)
        {
            // The jump follows the tank's root up vector, not the aim or move direction.
            Vector3 jumpDirection = tank.root.up;
            if (vault)
            {
                // A vault replaces velocity with the unit up vector, so its speed is 1 and the
                // bonuses are ignored.
                characterMotor.velocity = jumpDirection;
            }
            else
            {
                // Only the horizontal part of the root's tilt survives; an upright root (0,1,0)
                // gives no horizontal push and just adds jumpPower × verticalBonus upward.
                jumpDirection.y = 0f;
                Vector3 jumpVelocity = jumpDirection * characterBody.moveSpeed * horizontalBonus;
                jumpVelocity.y = characterBody.jumpPower * verticalBonus;
                characterMotor.velocity += jumpVelocity;
            }
            // The KinematicCharacterController motor is kept ungrounded for 0.1 so ground snapping
            // does not cancel the new velocity.
            characterMotor.Motor.ForceUnground(0.1f);
            // Every jump through this method costs 25 fuel, whether vaulting or not.
            tank.ReduceFuel(25);
        }

        /// <summary>
        /// Extra gate for subclasses, checked by HandleSkill before ExecuteIfReady; the default
        /// allows every skill.
        /// </summary>
        protected virtual bool CanExecuteSkill(GenericSkill skillSlot)
        {
            return true;
        }

        /// <summary>
        /// Returns null when the slot has no state machine or no current state, so comparisons
        /// against skill types below are simply false.
        /// </summary>
        private Type GetGenericSkillStateType(GenericSkill skill)
        {
            Type result = null;
            if (skill.stateMachine != null && skill.stateMachine.state != null && skill.stateMachine.state.GetType() != null)
            {
                result = skill.stateMachine.state.GetType();
            }
            return result;
        }

        /// <summary>
        /// Only the authority decides skill use. Despite their names, hasSpecialPass gates the
        /// utility slot and hasJumpPass gates the special slot; hasUtilityPass gates all four.
        /// </summary>
        protected void PerformInputs()
        {
            if (isAuthority)
            {
                if (hasSkillLocator)
                {
                    bool hasUtilityPass = true;
                    bool hasPrimaryPass = true;
                    bool hasSecondaryPass = true; 
                    bool hasSpecialPass = true;
                    bool hasJumpPass = true;

                    // Because every slot is nested under hasUtilityPass, an ObliteratorCannon
                    // cooldown in the secondary blocks all skills.
                    if (GetGenericSkillStateType(skillLocator.secondary) == typeof(CooldownObliteratorCannon))
                    {
                        hasUtilityPass = false;
                    }

                    if (GetGenericSkillStateType(skillLocator.primary) == typeof(ShockCooldown) ||
                        GetGenericSkillStateType(skillLocator.secondary) == typeof(ShockCooldown) ||
                        GetGenericSkillStateType(skillLocator.utility) == typeof(ShockCooldown) ||
                        GetGenericSkillStateType(skillLocator.special) == typeof(ShockCooldown))
                    {
                        hasUtilityPass = false;
                    }
                    // While the utility is in Burrow, only the utility slot can still fire, for
                    // example to end the burrow.
                    if (GetGenericSkillStateType(skillLocator.utility) == typeof(Burrow))
                    {
                        hasPrimaryPass = false;
                        hasSecondaryPass = false;
                        hasJumpPass = false;
                    }
                    if (GetGenericSkillStateType(skillLocator.special) == typeof(OffensePost))
                    {
                        hasUtilityPass = false;
                    }
                    // A Trencher utility can only be triggered while grounded.
                    if (skillLocator.utility.skillDef.skillNameToken.Contains("UTILITY_TRENCHER")) 
                    {
                        if (!isGrounded) hasSpecialPass = false;
                    }
                    if (hasUtilityPass)
                    {
                        if (hasPrimaryPass)
                        {
                            if (skillLocator.primary.skillDef)
                            {
                                // Skill defs whose token contains EMPTY or DISABLED are never
                                // executed from here.
                                if (!skillLocator.primary.skillDef.skillNameToken.Contains("EMPTY") &&
                                    !skillLocator.primary.skillDef.skillNameToken.Contains("DISABLED"))
                                {
                                    HandleSkill(skillLocator.primary, ref inputBank.skill1);
                                }
                            }
                        }

                        if (hasSecondaryPass)
                        {
                            if (skillLocator.secondary.skillDef)
                            {
                                if (!skillLocator.secondary.skillDef.skillNameToken.Contains("EMPTY") &&
                                !skillLocator.secondary.skillDef.skillNameToken.Contains("DISABLED"))
                                {
                                    HandleSkill(skillLocator.secondary, ref inputBank.skill2);
                                }
                            }
                        }

                        if (hasSpecialPass)
                        {
                            if (skillLocator.utility.skillDef)
                            {
                                if (!skillLocator.utility.skillDef.skillNameToken.Contains("EMPTY") &&
                                !skillLocator.utility.skillDef.skillNameToken.Contains("DISABLED"))
                                {
                                    HandleSkill(skillLocator.utility, ref inputBank.skill3);
                                }
                            }
                        }

                        if (hasJumpPass)
                        {
                            if (skillLocator.special.skillDef)
                            {
                                if (!skillLocator.special.skillDef.skillNameToken.Contains("EMPTY") &&
                                !skillLocator.special.skillDef.skillNameToken.Contains("DISABLED"))
                                {
                                    HandleSkill(skillLocator.special, ref inputBank.skill4);
                                }
                            }
                        }
                    }
                }

                // Cleared after use so a jump or sprint read this tick is not replayed on the next
                // one.
                jumpInputReceived = false;
                sprintInputReceived = false;
            }
        }

        protected void GatherInputs()
        {
            bool hasInputPass = true;
            bool hasJumpPass = true;
            // Reset every tick, then set again while a ShockCooldown or OffensePost state holds,
            // so the turret unlocks as soon as those states end.
            tank.visual.lockTurret = false;
            if (GetGenericSkillStateType(skillLocator.primary) == typeof(ShockCooldown) ||
                GetGenericSkillStateType(skillLocator.secondary) == typeof(ShockCooldown) ||
                GetGenericSkillStateType(skillLocator.utility) == typeof(ShockCooldown) ||
                GetGenericSkillStateType(skillLocator.special) == typeof(ShockCooldown))
            {
                hasInputPass = false;
                tank.visual.lockTurret = true;
            }

            if (GetGenericSkillStateType(skillLocator.special) == typeof(OffensePost))
            {
                hasInputPass = false;
                tank.visual.lockTurret = true;
            }

            if (hasInputBank)
            {
                if (hasInputPass)
                {
                    moveVector = inputBank.moveVector;

                    if (hasJumpPass)
                        jumpInputReceived = inputBank.jump.justPressed;
                    else jumpInputReceived = false;

                    // Accumulated with OR; on authority PerformInputs clears it at the end of each
                    // tick, so this reflects the current sprint button.
                    sprintInputReceived |= inputBank.sprint.down;
                }
                else
                {
                    // Lerp by the tick's delta keeps (1 − dt) of the vector. At 50 ticks per
                    // second that is 0.98 per tick, leaving about a third after one second.
                    moveVector = Vector3.Lerp(moveVector, Vector3.zero, Time.deltaTime);
                    jumpInputReceived = false;
                    sprintInputReceived = false;
                }
                // Aim is copied even while movement input is blocked.
                aimDirection = inputBank.aimDirection;
            }
        }

        private void HandleSkill(GenericSkill skillSlot, ref InputBankTest.ButtonState buttonState)
        {
            // Nothing happens unless the button is held and the slot exists.
            if (!buttonState.down || !skillSlot)
            {
                return;
            }
            // Skills that need a key press fire once per press; a held button already used for a
            // skill is ignored.
            if (skillSlot.mustKeyPress && buttonState.hasPressBeenClaimed)
            {
                return;
            }
            if (CanExecuteSkill(skillSlot) && skillSlot.ExecuteIfReady())
            {
                // The press is claimed only when the skill actually executed, so a skill on
                // cooldown can still fire later in the same hold.
                buttonState.hasPressBeenClaimed = true;
            }
        }

        public override void OnExit()
        {
            // Sent before other cleanup so clients stop the thruster loop for this body's netId.
            new PerformThrusterLoopSoundNetworkRequest(base.characterBody.netId, false).Send(NetworkDestination.Clients);
            Transform modelTransform = GetModelTransform();
            if (modelTransform)
            {
                AimAnimator component = modelTransform.GetComponent<AimAnimator>();
                if (component)
                {
                    component.enabled = false;
                }
            }
            // On authority, motor inputs are zeroed so the body does not keep moving on the last
            // input after leaving this state.
            if (isAuthority)
            {
                if (characterMotor)
                {
                    characterMotor.moveDirection = Vector3.zero;
                }
                if (railMotor)
                {
                    railMotor.inputMoveVector = Vector3.zero;
                }
            }
            base.OnExit();
        }
    }
}
