/*
 * A text editor frame whose Hint, not its Text, is translated from a TranslationKey with optional
 * format parameters through the current language. Key, Parameter, Parameters and InUpperCase each
 * re-run UpdateHint, and the editor's controller re-runs it on language changes. The text the user
 * enters is left untouched.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using EnCore.Presentation.Validation;
using System;
using System.Collections.Generic;

namespace Beacons.Core.ViewModels._common
{
    public class MultiLanguageTextEditorFrame : TextEditorFrame
    {
        /// <summary>
        /// Static, so every editor shares it. It maps a key to the same key name with F appended,
        /// or to None when that name is not a TranslationKey.
        /// </summary>
        static readonly Dictionary<TranslationKey, TranslationKey> _femaleKeyMap = new Dictionary<TranslationKey, TranslationKey>();

        TranslationKey _key;

        public TranslationKey Key
        {
            get => _key;
            set
            {
                if (_key == value)
                {
                    return;
                }

                _key = value;
                _femaleKey = FindFemaleKey();

                FirePropertyChanged("Key");

                UpdateHint();
            }
        }

        private TranslationKey FindFemaleKey()
        {
            if (_key == TranslationKey.None)
            {
                return TranslationKey.None;
            }

            if (_femaleKeyMap.ContainsKey(_key))
            {
                return _femaleKeyMap[_key];
            }

            // A key named Email, for instance, would look up EmailF. A miss is cached as None so
            // it is never parsed again.
            if (!Enum.TryParse(_key.ToString() + "F", out TranslationKey key))
            {
                key = TranslationKey.None;
            }

            _femaleKeyMap[_key] = key;

            return key;
        }

        private TranslationKey _femaleKey;

        object[] _params;

        public object Parameter
        {
            get
            {
                if (_params != null && _params.Length > 0)
                {
                    return _params[0];
                }
                return null;
            }
            set
            {
                // Wraps the single value in a new one-element array, replacing any existing
                // Parameters.
                _params = new[] { value };
                UpdateHint();
            }
        }

        public object[] Parameters
        {
            get => _params;
            set
            {
                _params = value;
                UpdateHint();
            }
        }

        bool _inUpperCase;

        public bool InUpperCase
        {
            get => _inUpperCase;
            set
            {
                _inUpperCase = value;
                // Regenerates the hint from the translation instead of upper-casing the current
                // hint, so clearing the flag gives back the original casing.
                UpdateHint();
            }
        }

        internal void UpdateHint()
        {
            // The current language is looked up on each call, and the translation is upper-cased
            // first when InUpperCase is true.
            var hint = Service<ILanguageService>.GetInstance().CurrentLanguage.Translate(_key, _params);
            Hint = InUpperCase ? hint.ToUpper() : hint;
        }
    }
}
