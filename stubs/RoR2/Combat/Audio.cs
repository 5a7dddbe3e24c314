// Stand-in for RoR2's sound types and Wwise's AkSoundEngine: sounds are named and numbered, none is played.
using System.Collections.Generic;
using RoR2.Audio;
using UnityEngine;

namespace RoR2.Audio
{
    public enum NetworkSoundEventIndex { Invalid = -1 }
}

namespace RoR2
{
    public class NetworkSoundEventDef : ScriptableObject
    {
        static int count;
        public NetworkSoundEventIndex index = (NetworkSoundEventIndex)count++;
        public uint akId;
        public string eventName;
    }
}

public static class AkSoundEngine
{
    public static readonly List<string> posted = new List<string>();
    // The sounds posted and not yet stopped, by playing id.
    public static readonly Dictionary<uint, string> playing = new Dictionary<uint, string>();
    static uint lastPlayingId;
    public static uint PostEvent(string eventName, GameObject gameObject) { posted.Add(eventName); playing[++lastPlayingId] = eventName; return lastPlayingId; }
    public static uint GetIDFromString(string name) { unchecked { uint h = 2166136261; foreach (char c in (name ?? "").ToLowerInvariant()) h = (h ^ c) * 16777619; return h; } }
    public static void SetRTPCValueByPlayingID(string name, float value, uint playingId) { }
    public static void StopPlayingID(uint playingId) { playing.Remove(playingId); }
}
