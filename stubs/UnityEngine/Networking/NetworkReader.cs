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
        public NetworkReader(NetworkWriter writer) : this(writer.ToArray()) { }

        public uint Position => (uint)stream.Position;
        public int Length => (int)stream.Length;
        public void SeekZero() { stream.Position = 0; }

        public bool ReadBoolean() => reader.ReadBoolean();
        public byte ReadByte() => reader.ReadByte();
        public sbyte ReadSByte() => reader.ReadSByte();
        public char ReadChar() => (char)reader.ReadUInt16();
        public short ReadInt16() => reader.ReadInt16();
        public ushort ReadUInt16() => reader.ReadUInt16();
        public int ReadInt32() => reader.ReadInt32();
        public uint ReadUInt32() => reader.ReadUInt32();
        public long ReadInt64() => reader.ReadInt64();
        public ulong ReadUInt64() => reader.ReadUInt64();
        public float ReadSingle() => reader.ReadSingle();
        public double ReadDouble() => reader.ReadDouble();
        public decimal ReadDecimal() => reader.ReadDecimal();
        public string ReadString() => Encoding.UTF8.GetString(ReadBytes(ReadUInt16()));

        public byte[] ReadBytes(int count)
        {
            byte[] bytes = reader.ReadBytes(count);
            if (bytes.Length < count) throw new IndexOutOfRangeException("NetworkReader: read past the end of the buffer");
            return bytes;
        }
        public byte[] ReadBytesAndSize() => ReadBytes(ReadUInt16());

        public uint ReadPackedUInt32() => (uint)ReadPackedUInt64();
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

        public Vector2 ReadVector2() => new Vector2(ReadSingle(), ReadSingle());
        public Vector3 ReadVector3() => new Vector3(ReadSingle(), ReadSingle(), ReadSingle());
        public Vector4 ReadVector4() => new Vector4(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());
        public Quaternion ReadQuaternion() => new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());
        public Color ReadColor() => new Color(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());
        public Color32 ReadColor32() => new Color32(ReadByte(), ReadByte(), ReadByte(), ReadByte());
        public NetworkHash128 ReadNetworkHash128() => new NetworkHash128 { low = ReadUInt64(), high = ReadUInt64() };
        public NetworkInstanceId ReadNetworkId() => new NetworkInstanceId(ReadPackedUInt32());
        public GameObject ReadGameObject() => ClientScene.FindLocalObject(ReadNetworkId());
        public NetworkIdentity ReadNetworkIdentity() { GameObject go = ReadGameObject(); return go ? go.GetComponent<NetworkIdentity>() : null; }
        public Transform ReadTransform() { GameObject go = ReadGameObject(); return go ? go.transform : null; }
    }
}
