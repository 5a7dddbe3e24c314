// Stand-in for UNet's NetworkWriter: writes values to a little-endian byte buffer.
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class NetworkWriter
    {
        private readonly MemoryStream stream;
        private readonly BinaryWriter writer;

        public NetworkWriter() { stream = new MemoryStream(); writer = new BinaryWriter(stream, Encoding.UTF8); }

        public byte[] ToArray() => stream.ToArray();

        public void Write(bool value) => writer.Write(value);
        public void Write(ushort value) => writer.Write(value);
        public void Write(int value) => writer.Write(value);
        public void Write(float value) => writer.Write(value);

        public void Write(string value)
        {
            if (value == null) { Write((ushort)0); return; }
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            Write((ushort)bytes.Length);
            writer.Write(bytes);
        }

        public void WritePackedUInt32(uint value) => WritePackedUInt64(value);
        /// <summary>
        /// 300 is written as 0xAC then 0x02: each byte holds the low seven bits, with the high bit
        /// set while more remain. UNet packs values in a different byte format.
        /// </summary>
        public void WritePackedUInt64(ulong value)
        {
            do
            {
                byte b = (byte)(value & 0x7F);
                value >>= 7;
                writer.Write(value != 0 ? (byte)(b | 0x80) : b);
            } while (value != 0);
        }

        public void Write(Vector3 value) { Write(value.x); Write(value.y); Write(value.z); }
        public void Write(Quaternion value) { Write(value.x); Write(value.y); Write(value.z); Write(value.w); }
        public void Write(NetworkInstanceId value) => WritePackedUInt32(value.Value);
        public void Write(NetworkIdentity value) => Write(value ? value.netId : NetworkInstanceId.Zero);
        public void Write(GameObject value) => Write(NetworkIdentity.Of(value));
    }
}
