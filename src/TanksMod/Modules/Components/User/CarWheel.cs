/*
 * Drives a WheelCollider from values given through its three setters and keeps an optional wheel
 * model posed to match. Update applies motor torque when isMotor is set and steering when isSteer
 * is set, then copies the collider's world pose onto wheelModel.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class CarWheel : MonoBehaviour
    {
        WheelCollider wheel;
        public Transform wheelModel;

        [Space(10)]
        public bool isMotor = true;
        [Space(10)]
        public bool isSteer;
        public bool isSteeringReversed;

        [Space(10)]
        public float maxSteerAngle = 30f;
        protected float steerAngleNorm;
        protected float currentSteerAngle;
        protected float power;
        protected float speed;

        void Start()
        {
            // The WheelCollider must be on this same object, because Update reads it every frame.
            wheel = GetComponent<WheelCollider>();
        }

        void Update()
        {
            if (isMotor)
            {
                float circumference = 2 * Mathf.PI * wheel.radius;
                // Rpm times circumference over 60 is surface speed per second, and torque falls
                // linearly as that nears speed: radius 0.5, rpm 300 and speed 31.4 give about 15.7
                // units per second and half of power, zero at speed itself, and negative above it.
                float curSpeed = wheel.rpm * circumference / 60;
                wheel.motorTorque = power * (1f - Mathf.Abs(curSpeed / speed));
            }
            
            if (isSteer)
            {
                if (!isSteeringReversed)
                {
                    currentSteerAngle = maxSteerAngle * steerAngleNorm;
                }
                else
                {
                    // Reversed steering negates the normalized input, e.g. 0.5 with maxSteerAngle
                    // 30 gives -15 degrees.
                    currentSteerAngle = maxSteerAngle * -steerAngleNorm;
                }
                
                wheel.steerAngle = currentSteerAngle;
            }

            if (wheelModel && wheel)
            {
                Vector3 pos = Vector3.zero;
                Quaternion rot = Quaternion.identity;

                wheel.GetWorldPose(out pos, out rot);
                wheelModel.position = pos;
                wheelModel.rotation = rot;
            }
        }

        public void SetMotorPower(float targetPower)
        {
            power = targetPower;
        }

        public void SetMotorSpeed(float targetSpeed)
        {
            speed = targetSpeed;
        }

        public void SetSteerAngleNormalized(float value)
        {
            steerAngleNorm = value;
        }
    }
}
