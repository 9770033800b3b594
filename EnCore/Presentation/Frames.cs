/*
 * View-model frames whose properties raise PropertyChanged only when a setter receives a value
 * different from the stored one, through SetProperty or an equivalent check. A Frame's State is
 * derived from a table of named rules: Hide, ShowButDisable, ShowAndEnable and SetHidden add or
 * remove one rule, and the state is then recomputed. The result is Hidden if any rule hides, else
 * Disabled if any rule disables, else Visible. Frames also hold extension objects keyed by type,
 * which ExtendBy replaces or removes and As looks up, with ExtentionsChanged raised after each
 * ExtendBy. The subclasses add text, command, value, list and selector properties on the same
 * notification path.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Collections.ObjectModel;
using global::System.ComponentModel;
using global::System.Linq;
using EnCore.Presentation;

namespace EnCore.Presentation.Frames
{
    /// <summary>
    /// A view-model element. Its visibility is the most restrictive of its rules: each named rule (null is the default one)
    /// is Hidden or Disabled until ShowAndEnable(rule) clears it.
    /// </summary>
    public class Frame : IFrame
    {
        /// <summary>
        /// Rule name to state, with the null default rule stored under the empty string, so Hide()
        /// and Hide("") share one entry; only Hidden and Disabled entries stay, because
        /// ShowAndEnable removes the key.
        /// </summary>
        readonly Dictionary<string, FrameState> _rules = new Dictionary<string, FrameState>();
        readonly Dictionary<Type, object> _extensions = new Dictionary<Type, object>();
        /// <summary>
        /// With no rules the frame starts Visible, which matches what SetRule computes from an
        /// empty table.
        /// </summary>
        FrameState _state = FrameState.Visible;

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action ExtentionsChanged;

        public FrameState State
        {
            get => _state;
            // A subclass may set State directly, but the next SetRule call overwrites that with
            // the value derived from the rules.
            protected set => SetProperty(ref _state, value, nameof(State));
        }

        protected void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private protected void SetProperty<T>(ref T field, T value, string propertyName)
        {
            // The default comparer of T is used: value equality for strings and value types,
            // reference equality for arrays and ObservableCollection. Setting an equal value
            // therefore changes nothing and raises no event.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            FirePropertyChanged(propertyName);
        }

        public void Hide(string rule = null) => SetRule(rule, FrameState.Hidden);

        public void ShowButDisable(string rule = null) => SetRule(rule, FrameState.Disabled);

        public void ShowAndEnable(string rule = null) => SetRule(rule, FrameState.Visible);

        /// <summary>
        /// SetHidden(false, r) removes rule r entirely, so it also clears an earlier
        /// ShowButDisable(r) under the same name.
        /// </summary>
        public void SetHidden(bool hidden, string rule = null)
        {
            if (hidden)
                Hide(rule);
            else
                ShowAndEnable(rule);
        }

        /// <summary>
        /// A Disabled frame still counts as visible; only Hidden makes this false.
        /// </summary>
        public bool IsVisible() => State != FrameState.Hidden;

        public bool IsEnabled() => IsVisible() && State != FrameState.Disabled;

        void SetRule(string rule, FrameState state)
        {
            // The rule change and the recomputation happen under one lock, so concurrent calls
            // cannot derive State from a half-updated table. PropertyChanged for State is raised
            // inside this lock, so handlers run while it is held.
            lock (_rules)
            {
                if (state == FrameState.Visible)
                    _rules.Remove(rule ?? string.Empty);
                else
                    _rules[rule ?? string.Empty] = state;

                // Example: rules {"": Disabled, "net": Hidden} give Hidden. ShowAndEnable("net")
                // leaves {"": Disabled} and gives Disabled. ShowAndEnable() then empties the table
                // and gives Visible.
                State = _rules.Values.Contains(FrameState.Hidden) ? FrameState.Hidden
                    : _rules.Values.Contains(FrameState.Disabled) ? FrameState.Disabled
                    : FrameState.Visible;
            }
        }

        public T As<T>() where T : class
        {
            // First an exact lookup by typeof(T), then the first stored extension assignable to T.
            // If several match, which one is returned depends on the dictionary's enumeration
            // order. Null is returned when none match.
            lock (_extensions)
                return _extensions.TryGetValue(typeof(T), out var extension) ? (T)extension : _extensions.Values.OfType<T>().FirstOrDefault();
        }

        public void ExtendBy<T>(T extension)
        {
            lock (_extensions)
            {
                // The key is the static type argument T, not the runtime type, so
                // ExtendBy<IFoo>(x) is found by As<IFoo>() directly and by As<Foo>() only through
                // the OfType fallback. Passing null removes the entry for T.
                if (extension == null)
                    _extensions.Remove(typeof(T));
                else
                    _extensions[typeof(T)] = extension;
            }
            // Raised outside the lock, and raised even when a null extension removed nothing.
            ExtentionsChanged?.Invoke();
        }
    }

    public interface ITextFrame : IFrame
    {
        string Text { get; }
    }

    public interface ICommandFrame : IFrame
    {
        Action Execute { get; set; }
    }

    public class TextFrame : Frame, ITextFrame
    {
        string _text;

        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value, nameof(Text));
        }
    }

    public class LoadingFrame : Frame
    {
        bool _exists;

        public bool Exists
        {
            get => _exists;
            set => SetProperty(ref _exists, value, nameof(Exists));
        }
    }

    public class IndicatorFrame : LoadingFrame
    {
    }

    public class CommandFrame : Frame, ICommandFrame
    {
        /// <summary>
        /// A plain auto-property: replacing Execute raises no PropertyChanged, so a bound view only
        /// sees the new action if it reads it again.
        /// </summary>
        public Action Execute { get; set; }
    }

    public class ButtonFrame : CommandFrame, IButtonFrame
    {
        string _text;

        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value, nameof(Text));
        }
    }

    public class CheckBoxFrame : MultiStateSwitcher
    {
        string _text;

        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value, nameof(Text));
        }
    }

    public class TextEditorFrame : Frame, ITextEditorFrame
    {
        string _text;
        string _hint;
        bool _active;

        public string Text
        {
            get => _text;
            set
            {
                // DisplayText is derived from Text, so both notifications are raised on every
                // change of Text.
                if (_text == value)
                    return;
                _text = value;
                FirePropertyChanged(nameof(Text));
                FirePropertyChanged(nameof(DisplayText));
            }
        }

        public string Hint
        {
            get => _hint;
            set => SetProperty(ref _hint, value, nameof(Hint));
        }

        /// <summary>
        /// Without GetDisplayText, Text is shown as is. Assigning GetDisplayText raises no
        /// notification, so the displayed text only updates on the next Text change.
        /// </summary>
        public string DisplayText => GetDisplayText != null ? GetDisplayText(Text) : Text;

        public Func<string, string> GetDisplayText { get; set; }

        /// <summary> The focus state, set by the view binder. </summary>
        public bool Active
        {
            get => _active;
            set => SetProperty(ref _active, value, nameof(Active));
        }
    }

    public class ValueFrame<T> : Frame
    {
        T _value;

        public T Value
        {
            get => _value;
            set => SetProperty(ref _value, value, nameof(Value));
        }

        public Func<T, string> ValueToString { get; set; }
    }

    public class Property<T> : ValueFrame<T>
    {
    }

    public class ListFrame<T> : Frame
    {
        ObservableCollection<T> _dataSource = new ObservableCollection<T>();
        T[] _selectedItems = new T[0];

        public ObservableCollection<T> DataSource
        {
            get => _dataSource;
            set
            {
                // The collection is compared by reference: assigning a different collection raises
                // DataSource, while changes to the items are reported only by the collection's own
                // CollectionChanged.
                if (ReferenceEquals(_dataSource, value))
                    return;
                _dataSource = value;
                FirePropertyChanged(nameof(DataSource));
            }
        }

        public Action<T> ItemClick { get; set; }

        public Func<T, string> GetItemCategory { get; set; }

        public Func<T, string> GetItemStyleType { get; set; }

        public T[] SelectedItems
        {
            get => _selectedItems;
            // Null is stored as an empty array. Arrays compare by reference, so assigning a new
            // array with the same items still raises SelectedItems.
            set => SetProperty(ref _selectedItems, value ?? new T[0], nameof(SelectedItems));
        }
    }

    public class SelectorFrame<T> : Frame
    {
        ObservableCollection<SelectorOption<T>> _items = new ObservableCollection<SelectorOption<T>>();
        /// <summary>
        /// Starts at -1, outside the index range of any item. The setter does not check the index
        /// against Items.
        /// </summary>
        int _selectedItemIndex = -1;

        public ObservableCollection<SelectorOption<T>> Items
        {
            get => _items;
            // Compared by reference like DataSource, so only assigning another collection raises
            // Items.
            set => SetProperty(ref _items, value, nameof(Items));
        }

        public int SelectedItemIndex
        {
            get => _selectedItemIndex;
            set => SetProperty(ref _selectedItemIndex, value, nameof(SelectedItemIndex));
        }
    }
}
