/*
 * Runs a sticky mine projectile on two entity state machines of one object. The main machine waits
 * until ProjectileStickOnImpact reports the mine stuck. Arm then starts the object's Arming
 * machine in MineArmingWeak and, after Arm.duration, moves to the main machine's configured main
 * state. WaitForTarget leads through a short PreDetonate delay to Detonate once a target is found.
 * Each step's successor comes from a protected virtual hook, so derived mines can substitute their
 * own states.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;

namespace TanksMod.SkillStates.Landmine
{
    // The King Mine's states: stick, arm, wait for a target, then blow up. The "Arming" machine tells the ghost when the mine is fully armed.
    public class BaseMineState : BaseState
    {
    }

    public class BaseMineArmingState : BaseState
    {
        public float damageScale = 1f;
    }

    public class MineArmingUnarmed : BaseMineArmingState
    {
    }

    public class MineArmingWeak : BaseMineArmingState
    {
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Uses Arm.duration, not its own timer, so with the default 1 s the arming machine
            // turns full at about the moment Arm hands the main machine on.
            if (fixedAge >= Arm.duration)
            {
                outer.SetNextState(NextState());
            }
        }

        protected virtual EntityState NextState()
        {
            return new MineArmingFull();
        }
    }

    public class MineArmingFull : BaseMineArmingState
    {
        public MineArmingFull()
        {
            damageScale = 2f;
        }
    }

    public class WaitForStick : BaseMineState
    {
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (GetComponent<ProjectileStickOnImpact>().stuck)
            {
                outer.SetNextState(NextState());
            }
        }

        protected virtual EntityState NextState()
        {
            return new Arm();
        }
    }

    public class Arm : BaseMineState
    {
        public static float duration = 1f;

        public override void OnEnter()
        {
            base.OnEnter();
            // Requires an EntityStateMachine named Arming on this object; starting it here makes
            // arming count from sticking, not from launch.
            EntityStateMachine.FindByCustomName(gameObject, "Arming").SetNextState(NextArmingState());
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (fixedAge >= duration)
            {
                outer.SetNextStateToMain();
            }
        }

        protected virtual EntityState NextArmingState()
        {
            return new MineArmingWeak();
        }
    }

    public class WaitForTarget : BaseMineState
    {
        protected virtual float triggerRadius => 8f;

        public override void OnEnter()
        {
            base.OnEnter();
            // Only the server's finder searches; clients keep it disabled and only poll the target
            // component.
            GetComponent<ProjectileSphereTargetFinder>().enabled = isServer;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            GetComponent<ProjectileSphereTargetFinder>().lookRange = triggerRadius;
            if (GetComponent<ProjectileTargetComponent>().target)
            {
                outer.SetNextState(NextState());
            }
        }

        protected virtual EntityState NextState()
        {
            return new PreDetonate();
        }
    }

    public class PreDetonate : BaseMineState
    {
        public static float duration = 0.25f;

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (fixedAge >= duration)
            {
                outer.SetNextState(NextState());
            }
        }

        protected virtual EntityState NextState()
        {
            return new Detonate();
        }
    }

    public class Detonate : BaseMineState
    {
        protected virtual float blastRadius => 10f;

        public override void OnEnter()
        {
            base.OnEnter();
            // Only the server fires the blast, but every copy destroys its own object on entering
            // this state.
            if (isServer)
            {
                Explode();
            }
            Destroy(gameObject);
        }

        protected virtual void Explode()
        {
            // Copies damage, force, crit and type from ProjectileDamage and owner, team and proc
            // data from the controller, so the blast is credited to the mine's owner. With
            // FalloffModel.None every target within blastRadius takes full damage: at 10 m, one 9
            // m away is hit like one at the centre.
            ProjectileDamage damage = GetComponent<ProjectileDamage>();
            ProjectileController controller = projectileController;
            new BlastAttack
            {
                position = transform.position,
                attacker = controller.owner,
                inflictor = gameObject,
                teamIndex = controller.teamFilter.teamIndex,
                baseDamage = damage.damage,
                baseForce = damage.force,
                radius = blastRadius,
                crit = damage.crit,
                damageType = damage.damageType,
                damageColorIndex = damage.damageColorIndex,
                procCoefficient = controller.procCoefficient,
                procChainMask = controller.procChainMask,
                falloffModel = BlastAttack.FalloffModel.None
            }.Fire();
            EffectManager.SpawnEffect(Assets.cannonImpactExplosion, new EffectData { origin = transform.position, scale = blastRadius }, true);
        }
    }
}
