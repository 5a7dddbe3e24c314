/*
 * Shows where a thrown projectile will land and leaves the throw to a subclass. OnEnter creates
 * the arc and endpoint visualizers, reads speed and blast radius from the projectile prefab, and
 * swaps out the crosshair. Each Update casts the aim ray, solves a launch ray and speed that reach
 * the hit point, stores them in currentTrajectoryInfo, and redraws the arc. A subclass fires from
 * that stored trajectory and ends the state, and OnExit destroys the visualizers and gives back
 * the crosshair.
 */
using RoR2;
using RoR2.Projectile;
using RoR2.UI;
using UnityEngine;

namespace EntityStates
{
    // Aims a throwable like the game's AimThrowableBase, but leaves firing and ending the state to the subclass.
    public class AimThrowableBaseAimOnly : BaseSkillState
    {
        /// <summary>
        /// finalRay starts at the aim origin and points along the launch velocity, speedOverride is
        /// that velocity's magnitude, and travelTime is the flight time to hitPoint.
        /// </summary>
        public struct TrajectoryInfo
        {
            public Ray finalRay;
            public Vector3 hitPoint;
            public Vector3 hitNormal;
            public float travelTime;
            public float speedOverride;
        }

        public GameObject arcVisualizerPrefab;
        public GameObject projectilePrefab;
        public GameObject endpointVisualizerPrefab;
        public float endpointVisualizerRadiusScale;
        public float maxDistance;
        public float rayRadius;
        public bool setFuse;
        public float damageCoefficient;
        public float baseMinimumDuration;
        public float projectileBaseSpeed;
        public bool useGravity;
        public bool useCustomTrajectoryVisualizers;
        public float addedGravity;
        public bool setEndVisualizerPosToEndOfArc;

        protected float minimumDuration;
        protected float detonationRadius;
        protected LineRenderer arcVisualizerLineRenderer;
        protected Transform endpointVisualizerTransform;
        protected TrajectoryInfo currentTrajectoryInfo;
        private CrosshairUtils.OverrideRequest crosshairOverrideRequest;
        private static readonly int arcPoints = 20;

        public override void OnEnter()
        {
            base.OnEnter();
            if (arcVisualizerPrefab)
            {
                arcVisualizerLineRenderer = Object.Instantiate(arcVisualizerPrefab, transform.position, Quaternion.identity).GetComponent<LineRenderer>();
            }
            if (endpointVisualizerPrefab)
            {
                endpointVisualizerTransform = Object.Instantiate(endpointVisualizerPrefab, transform.position, Quaternion.identity).transform;
            }
            if (projectilePrefab)
            {
                ProjectileSimple simple = projectilePrefab.GetComponent<ProjectileSimple>();
                // The prefab's speed is used only when the field is zero or negative, so a
                // positive configured speed wins.
                if (simple && projectileBaseSpeed <= 0f) projectileBaseSpeed = simple.desiredForwardSpeed;
                ProjectileImpactExplosion explosion = projectilePrefab.GetComponent<ProjectileImpactExplosion>();
                if (explosion) detonationRadius = explosion.blastRadius;
            }
            // The radius is floored at 1 before scaling: a blast radius of 0.5 with a scale of 2
            // gives 2, and a radius of 8 gives 16.
            if (endpointVisualizerTransform) endpointVisualizerTransform.localScale = Vector3.one * Mathf.Max(detonationRadius, 1f) * endpointVisualizerRadiusScale;
            if (characterBody)
            {
                characterBody.hideCrosshair = true;
                // The override carries a null crosshair at Skill priority and is held until OnExit
                // disposes it.
                crosshairOverrideRequest = CrosshairUtils.RequestOverrideForBody(characterBody, null, CrosshairUtils.OverridePriority.Skill);
            }
            // Higher attack speed shortens this, so a base of 0.5 at attack speed 2 gives 0.25.
            minimumDuration = baseMinimumDuration / attackSpeedStat;
        }

        public override void Update()
        {
            base.Update();
            // With custom visualizers the subclass must refresh currentTrajectoryInfo and the
            // visualizers itself, or they stay at their last values.
            if (useCustomTrajectoryVisualizers) return;
            UpdateTrajectoryInfo(out currentTrajectoryInfo);
            UpdateVisualizers(currentTrajectoryInfo);
        }

        protected virtual bool KeyIsDown()
        {
            return IsKeyDownAuthority();
        }

        protected virtual void UpdateTrajectoryInfo(out TrajectoryInfo dest)
        {
            UpdateTrajectoryInfo(out dest, GetAimRay());
        }

