/*
 * Multiplies the local scale of every particle system transform under this object by
 * scaleMultiplier, once, at Start. Nested systems therefore compound the multiplier.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.FX
{
    public class Rescale : MonoBehaviour
    {
        public float scaleMultiplier = 1;

        private void Start()
        {
            foreach (ParticleSystem ps in base.GetComponentsInChildren<ParticleSystem>())
            {
                ps.transform.localScale *= scaleMultiplier;
            }
        }
    }
}
