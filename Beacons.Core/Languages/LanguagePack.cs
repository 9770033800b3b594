/*
 * Holds one language's translated strings keyed by camelCase names and looks them up by
 * TranslationKey enum value. The indexer on first read turns each string key into PascalCase,
 * parses it into the enum and caches the result, while GetTranslations does the same conversion
 * afresh on each call.
 */
using System;
using System.Collections.Generic;

namespace Beacons.Core.Languages
{
    public class LanguagePack
    {
        public LanguageKey LanguageKey { get; set; }
        public string LanguageName { get; set; }
        public Dictionary<string, string> Strings { get; set; }

        private Dictionary<TranslationKey, string> Translations { get; set; }

        /// <summary>
        /// The getter builds the cache only once, when Translations is still null and Strings has
        /// entries, and keys that don't parse as a TranslationKey name are skipped. The setter
        /// writes back in camelCase, so a key printing as SaveButton is stored as "saveButton".
        /// </summary>
        public string this[TranslationKey key]
        {
            get
            {
                if (Translations == null && Strings.Count > 0)
                {
                    Translations = new Dictionary<TranslationKey, string>();
                    foreach (var kvp in Strings)
                    {
                        if (Enum.TryParse(ToUpperCase(kvp.Key), out TranslationKey enumKey))
                        {
                            Translations[enumKey] = kvp.Value;
                        }
                    }
                }
                return Translations[key];
            }
            protected set
            {
                Strings[ToCamelCase(key.ToString())] = value;
            }
        }

        /// <summary>
        /// Lowercases only the first character; strings not starting with an uppercase letter come
        /// back unchanged.
        /// </summary>
        private string ToCamelCase(string s)
        {
            if (string.IsNullOrEmpty(s) || !Char.IsUpper(s[0]))
            {
                return s;
            }
            else
            {
                char[] chars = s.ToCharArray();
                char val = Char.ToLowerInvariant(chars[0]);
                chars[0] = val;
                return new string(chars);
            }
        }
        private string ToUpperCase(string s)
        {
            if (string.IsNullOrEmpty(s) || !Char.IsLower(s[0]))
            {
                return s;
            }
            else
            {
                char[] chars = s.ToCharArray();
                char val = Char.ToUpperInvariant(chars[0]);
                chars[0] = val;
                return new string(chars);
            }
        }

        /// <summary>
        /// Builds a new dictionary on every call instead of using the indexer's cache.
        /// </summary>
        public Dictionary<TranslationKey, string> GetTranslations()
        {
            var translations = new Dictionary<TranslationKey, string>();
            foreach (var kvp in Strings)
            {
                if (Enum.TryParse(ToUpperCase(kvp.Key), out TranslationKey enumKey))
                {
                    translations[enumKey] = kvp.Value;
                }
            }
            return translations;
        }

    }

}
