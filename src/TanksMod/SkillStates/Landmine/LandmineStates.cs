using System;
using EntityStates;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using UnityEngine;

namespace TanksMod.SkillStates.Landmine
{
    // The King Mine's states: stick, arm, wait for a target, then blow up. The "Arming" machine holds the damage, force and radius scales.
    public class BaseMineState : BaseState
    {
        protected ProjectileStickOnImpact projectileStickOnImpact;
        protected ProjectileTargetComponent projectileTargetComponent;
        protected ProjectileSphereTargetFinder projectileSphereTargetFinder;
        protected EntityStateMachine armingStateMachine;
        protected virtual bool shouldStick => true;
        protected virtual bool shouldRevertToWaitForStickOnSurfaceLost => false;
        protected BaseMineArmingState armingState => armingStateMachine ? armingStateMachine.state as BaseMineArmingState : null;

        public override void OnEnter()
        {
            base.OnEnter();
            projectileStickOnImpact = GetComponent<ProjectileStickOnImpact>();
            projectileTargetComponent = GetComponent<ProjectileTargetComponent>();
            projectileSphereTargetFinder = GetComponent<ProjectileSphereTargetFinder>();
            armingStateMachine = EntityStateMachine.FindByCustomName(gameObject, "Arming");
            if (projectileStickOnImpact) projectileStickOnImpact.enabled = shouldStick;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (shouldRevertToWaitForStickOnSurfaceLost && projectileStickOnImpact && !projectileStickOnImpact.stuck) outer.SetNextState(Sibling(this, typeof(WaitForStick)));
        }

        // The state of that name in the caller's own namespace, so that a mini mine runs the MiniLandmine states.
        internal static EntityState Sibling(EntityState from, Type type) =>
            (EntityState)Activator.CreateInstance(from.GetType().Assembly.GetType(from.GetType().Namespace + "." + type.Name) ?? type);
    }

    public class BaseMineArmingState : BaseState
    {
        public float damageScale = 1f, forceScale = 1f, blastRadiusScale = 1f, triggerRadius;
        public string onEnterSfx, pathToChildToEnable;
        protected float duration = float.PositiveInfinity;
        protected Type nextStateType;

        public override void OnEnter()
        {
            base.OnEnter();
            Util.PlaySound(onEnterSfx, gameObject);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (fixedAge >= duration && nextStateType != null) outer.SetNextState(BaseMineState.Sibling(this, nextStateType));
        }
    }

    public class MineArmingUnarmed : BaseMineArmingState
    {
        public MineArmingUnarmed() { damageScale = 0f; forceScale = 0f; }
    }

    public class MineArmingWeak : BaseMineArmingState
    {
        public MineArmingWeak() { damageScale = 0.5f; forceScale = 0.5f; blastRadiusScale = 0.75f; triggerRadius = 4f; duration = Arm.duration; nextStateType = typeof(MineArmingFull); }
    }

    public class MineArmingFull : BaseMineArmingState
    {
        public MineArmingFull() { triggerRadius = 8f; }
    }

    public class WaitForStick : BaseMineState
    {
        public override void OnEnter()
        {
            base.OnEnter();
            if (armingStateMachine) armingStateMachine.SetNextState(Sibling(this, typeof(MineArmingUnarmed)));
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (!projectileStickOnImpact || projectileStickOnImpact.stuck) outer.SetNextState(Sibling(this, typeof(Arm)));
        }
    }

    public class Arm : BaseMineState
    {
        public static float duration = 1f;
        protected override bool shouldRevertToWaitForStickOnSurfaceLost => true;

        public override void OnEnter()
        {
            base.OnEnter();
            if (armingStateMachine) armingStateMachine.SetNextState(Sibling(this, typeof(MineArmingWeak)));
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (fixedAge >= duration) outer.SetNextState(Sibling(this, typeof(WaitForTarget)));
        }
    }

    public class WaitForTarget : BaseMineState
    {
        protected override bool shouldRevertToWaitForStickOnSurfaceLost => true;

        public override void OnEnter()
        {
            base.OnEnter();
            if (projectileSphereTargetFinder) projectileSphereTargetFinder.enabled = isServer;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            var arming = armingState;
            if (projectileSphereTargetFinder && arming != null) projectileSphereTargetFinder.lookRange = arming.triggerRadius;
            if (projectileTargetComponent && projectileTargetComponent.target) outer.SetNextState(Sibling(this, typeof(PreDetonate)));
        }

        public override void OnExit()
        {
            if (projectileSphereTargetFinder) projectileSphereTargetFinder.enabled = false;
            base.OnExit();
        }
    }

    public class PreDetonate : BaseMineState
    {
        public static float duration = 0.25f;

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (fixedAge >= duration) outer.SetNextState(Sibling(this, typeof(Detonate)));
        }
    }

    public class Detonate : BaseMineState
    {
        protected virtual float blastRadius => 10f;

        public override void OnEnter()
        {
            base.OnEnter();
            if (isServer) Explode();
            Destroy(gameObject);
        }

        protected virtual void Explode()
        {
            var arming = armingState ?? new MineArmingFull();
            var damage = GetComponent<ProjectileDamage>();
            var controller = projectileController;
            float radius = blastRadius * arming.blastRadiusScale;
            new BlastAttack
            {
                position = transform.position,
                attacker = controller ? controller.owner : null,
                inflictor = gameObject,
                teamIndex = controller && controller.teamFilter ? controller.teamFilter.teamIndex : TeamIndex.None,
                baseDamage = damage ? damage.damage * arming.damageScale : 0f,
                baseForce = damage ? damage.force * arming.forceScale : 0f,
                radius = radius,
                crit = damage && damage.crit,
                damageType = damage ? damage.damageType : default,
                damageColorIndex = damage ? damage.damageColorIndex : DamageColorIndex.Default,
                procCoefficient = controller ? controller.procCoefficient : 1f,
                procChainMask = controller ? controller.procChainMask : default,
                falloffModel = BlastAttack.FalloffModel.None
            }.Fire();
            EffectManager.SpawnEffect(Assets.cannonImpactExplosion, new EffectData { origin = transform.position, scale = radius }, true);
        }
    }
}
