using EntityStates;
using RoR2;

namespace TanksMod.SkillStates.MiniLandmine
{
    // The mini mines run the King Mine's machine in their own states, at a smaller radius and with their own sound.
    public class BaseMineState : Landmine.BaseMineState { }

    public class BaseMineArmingState : Landmine.BaseMineArmingState { }

    public class MineArmingUnarmed : BaseMineArmingState
    {
        public MineArmingUnarmed() { damageScale = 0f; forceScale = 0f; }
    }

    public class MineArmingWeak : BaseMineArmingState
    {
        public MineArmingWeak() { damageScale = 0.5f; forceScale = 0.5f; blastRadiusScale = 0.75f; triggerRadius = 2f; duration = Landmine.Arm.duration; nextStateType = typeof(MineArmingFull); }
    }

    public class MineArmingFull : BaseMineArmingState
    {
        public MineArmingFull() { triggerRadius = 4f; }
    }

    public class WaitForStick : Landmine.WaitForStick { }

    public class Arm : Landmine.Arm { }

    public class WaitForTarget : Landmine.WaitForTarget { }

    public class PreDetonate : Landmine.PreDetonate { }

    public class Detonate : Landmine.Detonate
    {
        protected override float blastRadius => 5f;

        protected override void Explode()
        {
            base.Explode();
            Util.PlaySound("Play_MiniLandmineSound", gameObject);
        }
    }
}
