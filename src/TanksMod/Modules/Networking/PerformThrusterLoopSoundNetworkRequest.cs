/*
 * Network message that starts or stops a body's thruster loop sound. It carries the body's id and
 * a play flag, and the receiver hands the flag to the body's SoundRuntime. A body without a
 * SoundRuntime ignores the message.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.Modules.Networking
{
    public class PerformThrusterLoopSoundNetworkRequest : INetMessage
    {
        NetworkInstanceId netId;
        bool play;

        public PerformThrusterLoopSoundNetworkRequest()
        {
        }

        public PerformThrusterLoopSoundNetworkRequest(NetworkInstanceId netId, bool play)
        {
            this.netId = netId;
            this.play = play;
        }

        public void Serialize(NetworkWriter writer)
        {
            writer.Write(netId);
            writer.Write(play);
        }

        public void Deserialize(NetworkReader reader)
        {
            netId = reader.ReadNetworkId();
            play = reader.ReadBoolean();
        }

        public void OnReceived()
        {
            GameObject bodyObject = Util.FindNetworkObject(netId);
            if (!bodyObject) return;
            SoundRuntime sound = bodyObject.GetComponent<SoundRuntime>();
            // True and false both go to the same method, which is left to decide how to start or
            // stop the loop.
            if (sound) sound.PerformThrusterLoopSound(play);
        }
    }
}
