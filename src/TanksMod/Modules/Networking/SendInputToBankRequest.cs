/*
 * Network message that mirrors three button states onto a body's input bank on other peers. The
 * buttons are jump, sprint and the third skill. The message carries the body's id and the three
 * flags, written and read in a fixed order.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.Modules.Networking
{
    public class SendInputToBankRequest : INetMessage
    {
        NetworkInstanceId netId;
        bool jump;
        bool sprint;
        bool skill3;

        public SendInputToBankRequest()
        {
        }

        public SendInputToBankRequest(NetworkInstanceId netId, bool jump, bool sprint, bool skill3)
        {
            this.netId = netId;
            this.jump = jump;
            this.sprint = sprint;
            this.skill3 = skill3;
        }

        public void Serialize(NetworkWriter writer)
        {
            writer.Write(netId);
            writer.Write(jump);
            writer.Write(sprint);
            writer.Write(skill3);
        }

        public void Deserialize(NetworkReader reader)
        {
            netId = reader.ReadNetworkId();
            jump = reader.ReadBoolean();
            sprint = reader.ReadBoolean();
            skill3 = reader.ReadBoolean();
        }

        public void OnReceived()
        {
            GameObject bodyObject = Util.FindNetworkObject(netId);
            if (!bodyObject) return;
            InputBankTest inputBank = bodyObject.GetComponent<InputBankTest>();
            // The peer with effective authority skips the message, so its own live input is never
            // overwritten by a copy of itself.
            if (!inputBank || Util.HasEffectiveAuthority(bodyObject)) return;
            // PushState records each flag as the button's new state and keeps the old state as the
            // previous one, so presses and releases show up as edges on this peer.
            inputBank.jump.PushState(jump);
            inputBank.sprint.PushState(sprint);
            inputBank.skill3.PushState(skill3);
        }
    }
}
