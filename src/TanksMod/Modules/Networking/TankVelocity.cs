/*
 * Network message carrying a tank's velocity as a Vector3 after the body's network id, read in the
 * order Serialize writes them. On receipt it stores the value in the TankController's
 * networkVelocity.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Networking
{
    class Velocity : INetMessage
    {
        UnityEngine.Networking.NetworkInstanceId charId;
        Vector3 velocity;

        public Velocity()
        {
        }

        public Velocity(UnityEngine.Networking.NetworkInstanceId charId, Vector3 velocity)
        {
            this.charId = charId;
            this.velocity = velocity;
        }

        public void Serialize(UnityEngine.Networking.NetworkWriter writer)
        {
            writer.Write(charId);
            writer.Write(velocity);
        }

        public void Deserialize(UnityEngine.Networking.NetworkReader reader)
        {
            charId = reader.ReadNetworkId();
            velocity = reader.ReadVector3();
        }

        public void OnReceived()
        {
            // An id that matches no object makes the message do nothing.
            GameObject bodyObject = Util.FindNetworkObject(charId);
            if (bodyObject != null)
            {
                Components.BasicTank.TankController controller = bodyObject.GetComponent<Components.BasicTank.TankController>();
                controller.networkVelocity = velocity;
            }
        }
    }
}
