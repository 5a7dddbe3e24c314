// Stand-in for UnityEngine's Rigidbody and WheelCollider: plain integration of velocity, forces and gravity each step, resting on the ground; wheels on the ground drive, grip and yaw their body.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum RigidbodyInterpolation { None, Extrapolate }
    public enum CollisionDetectionMode { ContinuousDynamic }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public Vector3 centerOfMass { get; set; }
        public Vector3 worldCenterOfMass => transform.TransformPoint(centerOfMass);
        public float maxAngularVelocity { get; set; } = 7f;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        static Vector3 Delta(Vector3 f, float m, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return f / Math.Max(m, 1e-6f) * Time.fixedDeltaTime;
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                case ForceMode.Impulse: return f / Math.Max(m, 1e-6f);
                default: return f;
            }
        }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Delta(force, mass, mode); }
        public Vector3 GetPointVelocity(Vector3 worldPoint) => velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);

        internal void Simulate(float dt)
        {
            if (isKinematic || IsNull(this)) return;
            var v = velocity;
            var wheels = GetComponentsInChildren<WheelCollider>();
            float k2 = Math.Max(wheels.Length > 0 ? wheels.Average(w => (w.Hub - worldCenterOfMass).sqrMagnitude) : 0f, 0.01f);
            foreach (var w in wheels) { var d = w.Drive(this, dt, wheels.Length); v += d; angularVelocity += Vector3.Project(Vector3.Cross(w.Hub - worldCenterOfMass, d), transform.up) / k2; }
            if (useGravity) v += Physics.gravity * dt;
            v *= 1f / (1f + drag * dt);
            var c = constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            var p = position + v * dt;
            // Only the plane y = 0 stops a body here. Unlike Unity, other colliders never block or
            // push it, and a body already below -0.001 keeps falling.
            if (p.y < 0f && position.y >= -1e-3f) { p.y = 0f; if (v.y < 0f) v.y = 0f; }
            velocity = v; position = p;
            var av = angularVelocity * (1f / (1f + angularDrag * dt));
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) av.x = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) av.y = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) av.z = 0f;
            av = Vector3.ClampMagnitude(av, maxAngularVelocity);
            angularVelocity = av;
            if (av.sqrMagnitude > 1e-12f) rotation = Quaternion.AngleAxis(av.magnitude * dt * Mathf.Rad2Deg, av) * rotation;
        }
    }

    public struct WheelFrictionCurve
    {
        public float stiffness { get; set; }
    }
    public struct WheelHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Vector3 forwardDir { get; set; }
        public Vector3 sidewaysDir { get; set; }
    }

    public class WheelCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; } = 0.3f;
        public float mass { get; set; } = 20f;
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }
        public float rpm { get; private set; }
        public WheelFrictionCurve sidewaysFriction { get; set; }
        float spin;

        internal Vector3 Hub => transform.TransformPoint(center);
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = default;
            var up = transform.up;
            if (!Physics.Raycast(Hub, -up, out var rh, suspensionDistance + radius)) return false;
            var fwd = Quaternion.AngleAxis(steerAngle, up) * transform.forward;
            hit = new WheelHit { collider = rh.collider, point = rh.point, normal = rh.normal, forwardDir = fwd, sidewaysDir = Vector3.Cross(up, fwd) };
            return true;
        }
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            var up = transform.up; float drop = suspensionDistance;
            if (Physics.Raycast(Hub, -up, out var rh, suspensionDistance + radius)) drop = Math.Max(0f, rh.distance - radius);
            pos = Hub - up * drop;
            quat = transform.rotation * Quaternion.Euler(0f, steerAngle, 0f) * Quaternion.Euler(spin, 0f, 0f);
        }
        public override Bounds bounds => new Bounds(Hub, Vector3.one * (2f * radius));

        internal Vector3 Drive(Rigidbody body, float dt, int count)
        {
            if (!enabled || !GetGroundHit(out var hit)) return Vector3.zero;
            var v = body.GetPointVelocity(Hub);
            float forwardSpeed = Vector3.Dot(v, hit.forwardDir), sideSpeed = Vector3.Dot(v, hit.sidewaysDir);
            rpm = forwardSpeed / (2f * Mathf.PI * Math.Max(radius, 1e-3f)) * 60f;
            spin = (spin + rpm / 60f * 360f * dt) % 360f;
            float m = Math.Max(body.mass, 1e-3f);
            // Motor torque divided by radius and by body mass goes straight into velocity for each
            // grounded wheel. Unity's WheelCollider limits this with its forward friction curve,
            // suspension spring and wheel inertia; this stub has none of these.
            var dv = hit.forwardDir * (motorTorque / Math.Max(radius, 1e-3f) / m * dt);
            float brake = Math.Min(Math.Abs(forwardSpeed), brakeTorque / Math.Max(radius, 1e-3f) / m * dt);
            dv -= hit.forwardDir * (Math.Sign(forwardSpeed) * brake);
            // A stiffness of 0, the struct default, counts as full grip here, while in Unity zero
            // stiffness removes sideways friction.
            dv -= hit.sidewaysDir * (sideSpeed / count * Mathf.Clamp01(sidewaysFriction.stiffness == 0f ? 1f : sidewaysFriction.stiffness));
            return dv;
        }
    }
}
