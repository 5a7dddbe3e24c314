/*
 * Fires the howitzer shell through CannonBase, with slowing and one-second stun damage, heavy
 * force and strong recoil. It adds backward knockback against the aim direction, twice as strong
 * in the air. Firing while airborne also switches the separate "Tank" state machine into
 * ControlLoss.
 */
using RoR2.Projectile;
using TanksMod.Modules;
using RoR2;
using EntityStates;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.HowitzerCannon
{
    public class ShootHowitzerCannon : TanksMod.SkillStates.BasicTank._BASE.Cannon.CannonBase
    {
        public override UnityEngine.GameObject effectPrefab { get; } = Assets.howitzerCannonFireEffect;
        public override UnityEngine.GameObject projectilePrefab => Projectiles.howitzerCannonProjectilePrefab;
        public override float damageCoefficient { get; set; } = 70f;
        public override DamageType damageType { get; } = DamageType.SlowOnHit | DamageType.Stun1s;
        public override float force { get; } = 5000f;
        public override float recoilAmplitude { get; } = 3f;
        public override NetworkSoundEventDef sound { get; } = TanksMod.Modules.Sounds.howitzerCannonSound;

        /// <summary>
        /// Velocity removed along the aim direction when firing; the air value is twice the ground
        /// value.
        /// </summary>
        public float groundKnockbackForce = 20f;
        public float airKnockbackForce = 40f;

        EntityStateMachine tankStateMachine;

        public override void OnEnter()
        {
            base.OnEnter();
            // Looks up the machine by its custom name "Tank" on this object.
            tankStateMachine = EntityStateMachine.FindByCustomName(this.gameObject, "Tank");

            if (!base.characterMotor.isGrounded)
            {
                // Airborne only: the other state machine enters ControlLoss while this one keeps
                // firing.
                tankStateMachine.SetNextState(new States.Tank.ControlLoss());
            }
        }

        public override void FireProjectile()
        {
            base.FireProjectile();

            Ray aimRay = base.GetAimRay();

            // Firing level on the ground reduces velocity by 20 along the aim direction; aiming
            // downward in the air pushes the body up by up to 40.
            if (base.characterMotor.isGrounded)
                base.characterMotor.velocity -= aimRay.direction * this.groundKnockbackForce;
            else
                base.characterMotor.velocity -= aimRay.direction * this.airKnockbackForce;
        }
    }
}
