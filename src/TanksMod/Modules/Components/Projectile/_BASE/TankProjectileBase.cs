using UnityEngine;

namespace TanksMod.Modules.Components.Projectile._BASE
{
    // Marks a projectile made by the tanks.
    public class TankProjectileBase : MonoBehaviour
    {
    }
}
