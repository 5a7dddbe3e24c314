/*
 * Pairs a named child with an optional material and a flag for ignoring overlays.
 */
using UnityEngine;

namespace TanksMod.Modules
{
    internal class CustomRendererInfo
    {
        public string childName;
        public Material material = null;
        public bool ignoreOverlays = false;
    }
}
