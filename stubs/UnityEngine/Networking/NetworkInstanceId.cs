// Stand-in for UNet's NetworkInstanceId: the network id of a spawned object.
using System;

namespace UnityEngine.Networking
{
    [Serializable]
    public struct NetworkInstanceId : IEquatable<NetworkInstanceId>
    {
        private uint m_Value;
        public NetworkInstanceId(uint value) { m_Value = value; }
        public uint Value => m_Value;
        public static NetworkInstanceId Zero = new NetworkInstanceId(0);
        public bool Equals(NetworkInstanceId other) => m_Value == other.m_Value;
        public override bool Equals(object obj) => obj is NetworkInstanceId o && Equals(o);
        public override int GetHashCode() => (int)m_Value;
        public static bool operator ==(NetworkInstanceId a, NetworkInstanceId b) => a.m_Value == b.m_Value;
        public static bool operator !=(NetworkInstanceId a, NetworkInstanceId b) => a.m_Value != b.m_Value;
        public override string ToString() => m_Value.ToString();
    }
}
