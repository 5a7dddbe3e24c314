// Stand-in for UNet's NetworkServer, NetworkClient and ClientScene: one player hosting, so always active; spawning is plain.
namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        public static bool active => true;
        public static bool localClientActive => true;
        internal static readonly NetworkConnection localConnection = new NetworkConnection();

        public static void Spawn(GameObject obj)
        {
            if (!obj) return;
            NetworkIdentity.Of(obj);
            foreach (var behaviour in obj.GetComponents<NetworkBehaviour>())
            {
                behaviour.OnStartServer();
                behaviour.OnStartClient();
                behaviour.OnStartAuthority();
            }
        }

        public static bool SpawnWithClientAuthority(GameObject obj, GameObject player) { Spawn(obj); return obj; }
        public static bool SpawnWithClientAuthority(GameObject obj, NetworkConnection conn) { Spawn(obj); return obj; }
        public static void UnSpawn(GameObject obj) { }

        public static void Destroy(GameObject obj)
        {
            if (!obj) return;
            foreach (var behaviour in obj.GetComponents<NetworkBehaviour>()) behaviour.OnNetworkDestroy();
            Object.Destroy(obj);
        }

        public static GameObject FindLocalObject(NetworkInstanceId netId) => NetworkIdentity.Find(netId);
    }

    public class NetworkClient
    {
        public static bool active => true;
    }

    public static class ClientScene
    {
        public static GameObject FindLocalObject(NetworkInstanceId netId) => NetworkIdentity.Find(netId);
    }
}
