// Stand-in for UNet's NetworkHash128: a 128-bit asset id.
using System;

namespace UnityEngine.Networking
{
    [Serializable]
    public struct NetworkHash128
    {
        public ulong low, high;
        public bool IsValid() => low != 0 || high != 0;
        public void Reset() { low = high = 0; }
        public static NetworkHash128 Parse(string text)
        {
            text = (text ?? "").PadRight(32, '0');
            return new NetworkHash128 { low = Convert.ToUInt64(text.Substring(0, 16), 16), high = Convert.ToUInt64(text.Substring(16, 16), 16) };
        }
        public override string ToString() => low.ToString("x16") + high.ToString("x16");
    }
}
