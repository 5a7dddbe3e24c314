/*
 * Keeps this object at its assigned wheel's position every frame. WheelsManager pairs points with
 * wheels by list index.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class TrackPoint : MonoBehaviour
    {
        public Wheel wheelToFollow;

        void Update()
        {
            if (wheelToFollow != null)
            {
                transform.position = wheelToFollow.transform.position;
            }
        }
    }
}
