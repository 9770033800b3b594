/*
 * Creates one Language from each pack in LanguageSettings.LanguagePacks and keeps them as a
 * read-only list. It then chooses a starting language from the saved AppSettings.LanguageKey or
 * from the current culture, falling back to En and then to the first supported language.
 * ChangeCurrentLanguage replaces the current language, saves its key, sets the default thread
 * culture and raises CurrentLanguageChanged. The current language also acts as the translation
 * dictionary exposed through ILanguagePack.
 */
using Beacons.Core.Languages;
using EnCore.SystemExtentions.Domain;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Beacons.Core.Servicies.Implementation
{
    public class LanguageService : ILanguageService
    {
        private Language _currentLanguage;
        private IReadOnlyCollection<ILanguage> _supportedLanguages;

        public LanguageService()
        {
            var langs = new List<ILanguage>();
            foreach (var pack in LanguageSettings.LanguagePacks) langs.Add(new Language(pack));

            _supportedLanguages = new ReadOnlyCollection<ILanguage>(langs);

            InitLanguages();
        }

        public ILanguagePack CurrentLanguage => _currentLanguage;
        public IReadOnlyCollection<ILanguage> SupportedLanguages => _supportedLanguages;
        
        public event System.Action CurrentLanguageChanged;

        public async Task ChangeCurrentLanguage(ILanguage newLanguage)
        {
            await Task.Delay(10);

            // A Language from this service is used as it is; any other ILanguage is matched by
            // Key, and an unknown key returns early without changing anything or raising the
            // event.
            if (newLanguage is Language)
            {
                _currentLanguage = newLanguage as Language;
            }
            else
            {
                var selectedLang = SupportedLanguages.FirstOrDefault(x => x.Key == newLanguage.Key);
                if (selectedLang == null) return;

                _currentLanguage = selectedLang as Language;
            }

            AppSettings.LanguageKey = _currentLanguage.Key.ToString();
            // The culture name comes from the enum name, so LanguageKey.En gives
            // CultureInfo("En").
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(_currentLanguage.Key.ToString());
            CurrentLanguageChanged?.Invoke();
        }

        private void InitLanguages()
        {
            var langKey = AppSettings.LanguageKey ?? CultureInfo.CurrentCulture.Name;

            // Only the two-letter prefix is kept, so "en-US" becomes "en", which parses
            // case-insensitively to LanguageKey.En.
            if (langKey.Length > 2) langKey = langKey.Substring(0, 2);

            if (!System.Enum.TryParse(langKey, true, out LanguageKey key))
                key = LanguageKey.En;

            var language = SupportedLanguages.FirstOrDefault(x => x.Key == key);

            // A key can parse but have no pack, so try En and then whatever comes first.
            if (language == null)
            {
                key = LanguageKey.En;
                language = SupportedLanguages.FirstOrDefault(x => x.Key == key);
                if (language == null)
                    language = SupportedLanguages.FirstOrDefault();
            }

            _currentLanguage = language as Language;
            // Saves the key that was resolved, so later starts read it instead of the culture.
            AppSettings.LanguageKey = _currentLanguage.Key.ToString();
            CurrentLanguageChanged?.Invoke();
        }

        /// <summary>
        /// A translation table built from the pack, with its key and display name; the explicit
        /// members pass read-only dictionary calls on to the base.
        /// </summary>
        private class Language : ReadonlyDictionary<TranslationKey, string>, ILanguagePack
        {
            public Language(LanguagePack data) : base(data.GetTranslations())
            {
                Key = data.LanguageKey;
                Name = data.LanguageName;
            }

            public LanguageKey Key { get; }
            
            public string Name { get; }

            IEnumerable<TranslationKey> IReadOnlyDictionary<TranslationKey, string>.Keys => base.Keys;

            IEnumerable<string> IReadOnlyDictionary<TranslationKey, string>.Values => base.Values;

            string IReadOnlyDictionary<TranslationKey, string>.this[TranslationKey key] => base[key];
        }
    }
}
