/*
 * Network message that sets whether a body is playing an emote. It carries a network id and a
 * bool, read in the order Serialize writes them. On receipt it copies the flag to the object's
 * EmoteRuntime when both the object and the component exist.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.Modules.Networking
{

    public class SyncEmoteToggleNetworkRequest : INetMessage
    {

        NetworkInstanceId netId;
        bool isEmotePlaying;

        public SyncEmoteToggleNetworkRequest()
        {
        }

        public SyncEmoteToggleNetworkRequest(NetworkInstanceId netId, bool emote)
        {
            this.netId = netId;
            this.isEmotePlaying = emote;
        }

        public void Deserialize(NetworkReader reader)
        {
            netId = reader.ReadNetworkId();
            isEmotePlaying = reader.ReadBoolean();
        }

        public void OnReceived()
        {
            GameObject targetBody = Util.FindNetworkObject(netId);

            // Unity's bool conversion also skips objects that have been destroyed.
            if (targetBody)
            {
                if (targetBody.GetComponent<EmoteRuntime>())
                {
                    EmoteRuntime emote = targetBody.GetComponent<EmoteRuntime>();
                    emote.isPlayingEmote = isEmotePlaying;
                }
            }
        }

        public void Serialize(NetworkWriter writer)
        {
            writer.Write(netId);
            writer.Write(isEmotePlaying);
        }
    }
}
