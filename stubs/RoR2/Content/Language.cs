// Stand-in for RoR2's Language: returns the text of the tokens added (R2API's LanguageAPI adds them here).
using System.Collections.Generic;

namespace RoR2
{
    public class Language
    {
        static readonly Dictionary<string, Language> languages = new Dictionary<string, Language>();
        readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public readonly string name;
        Language(string name) { this.name = name; }

        public static Language english => Find("en");
        public static string currentLanguageName = "en";
        public static Language currentLanguage => Find(currentLanguageName);

        static Language Find(string languageName) { languageName = languageName ?? "en"; if (!languages.TryGetValue(languageName, out var l)) languages[languageName] = l = new Language(languageName); return l; }

        // The host's store of tokens: LanguageAPI.Add writes here.
        public static void AddToken(string token, string text) => AddToken(token, text, "en");
        public static void AddToken(string token, string text, string language) { if (token != null) Find(language).strings[token] = text; }

        public string GetLocalizedStringByToken(string token)
        {
            if (token == null) return null;
            if (strings.TryGetValue(token, out var s)) return s;
            if (this != english && english.strings.TryGetValue(token, out s)) return s;
            return token;
        }
        public string GetLocalizedFormattedStringByToken(string token, params object[] args) => string.Format(GetLocalizedStringByToken(token), args);

        public static string GetString(string token) => currentLanguage.GetLocalizedStringByToken(token);
        public static string GetStringFormatted(string token, params object[] args) => currentLanguage.GetLocalizedFormattedStringByToken(token, args);
    }
}
