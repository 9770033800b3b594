/*
 * Translates a TranslationKey into text through layered fallbacks. Translate first asks the given
 * pack, then the English entry among the language service's supported languages. If both give null
 * or empty, it looks the key up in LanguageSettings.LanguagePacks for the current language, then
 * for English. CurrentLanguage comes from the stored setting, else the system culture's two-letter
 * code, else English. When parameters are present, they are applied with FormatWith.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using Beacons.Core;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;

namespace System
{
    public static class LanguagePackExtentionMessage
    {
        private static ILanguageService _languageService => Service<ILanguageService>.GetInstance();

        public static string Translate(this ILanguagePack self, TranslationKey translationKey, params object[] parameters)
        {
            var message = TranslateFromSessionLanguage(self, translationKey, parameters);

            // An empty translation counts as missing, so it also triggers this fallback. If
            // nothing is found, the original null or empty message is returned.
            if (message.IsNullOrEmpty())
            {
                var languagePacks = LanguageSettings.LanguagePacks;
                var languagePack = languagePacks.FirstOrDefault(pack => pack.LanguageKey == CurrentLanguage);
                if (languagePack == null)
                {
                    languagePack = languagePacks.FirstOrDefault(pack => pack.LanguageKey == LanguageKey.En);
                }

                if (languagePack != null)
                {
                    var key = translationKey;
                    if (languagePack.GetTranslations().TryGetValue(key, out var value))
                    {
                        return parameters?.Length > 0 ? value.FormatWith(parameters) : value;
                    }
                }
            }

            return message;
        }

        private static string TranslateFromSessionLanguage(this ILanguagePack self, TranslationKey translationKey, object[] parameters = null)
        {
            // A key of zero is treated as unset and yields null.
            if (self == null || translationKey == 0)
            {
                return null;
            }

            var key = translationKey;
            if (self.TryGetValue(key, out var value))
            {
                return parameters?.Length > 0 ? value.FormatWith(parameters) : value;
            }

            // The English pack is found by casting a supported-language entry. If that entry is
            // not an ILanguagePack, the cast gives null and the lookup stops.
            var defaultLanguage = _languageService.SupportedLanguages.FirstOrDefault(x => x.Key == LanguageKey.En) as ILanguagePack;
            if (defaultLanguage == null)
            {
                return null;
            }

            if (defaultLanguage.TryGetValue(key, out value))
            {
                return parameters?.Length > 0 ? value.FormatWith(parameters) : value;
            }

            return null;
        }

        public static LanguageKey CurrentLanguage
        {
            get
            {
                LanguageKey result;
                // Parsing ignores case, so "en" and "EN" both give LanguageKey.En.
                if (AppSettings.LanguageKey != null && Enum.TryParse(AppSettings.LanguageKey, true, out result))
                {
                    return result;
                }

                // Used when no setting is stored or the stored one does not parse.
                var ss = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                if (ss != null && Enum.TryParse(ss, true, out result))
                {
                    return result;
                }

                return LanguageKey.En;
            }
        }
    }
}
