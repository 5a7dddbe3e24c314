/*
 * An orb whose travel time is its distance to the target divided by speed, capped at four seconds.
 * At 50 units per second, 100 units takes 2 s, and 300 units is capped at 4 s. Begin also looks up
 * a TankController on the object of the target hurt box's health component.
 */
using UnityEngine;
using RoR2;
using RoR2.Orbs;

namespace TanksMod.Modules.Components.Orbs
{
    public class ShotgunOrb : Orb
    {
        public float speed = 50f;

        public Modules.Components.BasicTank.TankController controller;

        public override void Begin()
        {
            base.duration = base.distanceToTarget / this.speed;

            if (base.duration > 4) base.duration = 4;

            EffectData effectData = new EffectData
            {
                origin = this.origin,
                genericFloat = base.duration
            };
            effectData.SetHurtBoxReference(this.target);

            var hurtBox = target.GetComponent<HurtBox>();

            if(hurtBox != null)
            {
                controller = hurtBox.healthComponent.GetComponent<Modules.Components.BasicTank.TankController>();
            }
        }

        public override void OnArrival()
        {
        }
    }
}
