// Stand-in for R2API's LanguageAPI: adds the mod's tokens to the game's Language (no language named: English, which every language falls back to).
using System.Collections.Generic;
using RoR2;

namespace R2API
{
    public static class LanguageAPI
    {
        public static void Add(string key, string value) => Language.AddToken(key, value);
        public static void Add(string key, string value, string language) => Language.AddToken(key, value, language);
        public static void Add(Dictionary<string, string> tokenDictionary) { foreach (var kv in tokenDictionary) Add(kv.Key, kv.Value); }
        public static void Add(Dictionary<string, string> tokenDictionary, string language) { foreach (var kv in tokenDictionary) Add(kv.Key, kv.Value, language); }
    }
}
