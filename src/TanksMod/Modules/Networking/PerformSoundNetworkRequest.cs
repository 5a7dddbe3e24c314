/*
 * Network message that plays a named sound event on a body. It carries the body's id and the event
 * name as a string. The receiver plays that event on the object it finds.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.Modules.Networking
{
    public class PerformSoundNetworkRequest : INetMessage
    {
        NetworkInstanceId netId;
        string soundEvent;

        public PerformSoundNetworkRequest()
        {
        }

        public PerformSoundNetworkRequest(NetworkInstanceId netId, string soundEvent)
        {
            this.netId = netId;
            this.soundEvent = soundEvent;
        }

        public void Serialize(NetworkWriter writer)
        {
            writer.Write(netId);
            writer.Write(soundEvent);
        }

        public void Deserialize(NetworkReader reader)
        {
            netId = reader.ReadNetworkId();
            soundEvent = reader.ReadString();
        }

        public void OnReceived()
        {
            GameObject bodyObject = Util.FindNetworkObject(netId);
            // If the body is not found on this peer, the sound is dropped.
            if (!bodyObject) return;
            Util.PlaySound(soundEvent, bodyObject);
        }
    }
}
