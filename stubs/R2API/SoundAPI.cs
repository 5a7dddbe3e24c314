// Stand-in for R2API's SoundAPI: records the sound banks handed to it and gives each an id.
using System.Collections.Generic;

namespace R2API
{
    public static class SoundAPI
    {
        public static class SoundBanks
        {
            public static readonly List<object> Added = new List<object>();
            public static uint Add(byte[] bank) { Added.Add(bank); return (uint)Added.Count; }
            public static uint Add(string path) { Added.Add(path); return (uint)Added.Count; }
        }
    }
}
