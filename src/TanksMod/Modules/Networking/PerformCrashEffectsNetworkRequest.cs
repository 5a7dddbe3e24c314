/*
 * Network message that shows or hides one body's crash dust. It carries the body's network id and
 * a play flag, written and read in the same order. On receipt, it walks from the body through its
 * ModelLocator's model to the ChildLocator child named CrashDust and sets that object active or
 * inactive.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.Modules.Networking
{
    public class PerformCrashEffectsNetworkRequest : INetMessage
    {
        NetworkInstanceId netId;
        bool play;

        public PerformCrashEffectsNetworkRequest()
        {
        }

        public PerformCrashEffectsNetworkRequest(NetworkInstanceId netId, bool play)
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
            ModelLocator modelLocator = bodyObject.GetComponent<ModelLocator>();
            // Any link in this chain may be missing. A missing link leaves the message with no
            // effect instead of throwing.
            ChildLocator childLocator = modelLocator && modelLocator.modelTransform ? modelLocator.modelTransform.GetComponent<ChildLocator>() : null;
            Transform crashDust = childLocator ? childLocator.FindChild("CrashDust") : null;
            if (crashDust) crashDust.gameObject.SetActive(play);
        }
    }
}
