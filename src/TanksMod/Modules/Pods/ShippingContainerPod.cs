/*
 * Drives a drop pod through timed entity states. It falls until a downward raycast finds ground,
 * then steps from landing through pre-release and release to a final resting state, with each
 * middle stage lasting the base duration. A second pod variant uses the same fall but plays an
 * impact effect and hands control to the main state on touchdown. State changes are made only on
 * the authority.
 */
using EntityStates;
using UnityEngine;

namespace TanksMod.Modules.Pods.ShippingContainerPod
{
    public class ContainerPodBaseState : BaseState
    {
        /// <summary>
        /// Fall speed in units per second; FallToGround moves the pod by this amount times the
        /// fixed step on each tick.
        /// </summary>
        public static float fallSpeed = 30f;

        protected virtual float duration => 0.5f;

        protected virtual EntityState GetNextState()
        {
            return null;
        }

        protected bool FallToGround()
        {
            // The ray starts 0.1 above the pod and reaches one tick's fall plus that 0.1, so a
            // surface within the next step is caught. For example, with a 0.02 s step the ray
            // looks 0.7 down, and if it finds nothing the pod drops 0.6.
            if (Physics.Raycast(transform.position + Vector3.up * 0.1f, Vector3.down, out RaycastHit hit, fallSpeed * Time.fixedDeltaTime + 0.1f))
            {
                transform.position = hit.point;
                return true;
            }
            transform.position += Vector3.down * fallSpeed * Time.fixedDeltaTime;
            return false;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            // Descent and ReleaseFinished keep the null next state, so they never advance here.
            // Landed, PreRelease and Release each move on once their own state has lasted 0.5 s.
            if (fixedAge >= duration && isAuthority)
            {
                EntityState next = GetNextState();
                if (next != null) outer.SetNextState(next);
            }
        }
    }

    public class Descent : ContainerPodBaseState
    {
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // The position is already snapped to the hit point when the pod switches to Landed.
            if (FallToGround() && isAuthority) outer.SetNextState(new Landed());
        }
    }

    public class Landed : ContainerPodBaseState
    {
        protected override EntityState GetNextState()
        {
            return new PreRelease();
        }
    }

    public class PreRelease : ContainerPodBaseState
    {
        protected override EntityState GetNextState()
        {
            return new Release();
        }
    }

    public class Release : ContainerPodBaseState
    {
        protected override EntityState GetNextState()
        {
            return new ReleaseFinished();
        }
    }

    public class ReleaseFinished : ContainerPodBaseState
    {
    }
}

namespace TanksMod.Modules.Pods.XtraDropImpactPod
{
    using RoR2;

    public class Decent : ShippingContainerPod.ContainerPodBaseState
    {
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (!FallToGround() || !isAuthority) return;

            // The final true sends the effect over the network, so other clients also see the
            // impact.
            EffectManager.SimpleEffect(Assets.overclockImpactEffect, transform.position, Quaternion.identity, true);
            outer.SetNextStateToMain();
        }
    }
}
