/*
 * Network message that sets a tank's ground rotation outright. It carries the body's id and a
 * quaternion, and the receiver stores the quaternion in the tank's groundRotation.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.Modules.Networking
{
    public class PerformSetGroundRotationNetworkRequest : INetMessage
    {
        NetworkInstanceId netId;
        Quaternion rotation;

        public PerformSetGroundRotationNetworkRequest()
        {
        }

        public PerformSetGroundRotationNetworkRequest(NetworkInstanceId netId, Quaternion rotation)
        {
            this.netId = netId;
            this.rotation = rotation;
        }

        public void Serialize(NetworkWriter writer)
        {
            writer.Write(netId);
            writer.Write(rotation);
        }

        public void Deserialize(NetworkReader reader)
        {
            netId = reader.ReadNetworkId();
            rotation = reader.ReadQuaternion();
        }

        public void OnReceived()
        {
            GameObject bodyObject = Util.FindNetworkObject(netId);
            if (!bodyObject) return;
            TankController tank = bodyObject.GetComponent<TankController>();
            // Unlike the rotate message, this value is absolute. A repeated copy sets the same
            // value again and does not add up. The root transform is left untouched.
            if (tank) tank.groundRotation = rotation;
        }
    }
}
