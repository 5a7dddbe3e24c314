// Stand-in for UNet's NetworkBehaviour: a MonoBehaviour seen by the hosting player (server, client, authority, local player).
namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        private NetworkIdentity m_Identity;

        public NetworkIdentity netIdentity => m_Identity ? m_Identity : (m_Identity = NetworkIdentity.Of(gameObject));
        public NetworkInstanceId netId => netIdentity.netId;
        public bool hasAuthority => netIdentity.hasAuthority;
        public bool isLocalPlayer => netIdentity.isLocalPlayer;

        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) => false;
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
    }
}
