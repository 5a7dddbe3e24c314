/*
 * Network message that carries one tank's fuel level. The sender builds it from a network id and a
 * value. Serialize and Deserialize write and read the two fields in the same order. On receipt,
 * the message finds the object by id and sets the fuel on its TankController.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.Modules.Networking
{
    public class Fuel : INetMessage
    {
        NetworkInstanceId netId;
        float currentFuel;

        /// <summary>
        /// The empty constructor lets the networking layer create an instance before Deserialize
        /// fills in the fields.
        /// </summary>
        public Fuel()
        {
        }

        public Fuel(NetworkInstanceId netId, float currentFuel)
        {
            this.netId = netId;
            this.currentFuel = currentFuel;
        }

        public void Serialize(NetworkWriter writer)
        {
            writer.Write(netId);
            writer.Write(currentFuel);
        }

        public void Deserialize(NetworkReader reader)
        {
            netId = reader.ReadNetworkId();
            currentFuel = reader.ReadSingle();
        }

        public void OnReceived()
        {
            GameObject bodyObject = Util.FindNetworkObject(netId);
            if (!bodyObject) return;
            TankController controller = bodyObject.GetComponent<TankController>();
            // The value is stored through the reference that CurrentFuel() returns. A missing
            // object or a missing TankController leaves the message with no effect.
            if (controller) controller.CurrentFuel() = currentFuel;
        }
    }
}
