// Stand-in for UNet's NetworkIdentity: a unique net id given on Awake; the hosting player has authority.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public sealed class NetworkIdentity : MonoBehaviour
    {
        private static uint nextId = 1;
        internal static readonly Dictionary<uint, NetworkIdentity> live = new Dictionary<uint, NetworkIdentity>();

        private NetworkInstanceId m_NetId;
        public bool localPlayerAuthority;

        public NetworkInstanceId netId => m_NetId;
        /// <summary>
        /// Both are fixed true for every object here, whereas UNet sets them from ownership and the
        /// local player.
        /// </summary>
        public bool hasAuthority => true;
        public bool isLocalPlayer => true;

        private void Awake()
        {
            m_NetId = new NetworkInstanceId(nextId++);
            live[m_NetId.Value] = this;
        }

        private void OnDestroy() { live.Remove(m_NetId.Value); }

        internal static GameObject Find(NetworkInstanceId id)
        {
            if (live.TryGetValue(id.Value, out var identity))
            {
                if (identity && identity.netId == id) return identity.gameObject;
                live.Remove(id.Value);
            }
            return null;
        }

        internal static NetworkIdentity Of(GameObject go)
        {
            if (!go) return null;
            var identity = go.GetComponent<NetworkIdentity>();
            return identity ? identity : go.AddComponent<NetworkIdentity>();
        }
    }
}
