// Stand-in for RoR2's character main and death states: BaseCharacterMain and GenericCharacterDeath.
using RoR2;
using UnityEngine;

namespace EntityStates
{
    public class BaseCharacterMain : BaseState
    {
        protected bool hasCharacterMotor, hasCharacterDirection, hasCharacterBody, hasRailMotor, hasSkillLocator, hasInputBank;

        /// <summary>
        /// This only caches which components exist, unlike RoR2, whose version also drives
        /// movement, jumping and the animator.
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();
            hasCharacterMotor = characterMotor; hasCharacterDirection = characterDirection; hasCharacterBody = characterBody;
            hasRailMotor = railMotor; hasSkillLocator = skillLocator; hasInputBank = inputBank;
        }
    }

    public class GenericCharacterDeath : BaseState
    {
        protected Transform cachedModelTransform;

        public override void OnEnter()
        {
            base.OnEnter();
            cachedModelTransform = GetModelTransform();
            if (characterMotor) characterMotor.moveDirection = Vector3.zero;
            if (characterDirection) characterDirection.moveVector = Vector3.zero;
        }

        public override InterruptPriority GetMinimumInterruptPriority() => InterruptPriority.Death;
    }
}
