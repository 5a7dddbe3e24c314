/*
 * When the object carrying this is killed on the server, launches a ShotgunOrb from its position
 * toward the attacker's main hurt box. The component removes itself once lifeTime exceeds
 * baseDuration (one second). ResetTimer restarts that window, so only kills shortly after the last
 * reset fire an orb.
 */
using R2API.Networking.Interfaces;
using RoR2;
using RoR2.Orbs;
using TanksMod.Modules.Components.Orbs;
using UnityEngine;

namespace TanksMod.Modules.Components.OnKill
{
    public class ShotgunOnKillAddCharge : MonoBehaviour, IOnKilledServerReceiver
    {
        public GameObject attacker;

        public float lifeTime;

        public static float baseDuration = 1;

		private void FixedUpdate()
		{
            lifeTime += Time.fixedDeltaTime;
            if (lifeTime > baseDuration)
			{
                Destroy(this);
            }
		}

		public void OnKilledServer(DamageReport damageReport)
		{
            ShotgunOrb shotgunOrb = new ShotgunOrb();

            shotgunOrb.origin = base.transform.position;
            shotgunOrb.target = Util.FindBodyMainHurtBox(attacker);

            OrbManager.instance.AddOrb(shotgunOrb);
        }

        public void ResetTimer()
		{
            this.lifeTime = 0;
		}
    }
}
