/*
 * Replaces a projectile's attached particle system with an unparented copy that follows the
 * projectile's position, so the trail can outlive the projectile. When this component is disabled
 * or destroyed, the copy stops emitting and is destroyed five seconds later, which lets its
 * remaining particles play out.
 */
using RoR2;
using System;
using UnityEngine;

namespace TanksMod.Modules.Components.FX
{
    public class ProjectileParticleTrail : MonoBehaviour
    {
        public ParticleSystem target;

        private ParticleSystem clone;

        private void Start()
        {
            this.clone = UnityEngine.Object.Instantiate<GameObject>(this.target.gameObject, this.target.transform.position, this.target.transform.rotation).GetComponent<ParticleSystem>();
            // Hides the original so that only the copy emits.
            this.target.gameObject.SetActive(false);
            this.clone.transform.parent = null;
            this.clone.Play();
        }

		private void Update()
        {
            if (this.clone)
            {
                this.clone.transform.position = this.target.transform.position;
            }
        }

        private void OnDisable()
        {
            this.StopAndDestroyClone();
        }

        private void OnDestroy()
        {
            this.StopAndDestroyClone();
        }

        private void StopAndDestroyClone()
        {
            if (this.clone)
            {
                this.clone.Stop();
                UnityEngine.Object.Destroy(this.clone.gameObject, 5f);
            }
        }
    }
}
