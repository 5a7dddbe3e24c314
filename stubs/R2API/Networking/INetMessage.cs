// Stand-in for R2API's networking interfaces: a serialisable object and a message run on receipt.
using UnityEngine.Networking;

namespace R2API.Networking.Interfaces
{
    public interface ISerializableObject
    {
        void Serialize(NetworkWriter writer);
        void Deserialize(NetworkReader reader);
    }

    public interface INetMessage : ISerializableObject
    {
        void OnReceived();
    }
}
