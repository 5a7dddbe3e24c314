// Stand-in for UNet's NetworkWriter: writes values to a little-endian byte buffer.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class NetworkWriter
    {
        private readonly MemoryStream stream;
        private readonly BinaryWriter writer;

        public NetworkWriter() { stream = new MemoryStream(); writer = new BinaryWriter(stream, Encoding.UTF8); }
        public NetworkWriter(byte[] buffer) : this() { writer.Write(buffer); SeekZero(); }

        public short Position => (short)stream.Position;
        public void SeekZero() { stream.Position = 0; }
        public byte[] ToArray() => stream.ToArray();
        public byte[] AsArray() => stream.ToArray();
        public ArraySegment<byte> AsArraySegment() => new ArraySegment<byte>(stream.GetBuffer(), 0, (int)stream.Length);

        public void Write(bool value) => writer.Write(value);
        public void Write(byte value) => writer.Write(value);
        public void Write(sbyte value) => writer.Write(value);
        public void Write(char value) => writer.Write((ushort)value);
        public void Write(short value) => writer.Write(value);
        public void Write(ushort value) => writer.Write(value);
        public void Write(int value) => writer.Write(value);
        public void Write(uint value) => writer.Write(value);
        public void Write(long value) => writer.Write(value);
        public void Write(ulong value) => writer.Write(value);
        public void Write(float value) => writer.Write(value);
        public void Write(double value) => writer.Write(value);
        public void Write(decimal value) => writer.Write(value);

        public void Write(string value)
        {
            if (value == null) { Write((ushort)0); return; }
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            Write((ushort)bytes.Length);
            writer.Write(bytes);
        }

        public void Write(byte[] buffer, int count) => writer.Write(buffer, 0, count);
        public void Write(byte[] buffer, int offset, int count) => writer.Write(buffer, offset, count);
        public void WriteBytesFull(byte[] buffer) { WritePackedUInt32((uint)(buffer?.Length ?? 0)); if (buffer != null) writer.Write(buffer); }
        public void WriteBytesAndSize(byte[] buffer, int count) { Write((ushort)count); writer.Write(buffer, 0, count); }

        public void WritePackedUInt32(uint value) => WritePackedUInt64(value);
        public void WritePackedUInt64(ulong value)
        {
            do
            {
                byte b = (byte)(value & 0x7F);
                value >>= 7;
                writer.Write(value != 0 ? (byte)(b | 0x80) : b);
            } while (value != 0);
        }

        public void Write(Vector2 value) { Write(value.x); Write(value.y); }
        public void Write(Vector3 value) { Write(value.x); Write(value.y); Write(value.z); }
        public void Write(Vector4 value) { Write(value.x); Write(value.y); Write(value.z); Write(value.w); }
        public void Write(Quaternion value) { Write(value.x); Write(value.y); Write(value.z); Write(value.w); }
        public void Write(Color value) { Write(value.r); Write(value.g); Write(value.b); Write(value.a); }
        public void Write(Color32 value) { Write(value.r); Write(value.g); Write(value.b); Write(value.a); }
        public void Write(NetworkHash128 value) { Write(value.low); Write(value.high); }
        public void Write(NetworkInstanceId value) => WritePackedUInt32(value.Value);
        public void Write(NetworkIdentity value) => Write(value ? value.netId : NetworkInstanceId.Zero);
        public void Write(GameObject value) => Write(NetworkIdentity.Of(value));
        public void Write(Transform value) => Write(value ? value.gameObject : null);
    }
}
