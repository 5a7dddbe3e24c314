/*
 * Shows one missile mesh per remaining missile, hiding them from the start of the array as
 * currentMissileCount falls.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.Visuals
{
    public class MicroMissileLauncherVisuals : MonoBehaviour
    {
        public int currentMissileCount;
        public MeshRenderer[] missiles;
        int initialMissileCount;

        private void Start()
        {
            currentMissileCount = missiles.Length;
            initialMissileCount = currentMissileCount;
        }
        private void Update()
        {
            for (int i = 0; i < missiles.Length; i++)
            {
                // With 4 missiles and 3 left, 4 - 3 - 1 = 0 hides index 0 only; with none left,
                // all four are hidden.
                missiles[i].enabled = initialMissileCount - currentMissileCount - 1 < i;
            }
        }
    }
}
