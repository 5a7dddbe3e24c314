// Stand-in for UnityEngine's Input and KeyCode: keys come from the host's held set.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        Alpha1 = 49,
        At = 64,
        A = 97,
        G = 103,
        H = 104,
        I = 105,
        N = 110,
        T = 116,
        LeftControl = 306
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
    }
}
