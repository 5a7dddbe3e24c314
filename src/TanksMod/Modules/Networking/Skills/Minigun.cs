/*
 * Network message that syncs a tank's minigun barrel spin speed and heat level. On receipt it
 * stores both on the TankController, spins the "MinigunBarrel" child and passes the heat to
 * VisualRuntime's overheat effect. Serialize and Deserialize use the same order: the network id,
 * then two packed unsigned integers.
 */
using R2API.Networking.Interfaces;
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Networking.Skills
{
    class Minigun : INetMessage
    {
        UnityEngine.Networking.NetworkInstanceId charId;
        uint barrelSpeed;
        uint heatLevel;

        /// <summary>
        /// Empty constructor used when a message instance is created to be read into.
        /// </summary>
        public Minigun()
        {
        }

        public Minigun(UnityEngine.Networking.NetworkInstanceId charId, uint barrelSpeed, uint heatLevel)
        {
            this.charId = charId;
            this.barrelSpeed = barrelSpeed;
            this.heatLevel = heatLevel;
        }

        public void Serialize(UnityEngine.Networking.NetworkWriter writer)
        {
            writer.Write(charId);
            // Packed encoding takes fewer bytes for small values.
            writer.WritePackedUInt32(barrelSpeed);
            writer.WritePackedUInt32(heatLevel);
        }

        public void Deserialize(UnityEngine.Networking.NetworkReader reader)
        {
            charId = reader.ReadNetworkId();
            barrelSpeed = reader.ReadPackedUInt32();
            heatLevel = reader.ReadPackedUInt32();
        }

        public void OnReceived()
        {
            // An id that matches no object makes the message do nothing.
            GameObject bodyObject = Util.FindNetworkObject(charId);
            if (bodyObject != null)
            {
                Components.BasicTank.VisualRuntime visualRuntime = bodyObject.GetComponent<Components.BasicTank.VisualRuntime>();
                GameObject barrel = bodyObject.GetComponent<RoR2.ModelLocator>().modelTransform.GetComponent<ChildLocator>().FindChild("MinigunBarrel").gameObject;
                Components.BasicTank.TankController controller = bodyObject.GetComponent<Components.BasicTank.TankController>();

                controller.minigun_barrelSpinSpeed = barrelSpeed;
                controller.minigunHeatLevel = heatLevel;   

                // Each received message turns the barrel once, by barrelSpeed degrees about its
                // local Z. With a speed of 30, every message adds 30°.
                barrel.transform.Rotate(new Vector3(0f, 0f, barrelSpeed), Space.Self); 

                visualRuntime.MinigunOverheatEffect(heatLevel);
            }
        }
    }
}
