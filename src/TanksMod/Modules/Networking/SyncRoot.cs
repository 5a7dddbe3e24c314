/*
 * Network message that syncs a tank's root rotation as a Quaternion together with the body's
 * network id, read in the order Serialize writes them. On receipt it stores the angle in
 * TankNetwork.rootRot, except on the instance that has authority.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Networking
{
    class SyncRootRotationNetworkRequest : INetMessage
    {
        UnityEngine.Networking.NetworkInstanceId charId;
        Quaternion angle;

        public SyncRootRotationNetworkRequest()
        {
        }

        public SyncRootRotationNetworkRequest(UnityEngine.Networking.NetworkInstanceId charId, Quaternion angle)
        {
            this.charId = charId;
            this.angle = angle;
        }

        public void Serialize(UnityEngine.Networking.NetworkWriter writer)
        {
            writer.Write(charId);
            writer.Write(angle);
        }

        public void Deserialize(UnityEngine.Networking.NetworkReader reader)
        {
            charId = reader.ReadNetworkId();
            angle = reader.ReadQuaternion();
        }

        public void OnReceived()
        {
            GameObject bodyObject = Util.FindNetworkObject(charId);
            if (bodyObject)
            {
                Components.BasicTank.TankNetwork tankNetwork = bodyObject.GetComponent<Components.BasicTank.TankNetwork>();
                // The instance with authority ignores the message, so incoming copies never
                // overwrite the rotation it produces itself.
                if(tankNetwork && !tankNetwork.hasAuthority)
                {
                    tankNetwork.rootRot = angle;
                }
            }
        }
    }
}
