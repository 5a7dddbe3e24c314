/*
 * Animates a set of visual wheels and their track points. Each frame it spins the wheels from the
 * tank's forward velocity, steers them in Car mode and raycasts each one down to the ground. Awake
 * or Start collects the Wheel and TrackPoint children when the list is empty and records each
 * wheel's starting local position, which later serves as both the ray origin and the rest pose.
 * Frame updates run only after other code has assigned tank, runtime and root, and wheels are
 * paired with track points by list index.
 */
using System.Collections.Generic;
using TanksMod.Modules.Components.BasicTank;
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class WheelsManager : MonoBehaviour
    {
        [HideInInspector]
        public TankController tank;
        [HideInInspector]
        public VisualRuntime runtime;
        [HideInInspector]
        public Transform root;

        [Tooltip("Inverts wheel's scale on the x-axis.")]
        public bool isLeft = false;

        [Tooltip("Tank: Wheel steering is locked.  Stays straight.\n\nCar: Wheel steering is unlocked.")]
        public VehicleType vehicleType;

        [Tooltip("Add your Wheel components here.  If the list in empty, this script will add it for you.")]
        public List<Wheel> wheels = new List<Wheel>();
        [Tooltip("Add your TrackPoint components here.")]
        public List<TrackPoint> trackPoints = new List<TrackPoint>();

        /// <summary>
        /// A running sum of forward velocity, added once per frame without scaling by frame time;
        /// the wheel spin is derived from it.
        /// </summary>
        [HideInInspector]
        public float currentSpeed;

        /// <summary>
        /// Starting local positions, indexed like wheels. previousDistances uses the same index and
        /// starts at zero for every wheel.
        /// </summary>
        [HideInInspector]
        public Vector3[] initialWheelPoses;
        [HideInInspector]
        public float[] previousDistances;
        [HideInInspector]
        public Vector3 storedScale;

        private void Awake()
        {
            if (wheels.Count == 0)
            {
                GrabWheelsAndTrackPoints();
            }
        }

        private void Start()
        {
            // The list is still empty here only if Awake found no Wheel children, so the search
            // runs again. Otherwise only the pose arrays and pairings are built from the inspector
            // lists.
            if (wheels.Count == 0)
            {
                GrabWheelsAndTrackPoints();
            }
            else
            {

                initialWheelPoses = new Vector3[wheels.Count];
                previousDistances = new float[wheels.Count];
                for (int i = 0; i < wheels.Count; i++)
                {
                    if (wheels[i] != null)
                    {
                        initialWheelPoses[i] = wheels[i].transform.localPosition;

                        // Extra wheels with no matching track point stay unpaired, and extra track
                        // points keep whatever wheel they already had.
                        if (trackPoints.Count > i)
                        {
                            trackPoints[i].wheelToFollow = wheels[i];
                        }
                    }
                }
            }

            storedScale = transform.localScale;
        }

        public void GrabWheelsAndTrackPoints()
        {
            wheels.Clear();
            trackPoints.Clear();
            // The true argument includes inactive children, and the manager's own transform is
            // skipped. List order follows the hierarchy order that GetComponentsInChildren
            // returns.
            foreach (Transform transform in GetComponentsInChildren<Transform>(true))
            {
                if (transform.transform != this.transform)
                {
                    if (transform.GetComponent<Wheel>())
                    {
                        wheels.Add(transform.GetComponent<Wheel>());
                    }

                    if (transform.GetComponent<TrackPoint>())
                    {
                        trackPoints.Add(transform.GetComponent<TrackPoint>());
                    }
                }
            }

            initialWheelPoses = new Vector3[wheels.Count];
            previousDistances = new float[wheels.Count];
            for (int i = 0; i < wheels.Count; i++)
            {
                if (wheels[i] != null)
                {
                    initialWheelPoses[i] = wheels[i].transform.localPosition;

                    if (trackPoints.Count > i) trackPoints[i].wheelToFollow = wheels[i];
                }
            }
        }

        void Update()
        {
            if (tank && runtime && root)
            {
                UpdateWheels();
            }
        }

        private void UpdateWheels()
        {
            float forwardSpeed = Vector3.Dot(transform.forward, tank.generatedVelocity);
            RoR2.CharacterDirection direction = runtime.GetComponent<RoR2.CharacterDirection>();
            // The sum is updated before the frozen check below, so it keeps growing while the
            // wheels are frozen in place.
            currentSpeed += forwardSpeed;

            if (tank && tank.healthComponent && tank.healthComponent.isInFrozenState) return;

            for (int i = 0; i < wheels.Count; i++)
            {
                if (wheels[i] == null) continue;

                if (!wheels[i].isWheelSpinStatic)
                {
                    Vector3 moveDirection = root.transform.forward;
                    // A zero move vector, such as when standing still, falls back to the root's
                    // forward direction.
                    if (direction.moveVector != Vector3.zero) moveDirection = direction.moveVector;

                    float angle = Vector3.Angle(moveDirection, transform.forward);
                    Quaternion steerRotation = Quaternion.LookRotation(moveDirection, transform.up);
                    Wheel wheel = wheels[i].GetComponent<Wheel>();
                    // Spin in degrees is the running sum divided by π × radius. With radius 0.3, a
                    // sum of 9.42 gives about 10 degrees.
                    float spin = currentSpeed / (Mathf.PI * wheel.radius);
                    // Slerp clamps its factor to 0–1, so a move direction within maxSteerAngle of
                    // forward is followed fully. With maxSteerAngle 30 and a 60-degree difference,
                    // the factor is 0.5 and the wheel turns halfway.
                    steerRotation = Quaternion.Slerp(transform.rotation, steerRotation, wheel.maxSteerAngle / angle);

                    if (wheel.isSteer && vehicleType == VehicleType.Car)
                    {
                        // The reversed form places the inverse steer between two copies of the
                        // manager's rotation. When the manager's rotation is identity, this
                        // reduces to turning the opposite way.
                        if (!wheel.isSteeringReversed)
                            wheels[i].transform.rotation = steerRotation * Quaternion.AngleAxis(spin, Vector3.right);
                        else
                            wheels[i].transform.rotation = transform.rotation * Quaternion.Inverse(steerRotation) * transform.rotation * Quaternion.AngleAxis(spin, Vector3.right);
                    }
                    else
                    {
                        wheels[i].transform.rotation = transform.rotation * Quaternion.AngleAxis(spin, Vector3.right);
                    }
                }

                // Rays start from the wheel's recorded rest position in the manager's space, not
                // from where the wheel currently is.
                Vector3 rayOrigin = transform.TransformPoint(initialWheelPoses[i]);

                // Tank mode respects the per-wheel isStatic flag. Car mode below ignores that flag
                // and checks only its own config switch.
                if (vehicleType == VehicleType.Tank)
                {
                    if (!Config.disableRaycastForTracks.Value && !wheels[i].isStatic)
                        PlaceWheelOnGround(i, rayOrigin);
                }

                if (vehicleType == VehicleType.Car)
                {
                    if (!Config.disableRaycastForWheels.Value)
                        PlaceWheelOnGround(i, rayOrigin);
                }
            }
        }

        private void PlaceWheelOnGround(int index, Vector3 rayOrigin)
        {
            Transform wheelTransform = wheels[index].transform;
            // The mask hits every layer except Water.
            int layerMask = ~(1 << LayerMask.NameToLayer("Water"));

            // The ray runs along the manager's down direction for at most the wheel's length.
            if (Physics.Raycast(rayOrigin, -transform.up, out RaycastHit hit, wheels[index].length, layerMask))
            {
                // A hit whose transform is this hierarchy's root is ignored, and the wheel stays
                // where it is.
                if (hit.transform != transform.root)
                {
                    float distance = Vector3.Distance(wheelTransform.position, hit.point);
                    // The wheel centre sits one radius above the hit point so that its rim touches
                    // the ground.
                    Vector3 targetPosition = hit.point + transform.up * wheels[index].radius;

                    // If the wheel is closer than its recorded distance, it snaps to the target
                    // and the new distance is recorded. Otherwise it eases toward the target at 10
                    // × frame time, about 0.17 per frame at 60 frames per second.
                    if (distance < previousDistances[index])
                    {
                        wheelTransform.position = targetPosition;
                        previousDistances[index] = distance;
                    }
                    else
                    {
                        wheelTransform.position = Vector3.Lerp(wheelTransform.position, targetPosition, 10f * Time.deltaTime);
                    }
                }
            }
            else
            {
                // With no ground in reach, the wheel eases back to its rest pose at the same rate.
                wheelTransform.localPosition = Vector3.Lerp(wheelTransform.localPosition, initialWheelPoses[index], 10f * Time.deltaTime);
            }
        }

        public enum VehicleType
        {
            Tank,
            Car,
        }
    }
}
