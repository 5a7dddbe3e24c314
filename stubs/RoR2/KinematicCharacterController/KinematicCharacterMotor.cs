// Stand-in for KinematicCharacterController: a motor that moves its transform by its velocity over an endless flat ground at y = 0 (a non-kinematic Rigidbody moves it instead).
using UnityEngine;

namespace KinematicCharacterController
{
    public enum StepHandlingMethod { None, Standard, Extra }

    public struct CharacterGroundingReport
    {
        public bool FoundAnyGround, IsStableOnGround;
        public Vector3 GroundNormal, InnerGroundNormal, OuterGroundNormal, GroundPoint;
    }

    public struct HitStabilityReport
    {
        public bool IsStable;
    }

    public interface ICharacterController
    {
        void UpdateRotation(ref Quaternion currentRotation, float deltaTime);
        void UpdateVelocity(ref Vector3 currentVelocity, float deltaTime);
        void BeforeCharacterUpdate(float deltaTime);
        void PostGroundingUpdate(float deltaTime);
        void AfterCharacterUpdate(float deltaTime);
        void OnGroundHit(Collider hitCollider, Vector3 hitNormal, Vector3 hitPoint, ref HitStabilityReport hitStabilityReport);
    }

    public abstract class BaseCharacterController : MonoBehaviour, ICharacterController
    {
        public KinematicCharacterMotor Motor { get; set; }
        public virtual void UpdateRotation(ref Quaternion currentRotation, float deltaTime) { }
        public virtual void UpdateVelocity(ref Vector3 currentVelocity, float deltaTime) { }
        public virtual void BeforeCharacterUpdate(float deltaTime) { }
        public virtual void PostGroundingUpdate(float deltaTime) { }
        public virtual void AfterCharacterUpdate(float deltaTime) { }
        public virtual void OnGroundHit(Collider hitCollider, Vector3 hitNormal, Vector3 hitPoint, ref HitStabilityReport hitStabilityReport) { }
    }

    public class KinematicCharacterMotor : MonoBehaviour
    {
        public ICharacterController CharacterController;
        public CapsuleCollider Capsule;
        public float CapsuleRadius = 0.5f, CapsuleHeight = 2f, CapsuleYOffset = 0f;
        public Vector3 BaseVelocity;
        public CharacterGroundingReport GroundingStatus, LastGroundingStatus;
        /// <summary>
        /// Besides MaxStepHeight, which sets how far down a grounded motor still snaps, these step,
        /// ledge and iteration settings are stored but never read in this stub, unlike
        /// KinematicCharacterController, whose motor uses them while moving.
        /// </summary>
        public float MaxStepHeight = 0.5f, MaxStableDenivelationAngle = 60f, MaxVelocityForLedgeSnap, localGroundProbingBackstepDistance;
        public bool AllowSteppingWithoutStableGrounding, LedgeAndDenivelationHandling = true, KillRemainingMovementWhenExceedMaxMovementIterations = true, KillVelocityWhenExceedMaxMovementIterations = true;
        public StepHandlingMethod StepHandling = StepHandlingMethod.Standard;
        private float mustUngroundTime;
        private Vector3? movePosition;

        /// <summary>
        /// This is the base velocity alone, unlike KinematicCharacterController, which also adds
        /// the velocity of any rigidbody the character stands on.
        /// </summary>
        public Vector3 Velocity => BaseVelocity;
        private float FootOffset => CapsuleYOffset - CapsuleHeight * 0.5f;

        public void Awake()
        {
            if (!Capsule) Capsule = GetComponent<CapsuleCollider>();
            if (Capsule) { CapsuleRadius = Capsule.radius; CapsuleHeight = Capsule.height; CapsuleYOffset = Capsule.center.y; }
        }

        public void SetCapsuleDimensions(float radius, float height, float yOffset)
        {
            CapsuleRadius = radius; CapsuleHeight = height; CapsuleYOffset = yOffset;
            if (Capsule) { Capsule.radius = radius; Capsule.height = height; Capsule.center = new Vector3(0f, yOffset, 0f); }
        }

        public void ForceUnground(float time = 0.1f) { mustUngroundTime = time; GroundingStatus.IsStableOnGround = false; GroundingStatus.FoundAnyGround = false; }
        public void MoveCharacter(Vector3 toPosition) => movePosition = toPosition;

        public void FixedUpdate()
        {
            float dt = Time.fixedDeltaTime > 0f ? Time.fixedDeltaTime : Time.deltaTime;
            var cc = CharacterController;
            cc?.BeforeCharacterUpdate(dt);
            Quaternion rot = transform.rotation;
            cc?.UpdateRotation(ref rot, dt);
            transform.rotation = rot;
            LastGroundingStatus = GroundingStatus;
            Vector3 v = BaseVelocity;
            if (cc != null) cc.UpdateVelocity(ref v, dt);
            else if (!GroundingStatus.IsStableOnGround) v += Physics.gravity * dt;
            BaseVelocity = v;
            var rb = GetComponent<Rigidbody>();
            bool physicsDriven = rb && !rb.isKinematic;
            Vector3 pos = physicsDriven ? transform.position : (movePosition ?? transform.position) + v * dt;
            movePosition = null;
            float groundY = -FootOffset;
            bool grounded = false;
            if (mustUngroundTime > 0f) mustUngroundTime -= dt;
            else if (pos.y <= groundY + 0.01f || (LastGroundingStatus.IsStableOnGround && v.y <= 0f && pos.y <= groundY + MaxStepHeight))
            {
                pos.y = groundY;
                grounded = true;
                if (BaseVelocity.y < 0f) BaseVelocity.y = 0f;
            }
            GroundingStatus = new CharacterGroundingReport { FoundAnyGround = grounded, IsStableOnGround = grounded, GroundNormal = Vector3.up, InnerGroundNormal = Vector3.up, OuterGroundNormal = Vector3.up, GroundPoint = new Vector3(pos.x, 0f, pos.z) };
            if (!physicsDriven) transform.position = pos;
            // A null collider is passed here, unlike KinematicCharacterController, which passes
            // the collider that was hit.
            if (grounded && cc != null) { var r = new HitStabilityReport { IsStable = true }; cc.OnGroundHit(null, Vector3.up, GroundingStatus.GroundPoint, ref r); }
            cc?.PostGroundingUpdate(dt);
            cc?.AfterCharacterUpdate(dt);
        }
    }
}
