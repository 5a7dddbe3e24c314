using RoR2;
using RoR2.Projectile;
using TanksMod.Modules.Components.BasicTank;
using UnityEngine;

namespace TanksMod.Modules.Components.Projectile
{
    // Marks the Big Bad Cannon shell; keeps it pointing along its flight and takes the damage, blast radius and speed of the owner's charge.
    public class GigaCannonProjectileController : LaserProjectileController
    {
        private void Start()
        {
            var owner = GetComponent<ProjectileController>().owner;
            var tank = owner ? owner.GetComponent<TankController>() : null;
            if (!tank) return;
            GetComponent<ProjectileDamage>().damage = owner.GetComponent<CharacterBody>().damage * tank.bigBadCannon_newProjectileDamageCoefficient;
            GetComponent<ProjectileImpactExplosion>().blastRadius = tank.bigBadCannon_newProjectileBlastRadius;
            GetComponent<ProjectileSimple>().desiredForwardSpeed = tank.bigBadCannon_newProjectileSpeed;
            if (GetComponent<Rigidbody>()) GetComponent<Rigidbody>().velocity = transform.forward * tank.bigBadCannon_newProjectileSpeed;
        }
    }
}
