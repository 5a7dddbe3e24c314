/*
 * Runs the power cycle menu. SwitchIdle temporarily replaces three skill slots with mode choices,
 * and a SwitchTo state animates the chosen mode. SwitchConfirm then sets the separate power cycle
 * machine to that mode's state, reapplies stats and ends in either the main state or an offense
 * follow-up state. The PowerCycle base only carries the shared sound and model-switch helpers.
 */
using RoR2;
using TanksMod.Modules;
using TanksMod.Modules.Components.Visuals;
using TanksMod.SkillStates.BasicTank._BASE;
using TanksMod.SkillStates.BasicXtraTank._POWERCYCLE;
using TanksMod.SkillStates.BasicXtraTank._UTILITY.PowerCycle.Modes;

namespace TanksMod.SkillStates.BasicXtraTank._UTILITY.PowerCycle
{
    public class PowerCycle : BasicSkillBase
    {
        protected void PlayNetworkSound(NetworkSoundEventDef sound)
        {
            // A null sound def is skipped; otherwise the sound plays at the body's position and is
            // sent over the network.
            if (sound) EffectManager.SimpleSoundEffect(sound.index, transform.position, true);
        }

        protected void SwitchModels(int modeID)
        {
            if (!controller.handler || controller.handler.powerSwitcherModels == null) return;
            foreach (PowerSwitcherModel model in controller.handler.powerSwitcherModels)
                if (model && model.isActiveAndEnabled && model.animator) model.SwitchTo(modeID);
        }
    }

    public class SwitchIdle : PowerCycle
    {
        public static float choosingDuration = 3f;

        public override void OnEnter()
        {
            base.OnEnter();
            PlayNetworkSound(Sounds.powerCycle_ChoosingMode_Sound);
            skillLocator.primary.SetSkillOverride(this, Modules.Survivors.BasicXtraTank.pc_mobilityBoostSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            skillLocator.secondary.SetSkillOverride(this, Modules.Survivors.BasicXtraTank.pc_defenseBoostSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            skillLocator.special.SetSkillOverride(this, Modules.Survivors.BasicXtraTank.pc_offenseBoostSkillDef, GenericSkill.SkillOverridePriority.Contextual);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (!isAuthority || !inputBank) return;

            // The overrides map skill1 to mobility, skill2 to defense and skill4 to offense. The
            // checks run in that order, so on a tick with several presses the first one wins.
            if (inputBank.skill1.justPressed) outer.SetNextState(new SwitchTo_Mobility());
            else if (inputBank.skill2.justPressed) outer.SetNextState(new SwitchTo_Defense());
            else if (inputBank.skill4.justPressed) outer.SetNextState(new SwitchTo_Offense());
            else if ((inputBank.skill3.justPressed && fixedAge > 0.1f) || fixedAge >= choosingDuration)
            {
                PlayNetworkSound(Sounds.powerCycle_Cancel_Sound);
                outer.SetNextStateToMain();
            }
        }

        public override void OnExit()
        {
            // The overrides are removed with the same skill defs and priority they were set with,
            // however the menu ends.
            skillLocator.primary.UnsetSkillOverride(this, Modules.Survivors.BasicXtraTank.pc_mobilityBoostSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            skillLocator.secondary.UnsetSkillOverride(this, Modules.Survivors.BasicXtraTank.pc_defenseBoostSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            skillLocator.special.UnsetSkillOverride(this, Modules.Survivors.BasicXtraTank.pc_offenseBoostSkillDef, GenericSkill.SkillOverridePriority.Contextual);
            base.OnExit();
        }
    }

    public class SwitchConfirm : PowerCycle
    {
        public static float duration = 0.25f;

        public int modeID;

        public override void OnEnter()
        {
            base.OnEnter();
            // Without a power cycle machine no mode state is set, but FixedUpdate still reapplies
            // stats and leaves after the delay.
            if (!powerCycleMachine) return;
            if (modeID == 1) powerCycleMachine.SetNextState(new Defense());
            else if (modeID == 2) powerCycleMachine.SetNextState(new Offense());
            else powerCycleMachine.SetNextState(new Mobility());
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (fixedAge >= duration && isAuthority)
            {
                // Stats are reapplied and marked dirty only after the 0.25 s delay, once the mode
                // state has been set.
                controller.config.ReapplyCharacterStats(controller);
                characterBody.MarkAllStatsDirty();
                if (modeID == 2) outer.SetNextState(new OffensePost());
                else outer.SetNextStateToMain();
            }
        }
    }
}
