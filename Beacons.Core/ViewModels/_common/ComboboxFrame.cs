/*
 * A text editor frame that keeps its Text in step with a selected index into a list of
 * value/description options. Setting SelectedValueIndex clamps the index and writes the chosen
 * option's Value into Text. Any change to Text or Options comes back through the frame's own
 * PropertyChanged event and is resolved to a matching index. What is shown is the selected
 * option's Description, or null when nothing is selected.
 */
using Beacons.Core.ViewModels._common;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Beacons.Core.ViewModels._common
{
    public class ComboboxFrame : EnCore.Presentation.Frames.TextEditorFrame
    {
        public ComboboxFrame()
        {
            // The frame subscribes to its own event, so every FirePropertyChanged raised inside
            // the setters below re-enters OnPropertyChanged.
            GetDisplayText = DefaultGetDisplayText;
            PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Setting SelectedValueIndex assigns Text, which arrives here again. That re-entry
            // stops because the current index already matches the new Text.
            if (e.PropertyName == "Text" || e.PropertyName == "Options")
            {
                if (_options == null)
                {
                    // With no options, any text is cleared.
                    Text = null;
                }
                else
                {
                    if (Text == null)
                    {
                        SelectedValueIndex = -1;
                    }
                    else
                    {
                        // A search runs only when the current index is out of range or its option
                        // no longer matches Text by value or description. An already matching
                        // selection is therefore kept, even if an earlier option would also match.
                        if (SelectedValueIndex < 0 || SelectedValueIndex >= _options.Count
                            || (_options[SelectedValueIndex].Value != Text && _options[SelectedValueIndex].Description != Text))
                        {
                            var index = -1;

                            for (var i = 0; i < _options.Count; i++)
                            {
                                if (_options[i].Value == Text || _options[i].Description == Text)
                                {
                                    index = i;
                                    break;
                                }
                            }

                            // When Text matches no option, the field is reset directly rather than
                            // through the SelectedValueIndex setter, so the typed Text is kept
                            // instead of being cleared.
                            if (index < 0 && _selectedValueIndex >= 0)
                            {
                                _selectedValueIndex = -1;
                                FirePropertyChanged("SelectedValueIndex");
                            }
                            else
                            {
                                SelectedValueIndex = index;
                            }
                        }
                    }
                }
            }
        }

        private string DefaultGetDisplayText(string text)
        {
            if (_selectedValueIndex < 0)
            {
                return null;
            }

            // Relies on the index being inside Options; the Options setter resets it to -1 when a
            // new list is null or too short for it.
            return _options[_selectedValueIndex].Description;
        }

        ObservableCollection<ComboboxOption> _options;

        public ObservableCollection<ComboboxOption> Options
        {
            get => _options;
            set
            {
                if (ReferenceEquals(_options, value))
                {
                    return;
                }

                _options = value;
                FirePropertyChanged("Options");

                if (_options == null || _selectedValueIndex >= _options.Count)
                {
                    _selectedValueIndex = -1;
                    FirePropertyChanged("SelectedValueIndex");
                }
            }
        }

        int _selectedValueIndex = -1;

        public int SelectedValueIndex
        {
            get => _selectedValueIndex;
            set
            {
                // While there are no options, the assignment is ignored and the index keeps its
                // current value.
                if (_options == null)
                {
                    return;
                }

                // Clamps into range: with 3 options, a value of 7 becomes 2, and any negative
                // value becomes -1.
                if (value > _options.Count - 1)
                {
                    value = _options.Count - 1;
                }

                if (value < 0)
                {
                    value = -1;
                }

                if (_selectedValueIndex == value)
                    return;

                _selectedValueIndex = value;
                FirePropertyChanged("SelectedValueIndex");

                // A cleared selection clears Text; otherwise Text takes the option's Value, not
                // its Description.
                if (_selectedValueIndex < 0)
                {
                    Text = null;
                    return;
                }

                Text = _options[_selectedValueIndex].Value;
            }
        }
    }

    public class ComboboxOption
    {
        /// <summary>
        /// An option whose Value is written into Text and whose Description is displayed; typing
        /// either one into Text selects the option.
        /// </summary>
        public ComboboxOption(string value, string decription)
        {
            Value = value;
            Description = decription;
        }

        public string Value { get; private set; }
        public string Description { get; private set; }
    }
}
