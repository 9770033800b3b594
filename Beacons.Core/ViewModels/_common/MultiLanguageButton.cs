/*
 * A command button whose Text is produced by translating a TranslationKey, with optional format
 * parameters, through the language service's current language. Each setter for Key, Parameter,
 * Parameters and InUpperCase re-runs UpdateText, and the controller re-runs it when the language
 * changes. Text raises a change only when the translated string actually differs.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Beacons.Core.ViewModels._common
{
    public class MultiLanguageButton : CommandFrame, IButtonFrame, ICommandFrame
    {
        /// <summary>
        /// Shared by every button. For each key it caches the key with an extra F suffix, or None
        /// when no such key exists, so the enum parse runs once per key.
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

                UpdateText();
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

            // For a key named Save this looks for SaveF. A failed parse is cached as None so the
            // lookup is not repeated.
            if (!Enum.TryParse(_key.ToString() + "F", out TranslationKey key))
            {
                key = TranslationKey.None;
            }

            _femaleKeyMap[_key] = key;

            return key;
        }

        private TranslationKey _femaleKey;

        string _text;
        public string Text
        {
            get => _text;
            private set
            {
                if (_text == value)
                {
                    return;
                }

                _text = value;

                FirePropertyChanged("Text");
            }
        }
        string IButtonFrame.Text
        {
            get => Text;
            // The explicit interface setter lets code holding an IButtonFrame write Text even
            // though the public setter is private. The next UpdateText overwrites whatever was
            // written.
            set => Text = value;
        }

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
                // Setting a single Parameter replaces any earlier Parameters array with a
                // one-element array.
                _params = new[] { value };
                UpdateText();
            }
        }

        public object[] Parameters
        {
            get => _params;
            set
            {
                _params = value;
                UpdateText();
            }
        }

        bool _inUpperCase;

        public bool InUpperCase
        {
            get => _inUpperCase;
            set
            {
                _inUpperCase = value;
                // Re-translates rather than upper-casing the current text, so setting it back to
                // false restores the original casing.
                UpdateText();
            }
        }

        public void LongClick()
        {

        }

        internal void UpdateText()
        {
            // Reads the current language at call time. When InUpperCase is set, ToUpper is applied
            // to the translated result.
            var text = Service<ILanguageService>.GetInstance().CurrentLanguage.Translate(_key, _params);
            Text = InUpperCase ? text.ToUpper() : text;
        }
    }
}
