/*
 * Network message that sets a tank's current stunt move. The enum is sent as an int and cast back
 * on receipt. The receiver stores the value on the tank's TankController.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.Modules.Networking
{
    public class SendStuntStateNetworkRequest : INetMessage
    {
        NetworkInstanceId netId;
        TankController.StuntMove stunt;

        public SendStuntStateNetworkRequest()
        {
        }

        public SendStuntStateNetworkRequest(NetworkInstanceId netId, TankController.StuntMove stunt)
        {
            this.netId = netId;
            this.stunt = stunt;
        }

        public void Serialize(NetworkWriter writer)
        {
            writer.Write(netId);
            // The int is the enum's underlying value, so both ends need the same StuntMove
            // numbering. A number with no named member still casts without an error.
            writer.Write((int)stunt);
        }

        public void Deserialize(NetworkReader reader)
        {
            netId = reader.ReadNetworkId();
            stunt = (TankController.StuntMove)reader.ReadInt32();
        }

        public void OnReceived()
        {
            GameObject bodyObject = Util.FindNetworkObject(netId);
            if (!bodyObject) return;
            TankController tank = bodyObject.GetComponent<TankController>();
            if (tank) tank.stunt = stunt;
        }
    }
}
