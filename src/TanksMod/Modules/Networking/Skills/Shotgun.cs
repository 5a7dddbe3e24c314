/*
 * Network message carrying a body's network id and a shell count, written as the id then an Int32
 * and read back in that order. On receipt it looks up the body and its TankController.
 */
using R2API.Networking.Interfaces;
using RoR2;
using System;
using UnityEngine;

namespace TanksMod.Modules.Networking.Skills
{
    class Shotgun : INetMessage
    {
        UnityEngine.Networking.NetworkInstanceId charId;
        int shells;

        public Shotgun()
        {
        }

        public Shotgun(UnityEngine.Networking.NetworkInstanceId charId, int shells)
        {
            this.charId = charId;
            this.shells = shells;
        }

        public void Serialize(UnityEngine.Networking.NetworkWriter writer)
        {
            writer.Write(charId);
            writer.Write(shells);
        }

        public void Deserialize(UnityEngine.Networking.NetworkReader reader)
        {
            // A failed read is swallowed. Fields keep whatever was read before the failure, so the
            // id may be set while shells stays 0.
            try
            {
                charId = reader.ReadNetworkId();
                shells = reader.ReadInt32();
            }
            catch (Exception)
            {
            }
        }

        public void OnReceived()
        {
            // An id that matches no object skips the lookup.
            GameObject bodyObject = Util.FindNetworkObject(charId);
            if (bodyObject != null)
            {
                Components.BasicTank.TankController controller = bodyObject.GetComponent<Components.BasicTank.TankController>();
            }
        }
    }
}