        protected void UpdateTrajectoryInfo(out TrajectoryInfo dest, Ray aimRay)
        {
            dest = default;
            Vector3 origin = aimRay.origin;
            // Only world geometry is hit, by a sphere cast when rayRadius is positive. A miss aims
            // at the point maxDistance along the ray, with the normal facing back along it.
            if (rayRadius > 0f ? Physics.SphereCast(aimRay, rayRadius, out RaycastHit hit, maxDistance, LayerIndex.world.mask) : Physics.Raycast(aimRay, out hit, maxDistance, LayerIndex.world.mask))
            {
                dest.hitPoint = hit.point;
                dest.hitNormal = hit.normal;
            }
            else
            {
                dest.hitPoint = aimRay.GetPoint(maxDistance);
                dest.hitNormal = -aimRay.direction;
            }
            Vector3 toHit = dest.hitPoint - origin;
            // The floor keeps the divisions by speed below from dividing by zero.
            float speed = Mathf.Max(projectileBaseSpeed, 0.01f);
            if (useGravity)
            {
                // Physics.gravity.y is negative, so a positive addedGravity makes the drop
                // steeper.
                float gravity = Physics.gravity.y - addedGravity;
                Vector3 flat = new Vector3(toHit.x, 0f, toHit.z);
                float time = Mathf.Max(flat.magnitude / speed, 0.01f);
                // Horizontal speed stays at the base speed, and the vertical speed is solved to
                // land on the hit point. A flat distance of 20 at speed 10 gives a time of 2, and
                // with a height of 0 and gravity -20, ySpeed = 0 + 0.5 * 20 * 2 = 20.
                float ySpeed = toHit.y / time - 0.5f * gravity * time;
                Vector3 velocity = flat.normalized * speed + Vector3.up * ySpeed;
                dest.finalRay = new Ray(origin, velocity.normalized);
                dest.travelTime = time;
                // For that example, the launch speed is √(10² + 20²), about 22.4.
                dest.speedOverride = velocity.magnitude;
            }
            else
            {
                dest.finalRay = new Ray(origin, toHit.normalized);
                // Without gravity the flight is a straight line at the base speed.
                dest.travelTime = toHit.magnitude / speed;
                dest.speedOverride = speed;
            }
        }

        protected void UpdateVisualizers(TrajectoryInfo trajectoryInfo)
        {
            float gravity = useGravity ? Physics.gravity.y - addedGravity : 0f;
            Vector3 velocity = trajectoryInfo.finalRay.direction * trajectoryInfo.speedOverride;
            Vector3 start = trajectoryInfo.finalRay.origin;
            Vector3 end = start;
            if (arcVisualizerLineRenderer) arcVisualizerLineRenderer.positionCount = arcPoints;
            for (int i = 0; i < arcPoints; i++)
            {
                // The index is divided by arcPoints - 1, so point 0 is at the launch and point 19
                // is at exactly travelTime.
                float t = trajectoryInfo.travelTime * i / (arcPoints - 1);
                end = start + velocity * t + Vector3.up * (0.5f * gravity * t * t);
                if (arcVisualizerLineRenderer) arcVisualizerLineRenderer.SetPosition(i, end);
            }
            if (endpointVisualizerTransform)
            {
                // The endpoint marker sits either at the last sampled arc point or at the cast's
                // hit point, turned to face the hit normal.
                endpointVisualizerTransform.SetPositionAndRotation(setEndVisualizerPosToEndOfArc ? end : trajectoryInfo.hitPoint, Util.QuaternionSafeLookRotation(trajectoryInfo.hitNormal));
            }
        }

        protected void DisposeArc()
        {
            if (arcVisualizerLineRenderer) Destroy(arcVisualizerLineRenderer.gameObject);
            if (endpointVisualizerTransform) Destroy(endpointVisualizerTransform.gameObject);
            // Clearing the fields means a later call, such as the one in OnExit, finds nothing to
            // destroy.
            arcVisualizerLineRenderer = null;
            endpointVisualizerTransform = null;
        }

        /// <summary>
        /// This is an empty hook that a subclass can override to change the launch info of its
        /// projectile.
        /// </summary>
        protected virtual void ModifyProjectile(ref FireProjectileInfo fireProjectileInfo)
        {
        }

        public override void OnExit()
        {
            DisposeArc();
            if (characterBody) characterBody.hideCrosshair = false;
            crosshairOverrideRequest?.Dispose();
            base.OnExit();
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            // Only interruptions of Skill priority or higher can cut the aiming short.
            return InterruptPriority.Skill;
        }
    }
}
