// Stand-in for R2API's NetworkingAPI: message registry, destinations and a loopback Send for one player hosting.
using System;
using System.Collections.Generic;
using R2API.Networking.Interfaces;
using UnityEngine.Networking;

namespace R2API.Networking
{
    [Flags]
    public enum NetworkDestination : byte
    {
        Clients = 1,
        Server = 2
    }

    public static class NetworkingAPI
    {
        internal static readonly HashSet<Type> messageTypes = new HashSet<Type>();

        public static bool RegisterMessageType<TMessage>() where TMessage : INetMessage, new() => messageTypes.Add(typeof(TMessage));
        // The host's control: the message types registered so far.
        public static IEnumerable<Type> RegisteredMessageTypes => messageTypes;
    }
}

namespace R2API.Networking.Interfaces
{
    public static class NetMessageExtensions
    {
        /// <summary>
        /// The destination is ignored and the copy's OnReceived runs right here; R2API sends the
        /// message to the clients or server it names.
        /// </summary>
        public static void Send(this INetMessage message, NetworkDestination destination)
        {
            if (!NetworkingAPI.messageTypes.Contains(message.GetType()))
            {
                UnityEngine.Debug.LogError("Unregistered network message " + message.GetType().FullName + " was not delivered");
                return;
            }
            var writer = new NetworkWriter();
            message.Serialize(writer);
            var received = (INetMessage)Activator.CreateInstance(message.GetType(), true);
            received.Deserialize(new NetworkReader(writer.ToArray()));
            received.OnReceived();
        }
    }
}
