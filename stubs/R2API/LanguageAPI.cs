// Stand-in for R2API's LanguageAPI: keeps the tokens the mod adds, per language, where the game's Language reads them.
using System.Collections.Generic;

namespace R2API
{
    public static class LanguageAPI
    {
        public const string Generic = "generic";
        public static readonly Dictionary<string, Dictionary<string, string>> Tokens = new Dictionary<string, Dictionary<string, string>>();

        public static void Add(string key, string value) => Add(key, value, Generic);
        public static void Add(string key, string value, string language)
        {
            if (key == null) return;
            if (!Tokens.TryGetValue(language ?? Generic, out var table)) Tokens[language ?? Generic] = table = new Dictionary<string, string>();
            table[key] = value;
        }
        public static void Add(Dictionary<string, string> tokenDictionary) { foreach (var kv in tokenDictionary) Add(kv.Key, kv.Value); }
        public static void Add(Dictionary<string, string> tokenDictionary, string language) { foreach (var kv in tokenDictionary) Add(kv.Key, kv.Value, language); }

        // The lookup the game's Language uses: the given language first, then the generic table.
        public static bool TryGetString(string token, string language, out string text)
        {
            text = null;
            return token != null && ((language != null && Tokens.TryGetValue(language, out var t) && t.TryGetValue(token, out text))
                || (Tokens.TryGetValue(Generic, out var g) && g.TryGetValue(token, out text)));
        }
    }
}
