/*
 * Drives a wheeled vehicle by turning each frame's raw movement input into steering and motor
 * commands for its wheels. Start caches the body's components, makes the Rigidbody physics-driven
 * and finds the ROOT child. Update then smooths the steering toward its target and sends the steer
 * angle, motor power and motor speed to every wheel held by the model's ComponentsHandler. The
 * character-controller callbacks are empty, so they leave the kinematic motor's velocity and
 * rotation untouched.
 */
using KinematicCharacterController;
using RoR2;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.User;
using UnityEngine;

namespace TanksMod.Modules.Components.BasicCar
{
    internal class CarController : MonoBehaviour, ICharacterController
    {
        private CharacterBody body;
        private InputBankTest input;
        private HealthComponent health;
        private Rigidbody rb;
        private ModelLocator mLocator;
        private ChildLocator cLocator;
        private ComponentsHandler handler;

        protected Transform root;

        /// <summary>
        /// Scaled by the forward/back input, so at the default full forward gives 1000 and full
        /// reverse gives -1000.
        /// </summary>
        public float enginePower = 1000f;

        public float maxSteerAngle = 35f;
        /// <summary>
        /// This is the unsmoothed target, taken straight from horizontal input; the wheels receive
        /// the smoothed currentSteerAngleNorm instead.
        /// </summary>
        protected float targetSteerAngleNorm;
        private float currentSteerAngleNorm;
        /// <summary>
        /// This is the Lerp rate per second. At 60 fps the factor is 25/60 ≈ 0.42, so each frame
        /// closes about 42% of the gap to the target, and Lerp clamps the factor at 1 on long
        /// frames.
        /// </summary>
        protected float steeringSpeed = 25f;
        private Vector2 desiredMovement;

        private void Start()
        {
            body = GetComponent<CharacterBody>();
            input = GetComponent<InputBankTest>();
            health = GetComponent<HealthComponent>();
            rb = GetComponent<Rigidbody>();
            mLocator = GetComponent<ModelLocator>();
            cLocator = mLocator.modelChildLocator;
            handler = mLocator.modelTransform.GetComponent<ComponentsHandler>();

            // Turning off kinematic mode lets physics forces move the Rigidbody instead of only
            // scripts.
            rb.isKinematic = false;
            root = cLocator.FindChild("ROOT");
        }
        private void Update()
        {
            desiredMovement = input.rawMoveData;
            SetSteerAngleNormalized(desiredMovement.x);
            currentSteerAngleNorm = Mathf.Lerp(currentSteerAngleNorm, targetSteerAngleNorm, steeringSpeed * Time.deltaTime);
            foreach (var wheel in GetWheels())
            {
                // Unity's bool conversion skips wheel entries that are null or destroyed.
                if (!wheel)
                    continue;

                wheel.SetSteerAngleNormalized(currentSteerAngleNorm);
                wheel.SetMotorPower(enginePower * desiredMovement.y);
                wheel.SetMotorSpeed(body.moveSpeed);
            }
        }

        public void SetSteerAngleNormalized(float value)
        {
            targetSteerAngleNorm = value;
        }

        public Transform GetRoot()
        {
            return root;
        }

        public CarWheel[] GetWheels()
        {
            return handler.wheels;
        }

        public void SetupCharacterMotor(KinematicCharacterMotor motor)
        {
        }

        public void UpdateRotation(ref Quaternion currentRotation, float deltaTime)
        {
        }

        public void UpdateVelocity(ref Vector3 currentVelocity, float deltaTime)
        {
        }

        public void BeforeCharacterUpdate(float deltaTime)
        {
        }

        public void PostGroundingUpdate(float deltaTime)
        {
        }

        public void AfterCharacterUpdate(float deltaTime)
        {
        }

        /// <summary>
        /// Returning true for every collider means the motor treats all of them as solid.
        /// </summary>
        public bool IsColliderValidForCollisions(Collider coll)
        {            
            return true;
        }

        public void OnGroundHit(Collider hitCollider, Vector3 hitNormal, Vector3 hitPoint, ref HitStabilityReport hitStabilityReport)
        {

        }

        public void OnMovementHit(Collider hitCollider, Vector3 hitNormal, Vector3 hitPoint, ref HitStabilityReport hitStabilityReport)
        {
        }

        public void ProcessHitStabilityReport(Collider hitCollider, Vector3 hitNormal, Vector3 hitPoint, Vector3 atCharacterPosition, Quaternion atCharacterRotation, ref HitStabilityReport hitStabilityReport)
        {
        }

        public void OnDiscreteCollisionDetected(Collider hitCollider)
        {
        }
    }
}
