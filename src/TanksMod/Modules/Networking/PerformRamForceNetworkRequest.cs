/*
 * Network message that knocks back a rammed character. It carries the attacker's id, the victim
 * object, a force vector and an upward speed. The peer with effective authority over the victim
 * applies them to its motor.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.Modules.Networking
{
    public class PerformRamForceNetworkRequest : INetMessage
    {
        NetworkInstanceId attackerNetId;
        GameObject victim;
        Vector3 force;
        float upward;

        public PerformRamForceNetworkRequest()
        {
        }

        public PerformRamForceNetworkRequest(NetworkInstanceId attackerNetId, GameObject victim, Vector3 force, float upward)
        {
            this.attackerNetId = attackerNetId;
            this.victim = victim;
            this.force = force;
            this.upward = upward;
        }

        public void Serialize(NetworkWriter writer)
        {
            writer.Write(attackerNetId);
            writer.Write(victim);
            writer.Write(force);
            writer.Write(upward);
        }

        public void Deserialize(NetworkReader reader)
        {
            attackerNetId = reader.ReadNetworkId();
            victim = reader.ReadGameObject();
            force = reader.ReadVector3();
            upward = reader.ReadSingle();
        }

        public void OnReceived()
        {
            // Peers without authority over the victim ignore the message, so the knock is applied
            // only where the victim's motor is driven.
            if (!victim || !Util.HasEffectiveAuthority(victim)) return;
            CharacterMotor motor = victim.GetComponent<CharacterMotor>();
            if (!motor) return;
            // The body is ungrounded first, so the upward part can lift it instead of staying
            // pinned by ground contact.
            motor.Motor.ForceUnground();
            // The velocity is replaced, not added to. Force (10,0,0) with upward 5 gives (10,5,0),
            // whatever the victim was moving at before.
            motor.velocity = force + Vector3.up * upward;
        }
    }
}
