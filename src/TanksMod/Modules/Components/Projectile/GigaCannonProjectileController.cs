using UnityEngine;

namespace TanksMod.Modules.Components.Projectile
{
    // Marks the Big Bad Cannon shell; keeps it pointing along its flight.
    public class GigaCannonProjectileController : LaserProjectileController
    {
    }
}
