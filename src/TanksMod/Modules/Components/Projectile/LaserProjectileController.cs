using UnityEngine;

namespace TanksMod.Modules.Components.Projectile
{
    // Marks the laser projectile; keeps it pointing along its flight.
    public class LaserProjectileController : MonoBehaviour
    {
        private Rigidbody rb;

        private void Awake()
        {
            rb = GetComponent<Rigidbody>();
        }

        private void FixedUpdate()
        {
            if (rb && rb.velocity.sqrMagnitude > 0.01f) transform.rotation = Quaternion.LookRotation(rb.velocity);
        }
    }
}
