/*
 * Feeds the Rigidbody's physics velocity into the base character motor and applies gravity on top
 * of it. Awake and Start cache the kinematic motor, the model's child locator and the controller,
 * and Awake also zeroes the local rotation of the model and ROOT. Each frame, Update copies the
 * Rigidbody velocity into velocity and currentVelocity. During the motor update,
 * BeforeCharacterUpdate applies any pending root motion, then PreMove eases velocity toward that
 * target and adds gravity.
 */
using KinematicCharacterController;
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.BasicCar
{
    public class CarMotor : CharacterMotor
    {
        private CarController controller;
        private ChildLocator cLocator;
        private ModelLocator mLocator;
        private Transform root;
        private Transform model;
        private Vector2 desiredMovement;
        private Vector3 currentVelocity;
        private float currentSpeed;
        private float currentYaw = 0f;
        private float steerAngle = 0f;
        void Awake()
        {
            Motor = GetComponent<KinematicCharacterMotor>();
            mLocator = GetComponent<ModelLocator>();

            model = mLocator.modelTransform;
            cLocator = model.GetComponent<ChildLocator>();

            root = cLocator.FindChild("ROOT");

            model.transform.localEulerAngles = Vector3.zero;
            root.transform.localEulerAngles = Vector3.zero;
        }

        void Start()
        {
            Motor = GetComponent<KinematicCharacterMotor>();
            controller = GetComponent<CarController>();

            var modelLocator = GetComponent<ModelLocator>();
            cLocator = modelLocator.modelTransform.GetComponent<ChildLocator>();            
        }

        void Update()
        {
            // The Rigidbody velocity becomes both the current value and the target that PreMove
            // moves toward.
            velocity = GetComponent<Rigidbody>().velocity;
            currentVelocity = velocity;
        }

        public override void BeforeCharacterUpdate(float deltaTime)
        {
            // Root motion is consumed once: it is cleared before the move so the same offset is
            // not applied again on the next update.
            if (rootMotion != Vector3.zero)
            {
                Vector3 appliedRootMotion = rootMotion;
                rootMotion = Vector3.zero;
                Motor.MoveCharacter(transform.position + appliedRootMotion);
            }
            PreMove(deltaTime);
        }

        private void PreMove(float deltaTime)
        {
            // Only the instance with effective authority changes velocity.
            if (hasEffectiveAuthority)
            {
                float currentAcceleration = acceleration;
                if (isAirControlForced || !isGrounded)
                {
                    // In the air, acceleration is scaled by airControl, or set to zero while
                    // disableAirControlUntilCollision is set, which gives MoveTowards no step.
                    currentAcceleration *= disableAirControlUntilCollision ? 0 : airControl;
                }
                velocity = Vector3.MoveTowards(velocity, currentVelocity, currentAcceleration * deltaTime);
                if (useGravity)
                {
                    ref float y = ref velocity.y;
                    // With gravity.y of -20 and deltaTime 0.02 the step is -0.4. ModifyGravity
                    // receives both values by ref and may change them before the step is added.
                    float gravityStep = Physics.gravity.y * deltaTime;
                    ModifyGravity(ref y, ref gravityStep, deltaTime);
                    y += gravityStep;
                    if (isGrounded)
                    {
                        // While grounded, the vertical speed is kept non-negative so gravity
                        // cannot build up downward speed.
                        y = Mathf.Max(y, 0f);
                    }
                }
            }
        }
    }
}
