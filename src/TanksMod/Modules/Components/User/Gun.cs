/*
 * Holds turret aiming settings and, on Start, gathers its muzzle points from its children.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class Gun : MonoBehaviour
    {
        [Header("Control")]
        public bool freeze;

        public float rotateSpeed = 12.5f;
        public float maxAngle = 45;
        [HideInInspector] public List<PointIdentifier> muzzles = new List<PointIdentifier>();

        void Start()
        {
            // Only active PointIdentifiers of type Muzzle are added, in hierarchy order; muzzles
            // stays empty until Start runs.
            foreach (var point in GetComponentsInChildren<PointIdentifier>())
            {
                if (point.type == PointIdentifier.PointType.Muzzle)
                {
                    muzzles.Add(point);
                }
            }
        }
    }
}
