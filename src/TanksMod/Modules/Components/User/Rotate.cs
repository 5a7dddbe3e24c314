/*
 * Spins the object about its own axes every frame, with axis giving degrees per second for x, y
 * and z.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class Rotate : MonoBehaviour
    {
        public Vector3 axis;

        private void Update()
        {
            transform.Rotate(axis * Time.deltaTime, Space.Self);
        }
    }
}
