/*
 * A translated label that picks its key from a count: ZeroKey for 0, SingleKey for 1 and MultiKey
 * above 1. When the matching key is None, it falls back to MultiKey and then SingleKey. For counts
 * above 1, the count is passed as the translation parameter unless Parameterless is set. Changing
 * any key, the count or Parameterless updates the base label's key or parameters, and the base
 * label re-translates.
 */
using Beacons.Core.Languages;

namespace Beacons.Core.ViewModels._common
{
    public class MultiLanguageNumericLabel : MultiLanguageLabel
    {
        TranslationKey _zeroKey;
        public TranslationKey ZeroKey
        {
            get => _zeroKey;
            set
            {
                if (_zeroKey == value)
                {
                    return;
                }

                _zeroKey = value;

                FirePropertyChanged("ZeroKey");

                UpdateKey();
            }
        }

        TranslationKey _singleKey;
        public TranslationKey SingleKey
        {
            get => _singleKey;
            set
            {
                if (_singleKey == value)
                {
                    return;
                }

                _singleKey = value;

                FirePropertyChanged("SingleKey");

                UpdateKey();
            }
        }

        TranslationKey _multiKey;
        public TranslationKey MultiKey
        {
            get => _multiKey;
            set
            {
                if (_multiKey == value)
                {
                    return;
                }

                _multiKey = value;

                FirePropertyChanged("MultiKey");

                UpdateKey();
            }
        }

        int _value;
        public int Value
        {
            get => _value;
            set
            {
                // Re-assigning the current count fires no Value change. It still sets Parameter to
                // the count and re-selects the key and text.
                if (_value == value)
                {
                    Parameter = value;
                    UpdateKey();
                    UpdateText();

                    return;
                }

                _value = value;

                FirePropertyChanged("Value");

                // Example: Value 5 with Parameterless false passes 5 as the parameter. Value 0 or
                // 1 clears the parameters, so those translations receive none.
                if (_value > 1 && !_parameterless)
                {
                    Parameter = _value;
                }
                else
                {
                    Parameters = null;
                }

                UpdateKey();
                UpdateText();
            }
        }

        bool _parameterless;
        public bool Parameterless
        {
            get => _parameterless;
            set
            {
                if (_parameterless == value)
                {
                    return;
                }

                _parameterless = value;

                FirePropertyChanged("Parameterless");

                // Turning Parameterless off restores the count as parameter only for counts above
                // 1; lower counts keep their cleared parameters.
                if (_parameterless)
                {
                    Parameters = null;
                }
                else
                {
                    if (Value > 1)
                    {
                        Parameter = Value;
                    }
                }
            }
        }

        /// <summary>
        /// Example: Value 0 with ZeroKey None and MultiKey set reaches the last branch and uses
        /// MultiKey. Negative counts always reach that branch. If every key is None, Key is left
        /// unchanged.
        /// </summary>
        void UpdateKey()
        {
            if (Value == 0 && ZeroKey != TranslationKey.None)
            {
                Key = ZeroKey;
            }
            else if (Value == 1 && SingleKey != TranslationKey.None)
            {
                Key = SingleKey;
            }
            else if (Value > 1 && MultiKey != TranslationKey.None)
            {
                Key = MultiKey;
            }
            else
            {
                if (MultiKey != TranslationKey.None)
                {
                    Key = MultiKey;
                }
                else if (SingleKey != TranslationKey.None)
                {
                    Key = SingleKey;
                }
            }
        }
    }
}
