using UnityEngine;

namespace TanksMod.Modules.Components.Projectile
{
    // Pulls a cannon shell down as it flies, so heavier shells drop sooner.
    public class CannonProjectileController : MonoBehaviour
    {
        public float downforceMultiplier = 1f;
        private Rigidbody rb;

        private void Awake()
        {
            rb = GetComponent<Rigidbody>();
        }

        private void FixedUpdate()
        {
            if (rb) rb.velocity += Vector3.down * (downforceMultiplier * Time.fixedDeltaTime);
        }
    }
}
