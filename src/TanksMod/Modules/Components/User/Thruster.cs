/*
 * Groups the particle systems under a thruster object of a given ThrusterType so they start and
 * stop together.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class Thruster : MonoBehaviour
    {
        public ThrusterType type;

        private ParticleSystem[] particleSystems;

        void Start()
        {
            // Cached once in Start. The array includes systems on this object and on its active
            // children.
            particleSystems = this.GetComponentsInChildren<ParticleSystem>();
        }

        public void ActivateThruster()
        {
            foreach (var item in particleSystems)
            {
                if (!item.isPlaying) item.Play();
            }
        }

        public void DeactivateThruster()
        {
            foreach (var item in particleSystems)
            {
                // Only systems that are currently playing are told to stop.
                if (item.isPlaying) item.Stop();
            }
        }

        public enum ThrusterType
        {
            Rear,
            Jump,
            JumpSupport,
        }
    }
}
