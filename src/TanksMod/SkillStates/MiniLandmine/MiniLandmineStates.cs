/*
 * Every override exists to keep the chain inside this namespace: without them the inherited hooks
 * would return the Landmine versions, and a mini mine would continue with 8 m and 10 m radii
 * instead of 4 m and 5 m. Timing is unchanged, because Arm.duration and PreDetonate.duration are
 * static fields shared with the base classes.
 */
using EntityStates;
using RoR2;

namespace TanksMod.SkillStates.MiniLandmine
{
    // The mini mines run the King Mine's states, each leading to the mini mine's own next state, with a smaller trigger and blast and their own sound.
    public class BaseMineState : Landmine.BaseMineState
    {
    }

    public class BaseMineArmingState : Landmine.BaseMineArmingState
    {
    }

    public class MineArmingUnarmed : Landmine.MineArmingUnarmed
    {
    }

    public class MineArmingWeak : Landmine.MineArmingWeak
    {
        protected override EntityState NextState()
        {
            return new MineArmingFull();
        }
    }

    public class MineArmingFull : Landmine.MineArmingFull
    {
    }

    public class WaitForStick : Landmine.WaitForStick
    {
        protected override EntityState NextState()
        {
            return new Arm();
        }
    }

    public class Arm : Landmine.Arm
    {
        protected override EntityState NextArmingState()
        {
            return new MineArmingWeak();
        }
    }

    public class WaitForTarget : Landmine.WaitForTarget
    {
        protected override float triggerRadius => 4f;

        protected override EntityState NextState()
        {
            return new PreDetonate();
        }
    }

    public class PreDetonate : Landmine.PreDetonate
    {
        protected override EntityState NextState()
        {
            return new Detonate();
        }
    }

    public class Detonate : Landmine.Detonate
    {
        protected override float blastRadius => 5f;

        protected override void Explode()
        {
            // The base blast comes first; the sound plays only where Explode runs, which Detonate
            // limits to the server.
            base.Explode();
            Util.PlaySound("Play_MiniLandmineSound", gameObject);
        }
    }
}
