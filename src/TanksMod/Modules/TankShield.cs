/*
 * Loads the TankShield prefab from the bundle and converts its renderers' shaders; the field stays
 * null if the bundle or the asset is missing.
 */
using UnityEngine;

namespace TanksMod.Modules
{
    internal static class TankShield
    {
        internal static GameObject tankShieldPrefab;

        internal static void Init()
        {
            tankShieldPrefab = Assets.mainAssetBundle ? Assets.mainAssetBundle.LoadAsset<GameObject>("TankShield") : null;
            Assets.ConvertAllRenderersToHopooShader(tankShieldPrefab);
        }
    }
}
