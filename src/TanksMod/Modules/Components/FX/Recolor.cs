/*
 * Sets the start color of every particle system on this object and its children to newColor, once,
 * at Start.
 */
using R2API;
using UnityEngine;

namespace TanksMod.Modules.Components.FX
{
    public class Recolor : MonoBehaviour
    {
        public Color newColor = Color.white;

        private void Start()
        {
            foreach (ParticleSystem ps in base.GetComponentsInChildren<ParticleSystem>())
            {
                ps.startColor = newColor;
            }
        }
    }
}
