// Stand-in for UNet's NetworkConnection: the one local connection of the hosting player.
namespace UnityEngine.Networking
{
    public class NetworkConnection
    {
        public int connectionId;
        public int hostId = -1;
        public bool isReady = true;
        public bool isConnected = true;
        public string address = "localhost";
        public override string ToString() => $"connection({connectionId})";
    }
}
