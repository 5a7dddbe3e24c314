/*
 * When this object is destroyed, also destroys the laser line, muzzle and impact objects it
 * references, so they do not outlive it. Unassigned references are skipped.
 */
using System;
using UnityEngine;

namespace TanksMod.Modules.Components.FX
{
    public class laserEffectHandler : MonoBehaviour
    {
        public string laserName;

        public LineRenderer laserLine;

        public GameObject muzzle;
        public GameObject impact;

        private void OnDestroy()
        {
            if (this.laserLine) UnityEngine.Object.Destroy(this.laserLine.gameObject);
            if (this.muzzle) UnityEngine.Object.Destroy(this.muzzle.gameObject);
            if (this.impact) UnityEngine.Object.Destroy(this.impact.gameObject);
        }
    }
}
