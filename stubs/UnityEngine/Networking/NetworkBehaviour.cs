// Stand-in for UNet's NetworkBehaviour: a MonoBehaviour seen by the hosting player (server, client, authority, local player).
namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        private NetworkIdentity m_Identity;
        private uint m_SyncVarDirtyBits;

        public NetworkIdentity netIdentity => m_Identity ? m_Identity : (m_Identity = NetworkIdentity.Of(gameObject));
        public NetworkInstanceId netId => netIdentity.netId;
        public bool isServer => NetworkServer.active;
        public bool isClient => NetworkClient.active;
        public bool hasAuthority => netIdentity.hasAuthority;
        public bool isLocalPlayer => netIdentity.isLocalPlayer;
        public bool localPlayerAuthority => netIdentity.localPlayerAuthority;
        public NetworkConnection connectionToClient => netIdentity.connectionToClient;
        public NetworkConnection connectionToServer => netIdentity.connectionToServer;
        protected uint syncVarDirtyBits => m_SyncVarDirtyBits;

        public void SetDirtyBit(uint dirtyBit) { m_SyncVarDirtyBits |= dirtyBit; }
        public void ClearAllDirtyBits() { m_SyncVarDirtyBits = 0; }

        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) => false;
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
        public virtual void OnStartServer() { }
        public virtual void OnStartClient() { }
        public virtual void OnStartAuthority() { }
        public virtual void OnStartLocalPlayer() { }
        public virtual void OnNetworkDestroy() { }
    }
}
