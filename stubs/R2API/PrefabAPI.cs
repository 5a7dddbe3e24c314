// Stand-in for R2API's PrefabAPI: prefab-state copies of prefabs, and the prefabs registered for the network.
using System.Collections.Generic;
using UnityEngine;

namespace R2API
{
    public static class PrefabAPI
    {
        public static readonly List<GameObject> NetworkPrefabs = new List<GameObject>();

        public static GameObject InstantiateClone(this GameObject g, string nameToSet, bool registerNetwork = true)
        {
            var clone = Host.ClonePrefab(g, nameToSet);
            if (registerNetwork) RegisterNetworkPrefab(clone);
            return clone;
        }

        public static void RegisterNetworkPrefab(this GameObject g)
        {
            if (g != null && !NetworkPrefabs.Contains(g)) NetworkPrefabs.Add(g);
        }
    }
}
