/*
 * Network message that turns a tank's ground rotation by an Euler delta. The receiver finds the
 * tank by id and composes the delta onto groundRotation. If the tank has a root transform, the
 * result is copied onto it as well.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.Modules.Networking
{
    public class PerformRotateGroundRotationNetworkRequest : INetMessage
    {
        NetworkInstanceId netId;
        Vector3 eulerDelta;

        public PerformRotateGroundRotationNetworkRequest()
        {
        }

        public PerformRotateGroundRotationNetworkRequest(NetworkInstanceId netId, Vector3 eulerDelta)
        {
            this.netId = netId;
            this.eulerDelta = eulerDelta;
        }

        public void Serialize(NetworkWriter writer)
        {
            writer.Write(netId);
            writer.Write(eulerDelta);
        }

        public void Deserialize(NetworkReader reader)
        {
            netId = reader.ReadNetworkId();
            eulerDelta = reader.ReadVector3();
        }

        public void OnReceived()
        {
            GameObject bodyObject = Util.FindNetworkObject(netId);
            if (!bodyObject) return;
            TankController tank = bodyObject.GetComponent<TankController>();
            if (!tank) return;
            // The delta is multiplied on the right, so it turns the tank about its own axes. For
            // example, eulerDelta (0,90,0) yaws it a quarter turn about its current up. The turns
            // add up, so a duplicated message turns the tank twice.
            tank.groundRotation *= Quaternion.Euler(eulerDelta);
            if (tank.root) tank.root.rotation = tank.groundRotation;
        }
    }
}
