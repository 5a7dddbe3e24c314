// Stand-in for RoR2's CharacterMotor, CharacterDirection, InputBankTest, RootMotionAccumulator, SfxLocator and Interactor.
using KinematicCharacterController;
using UnityEngine;

namespace RoR2
{
    public class CharacterMotor : BaseCharacterController
    {
        public struct HitGroundInfo { public Vector3 velocity; public Vector3 position; public bool isValidForEffect; public GameObject ownerBodyObject; }
        public delegate void HitGroundDelegate(ref HitGroundInfo hitGroundInfo);
        public event HitGroundDelegate onHitGroundAuthority;
        public event HitGroundDelegate onHitGroundServer;

        public Vector3 velocity;
        public Vector3 rootMotion;
        public Vector3 moveDirection;
        public float walkSpeedPenaltyCoefficient = 1f;
        public float mass = 100f;
        public float airControl = 0.25f;
        public bool disableAirControlUntilCollision;
        public bool useGravity = true;
        public bool isFlying;
        public bool isAirControlForced;
        public int jumpCount;
        public bool netIsGrounded;
        public float lastGroundedTime;
        public CharacterBody body;

        public bool isGrounded => Motor ? Motor.GroundingStatus.IsStableOnGround : false;
        /// <summary>
        /// This is fixed to true in this stub, so PreMove always runs; the game's motor decides
        /// authority from networking.
        /// </summary>
        public bool hasEffectiveAuthority => true;
        public float walkSpeed => (body ? body.moveSpeed : 7f) * walkSpeedPenaltyCoefficient;
        public float acceleration => body ? body.acceleration : 80f;

        public void Awake()
        {
            body = GetComponent<CharacterBody>();
            if (!Motor) Motor = GetComponent<KinematicCharacterMotor>();
            if (Motor) Motor.CharacterController = this;
        }

        public void Start()
        {
            if (!body) body = GetComponent<CharacterBody>();
            if (!Motor) Motor = GetComponent<KinematicCharacterMotor>();
            if (Motor) Motor.CharacterController = this;
        }

        public void OnEnable() { if (Motor) Motor.enabled = true; }

        public override void BeforeCharacterUpdate(float deltaTime)
        {
            if (rootMotion != Vector3.zero)
            {
                Vector3 a = rootMotion;
                rootMotion = Vector3.zero;
                Motor.MoveCharacter(transform.position + a);
            }
            PreMove(deltaTime);
        }

        private void PreMove(float deltaTime)
        {
            if (!hasEffectiveAuthority) return;
            float num = acceleration;
            if (isAirControlForced || !isGrounded) num *= disableAirControlUntilCollision ? 0f : airControl;
            Vector3 target = moveDirection * walkSpeed;
            if (!isFlying) target.y = velocity.y;
            velocity = Vector3.MoveTowards(velocity, target, num * deltaTime);
            if (useGravity)
            {
                float g = Physics.gravity.y * deltaTime;
                ModifyGravity(ref velocity.y, ref g, deltaTime);
                velocity.y += g;
                if (isGrounded) velocity.y = Mathf.Max(velocity.y, 0f);
            }
        }

        public virtual void ModifyGravity(ref float verticalVelocity, ref float gravity, float deltaTime) { }

        public override void UpdateVelocity(ref Vector3 currentVelocity, float deltaTime) => currentVelocity = velocity;

        public override void PostGroundingUpdate(float deltaTime)
        {
            bool now = Motor.GroundingStatus.IsStableOnGround, before = Motor.LastGroundingStatus.IsStableOnGround;
            netIsGrounded = now;
            if (now) lastGroundedTime = Time.fixedTime;
            if (now && !before)
            {
                disableAirControlUntilCollision = false;
                jumpCount = 0;
                var info = new HitGroundInfo { velocity = velocity, position = transform.position, isValidForEffect = true, ownerBodyObject = gameObject };
                onHitGroundAuthority?.Invoke(ref info);
                onHitGroundServer?.Invoke(ref info);
                var sfx = GetComponent<SfxLocator>();
                if (sfx) Util.PlaySound(sfx.landingSound, gameObject);
            }
        }

