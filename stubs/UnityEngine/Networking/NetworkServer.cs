// Stand-in for UNet's NetworkServer, NetworkClient and ClientScene: one player hosting, so always active; spawning is plain.
namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        public static bool active => true;

        public static GameObject FindLocalObject(NetworkInstanceId netId) => NetworkIdentity.Find(netId);
    }

    public static class ClientScene
    {
        public static GameObject FindLocalObject(NetworkInstanceId netId) => NetworkIdentity.Find(netId);
    }
}
