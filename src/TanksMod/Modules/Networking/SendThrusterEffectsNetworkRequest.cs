/*
 * Network message that drives a body's thruster visuals. It carries the body's id plus the play,
 * loop, scale and open values. The receiver passes all four unchanged to
 * VisualRuntime.ThrusterEffects.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.Modules.Networking
{
    public class SendThrusterEffectsNetworkRequest : INetMessage
    {
        NetworkInstanceId netId;
        bool play;
        bool loop;
        float scale;
        bool open;

        public SendThrusterEffectsNetworkRequest()
        {
        }

        public SendThrusterEffectsNetworkRequest(NetworkInstanceId netId, bool play, bool loop, float scale, bool open)
        {
            this.netId = netId;
            this.play = play;
            this.loop = loop;
            this.scale = scale;
            this.open = open;
        }

        public void Serialize(NetworkWriter writer)
        {
            // The five fields go out in this order, and Deserialize reads them back in the same
            // order. A missed or swapped read would shift every value after it.
            writer.Write(netId);
            writer.Write(play);
            writer.Write(loop);
            writer.Write(scale);
            writer.Write(open);
        }

        public void Deserialize(NetworkReader reader)
        {
            netId = reader.ReadNetworkId();
            play = reader.ReadBoolean();
            loop = reader.ReadBoolean();
            scale = reader.ReadSingle();
            open = reader.ReadBoolean();
        }

        public void OnReceived()
        {
            GameObject bodyObject = Util.FindNetworkObject(netId);
            if (!bodyObject) return;
            VisualRuntime visual = bodyObject.GetComponent<VisualRuntime>();
            // A body without a VisualRuntime ignores the message.
            if (visual) visual.ThrusterEffects(play, loop, scale, open);
        }
    }
}
