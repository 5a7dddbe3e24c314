/*
 * Each subclass plays the switching sound, stores its mode number on the controller and animates
 * the switcher models to that mode. After 0.5 s it hands the same number to SwitchConfirm. The
 * mode numbers are 0 for mobility, 1 for defense and 2 for offense.
 */
using TanksMod.Modules;

namespace TanksMod.SkillStates.BasicXtraTank._UTILITY.PowerCycle.Modes
{
    public class SwitchToBase : PowerCycle
    {
        public static float duration = 0.5f;

        public virtual int modeID => 0;

        public override void OnEnter()
        {
            base.OnEnter();
            PlayNetworkSound(Sounds.powerCycle_SwitchingMode_Sound);
            controller.powerCycleMode = modeID;
            SwitchModels(modeID);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (fixedAge >= duration && isAuthority) outer.SetNextState(new SwitchConfirm { modeID = modeID });
        }
    }

    public class SwitchTo_Mobility : SwitchToBase
    {
        public override int modeID => 0;
    }

    public class SwitchTo_Defense : SwitchToBase
    {
        public override int modeID => 1;
    }

    public class SwitchTo_Offense : SwitchToBase
    {
        public override int modeID => 2;
    }
}
