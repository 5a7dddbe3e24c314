// Stand-in for UNet's NetworkReader: reads back what NetworkWriter wrote.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class NetworkReader
    {
        private readonly MemoryStream stream;
        private readonly BinaryReader reader;

        public NetworkReader() : this(new byte[0]) { }
        public NetworkReader(byte[] buffer) { stream = new MemoryStream(buffer ?? new byte[0], false); reader = new BinaryReader(stream, Encoding.UTF8); }

        public bool ReadBoolean() => reader.ReadBoolean();
        public ushort ReadUInt16() => reader.ReadUInt16();
        public int ReadInt32() => reader.ReadInt32();
        public float ReadSingle() => reader.ReadSingle();
        public string ReadString() => Encoding.UTF8.GetString(ReadBytes(ReadUInt16()));

        public byte[] ReadBytes(int count)
        {
            byte[] bytes = reader.ReadBytes(count);
            if (bytes.Length < count) throw new IndexOutOfRangeException("NetworkReader: read past the end of the buffer");
            return bytes;
        }

        public uint ReadPackedUInt32() => (uint)ReadPackedUInt64();
        /// <summary>
        /// Reads 7-bit groups, low group first, until a byte without its high bit. UNet's own
        /// packed format differs, so only this stub's writer output reads back correctly.
        /// </summary>
        public ulong ReadPackedUInt64()
        {
            ulong value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = reader.ReadByte();
                value |= (ulong)(b & 0x7F) << shift;
                if ((b & 0x80) == 0) return value;
            }
        }

        public Vector3 ReadVector3() => new Vector3(ReadSingle(), ReadSingle(), ReadSingle());
        public Quaternion ReadQuaternion() => new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());
        public NetworkInstanceId ReadNetworkId() => new NetworkInstanceId(ReadPackedUInt32());
        public GameObject ReadGameObject() => ClientScene.FindLocalObject(ReadNetworkId());
    }
}