        public override void AfterCharacterUpdate(float deltaTime) => velocity = Motor.BaseVelocity;

        public void ApplyForce(Vector3 force, bool alwaysApply = false, bool disableAirControlUntilCollision = false)
        {
            if (mass <= 0f) return;
            if (isGrounded && force.y > 0f || alwaysApply) Motor.ForceUnground();
            velocity += force / mass;
            this.disableAirControlUntilCollision |= disableAirControlUntilCollision;
        }

        public void Jump(float horizontalMultiplier, float verticalMultiplier, bool vault = false)
        {
            float speed = body ? body.moveSpeed : walkSpeed;
            float power = body ? body.jumpPower : 15f;
            Vector3 v = moveDirection * speed * horizontalMultiplier;
            v.y = power * verticalMultiplier;
            if (vault) v = new Vector3(moveDirection.x * speed * horizontalMultiplier, power * verticalMultiplier, moveDirection.z * speed * horizontalMultiplier);
            velocity = v;
            if (Motor) Motor.ForceUnground();
        }
    }

    public class CharacterDirection : MonoBehaviour
    {
        public Vector3 moveVector;
        public Transform targetTransform;
        public float turnSpeed = 360f;
        public float yaw;

        public bool hasEffectiveAuthority => true;
        public Vector3 forward
        {
            get => Quaternion.Euler(0f, yaw, 0f) * Vector3.forward;
            set { value.y = 0f; if (value != Vector3.zero) yaw = Quaternion.LookRotation(value, Vector3.up).eulerAngles.y; }
        }

        public void Start()
        {
            if (!targetTransform)
            {
                var ml = GetComponent<ModelLocator>();
                if (ml && ml.modelBaseTransform) targetTransform = ml.modelBaseTransform;
                else if (ml && ml.modelTransform) targetTransform = ml.modelTransform;
            }
            if (targetTransform) yaw = targetTransform.eulerAngles.y;
        }

        public void Update() => Simulate(Time.deltaTime);

        public void Simulate(float deltaTime)
        {
            Vector3 mv = new Vector3(moveVector.x, 0f, moveVector.z);
            var rb = GetComponent<Rigidbody>();
            if (rb && !rb.isKinematic) yaw = transform.eulerAngles.y; // a body that physics moves faces where physics turns it
            else if (mv.sqrMagnitude > 0.0001f)
            {
                float target = Quaternion.LookRotation(mv, Vector3.up).eulerAngles.y;
                yaw = Mathf.MoveTowardsAngle(yaw, target, turnSpeed * deltaTime);
            }
            if (targetTransform) targetTransform.rotation = Quaternion.Euler(0f, yaw, 0f);
        }
    }

    public class InputBankTest : MonoBehaviour
    {
        public struct ButtonState
        {
            public bool down, wasDown, hasPressBeenClaimed;
            public bool justReleased => !down && wasDown;
            public bool justPressed => down && !wasDown;
            public void PushState(bool newState) { hasPressBeenClaimed &= newState; wasDown = down; down = newState; }
        }

        public ButtonState skill1, skill2, skill3, skill4, jump, sprint;
        public Vector3 moveVector;
        public Vector2 rawMoveData;
        private Vector3 _aimDirection = Vector3.forward;
        private CharacterBody body;

        public Vector3 aimDirection { get => _aimDirection; set => _aimDirection = value.sqrMagnitude > 0f ? value.normalized : Vector3.forward; }

        public void Awake() => body = GetComponent<CharacterBody>();

        public Ray GetAimRay() => new Ray(body ? body.aimOrigin : transform.position, aimDirection);
    }

    public class RootMotionAccumulator : MonoBehaviour
    {
    }

    public class SfxLocator : MonoBehaviour
    {
        public string landingSound, fallDamageSound;
    }

    public class Interactor : MonoBehaviour
    {
        public float maxInteractionDistance = 1f;
    }
}
