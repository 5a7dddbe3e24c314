using UnityEngine;

namespace TanksMod.Modules.Components.Projectile
{
    // Keeps the projectile on the forced layer whatever else changes it.
    public class ObliteratorProjectileController : MonoBehaviour
    {
        public int forceLayer;

        private void Start()
        {
            gameObject.layer = forceLayer;
        }

        private void FixedUpdate()
        {
            if (gameObject.layer != forceLayer) gameObject.layer = forceLayer;
        }
    }
}
