/*
 * Syncs the tank root's rotation over the network. The authoritative instance reads it every frame
 * and sends it to the server. Other instances ease their root toward the stored rootRot.
 */
using RoR2;

using UnityEngine;
using UnityEngine.Networking;
using R2API.Networking.Interfaces;
using R2API.Networking;
using TanksMod.Modules.Networking;

namespace TanksMod.Modules.Components.BasicTank
{
    public class TankNetwork : NetworkBehaviour
    {
        private CharacterBody body;

        private TankController controller;

        private Transform root;

        public Quaternion rootRot;

        private void Start()
        {
            body = GetComponent<CharacterBody>();
            controller = GetComponent<TankController>();

            root = controller.root;
        }

        private void Update()
        {
            if (hasAuthority)
            {
                rootRot = root.rotation;
                new SyncRootRotationNetworkRequest(body.netId, rootRot).Send(NetworkDestination.Server);
            }
            else
            {
                // Each frame closes 10 * deltaTime of the remaining gap, about 0.17 at 60 fps, so
                // the root smooths rather than snaps.
                root.rotation = Quaternion.Lerp(root.rotation, rootRot, 10 * Time.deltaTime);
            }
        }
    }
}
