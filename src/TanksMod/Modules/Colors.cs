/*
 * Holds one shared fuel color: opaque orange, RGB (1, 0.6, 0).
 */
using UnityEngine;

namespace TanksMod.Modules
{
    internal static class Colors
    {
        public static Color fuelColor = new Color(1f, 0.6f, 0f, 1f);
    }
}
