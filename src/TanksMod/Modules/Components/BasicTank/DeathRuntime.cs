/*
 * Each frame, caches the model transform of the current tank body owned through the sibling
 * CheesePlayerHandler and sets the synced dead flag. The flag is true when the local user's cached
 * body object is inactive. The transform is cleared whenever the current body is not a required
 * tank type.
 */
using UnityEngine;
using UnityEngine.Networking;
using R2API.Networking;
using R2API.Networking.Interfaces;
using RoR2;
using R2API;
using TanksMod.Modules.Components.User;
using TanksMod.Modules.Components.Visuals;

namespace TanksMod.Modules.Components.BasicTank
{
    internal class DeathRuntime : NetworkBehaviour
    {

        private TanksMod.Modules.Components.CheesePlayerHandler sync;
        private Transform tankModel;

        [SyncVar]
        public float previousHealth;

        [SyncVar]
        public bool dead;

        private void Awake()
        {
            sync = base.GetComponent<CheesePlayerHandler>();
        }

        private void Update()
        {
            #region TankSetters
            if (sync.myUser.GetCurrentBody())
            {
                if (Helpers.HasRequiredTankBodyType(sync.myUser.GetCurrentBody()))
                {
                    // The transform is fetched only while the cache is empty, so it stays cached
                    // as long as the body keeps a tank type.
                    if(tankModel == null)
                    {
                        tankModel = sync.myUser.GetCurrentBody().modelLocator.modelTransform;
                    }
                }
                else
                {
                    tankModel = null;
                }
            }

            // With no cached body object at all, dead falls back to false.
            if (sync.myUser.localUser.cachedBodyObject) dead = !sync.myUser.localUser.cachedBodyObject.gameObject.activeSelf;
            else dead = false;

            if (tankModel != null && dead)
            {

            }
            #endregion
        }
    }
}
