/*
 * Per-wheel settings read by WheelsManager. The steering flags apply only in Car mode, and
 * isStatic only skips ground raycasts in Tank mode. Radius sets the spin rate and the ground
 * clearance, and length is the raycast distance.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class Wheel : MonoBehaviour
    {
        public bool isSteer;
        public bool isSteeringReversed;
        [Tooltip("Freezes wheel in place.  (Disables Raycasting)")]
        public bool isStatic;
        [Tooltip("Freezes wheel rotation.")]
        public bool isWheelSpinStatic;
        public float maxSteerAngle = 30;

        public float radius = 0.3f;
        public float length = 0.6f;
    }
}
