using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using EnCore.Presentation.Frames;

namespace EnCore.Presentation
{
    public enum FrameState
    {
        Visible,
        Hidden,
        Disabled,
        Loading,
        Warning,
        Shown = Visible,
        Enable = Visible,
        Active = Visible,
    }

    /// <summary> What frames and page view models share: change notification and extension objects. </summary>
    public interface IFrame : INotifyPropertyChanged
    {
        event Action ExtentionsChanged;

        T As<T>() where T : class;

        void ExtendBy<T>(T extension);
    }

    public interface IPageVM : IFrame
    {
    }

    public class PageVM : Frame, IPageVM
    {
    }

    public class ItemVM : Frame
    {
    }

    public interface IButtonFrame : IFrame
    {
        string Text { get; set; }

        FrameState State { get; }
    }

    public interface ITextEditorFrame : IFrame
    {
        string Text { get; }

        bool Active { get; }
    }

    public class MultiStateSwitcher : Frame
    {
        bool? _checked;

        public bool? Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                FirePropertyChanged(nameof(Checked));
            }
        }
    }

    public class SelectorOption<T>
    {
        public SelectorOption(T value, string displayText = null)
        {
            Value = value;
            DisplayText = displayText ?? value?.ToString();
        }

        public T Value { get; }

        public string DisplayText { get; }

        public override bool Equals(object obj) => obj is SelectorOption<T> other && EqualityComparer<T>.Default.Equals(Value, other.Value);

        public override int GetHashCode() => Value == null ? 0 : Value.GetHashCode();
    }

    public enum ItemPositionEnum
    {
        Singular,
        First,
        Middle,
        Last,
        LastAndFirst,
        Center,
    }

    /// <summary> The controller is attached after every other controller of the same binding. </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RunsAfterAllAttribute : Attribute
    {
    }

    /// <summary> The controller is attached before every other controller of the same binding. </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RunsBeforeAllAttribute : Attribute
    {
    }

    /// <summary> A service that may veto a controller for a binding. </summary>
    public interface IControllerFilter
    {
        bool Skip(Type controllerType, Type viewType, Type frameType);
    }

    public interface ITimer : IDisposable
    {
    }

    public interface IBindableCell
    {
        void BindItem(object item, ItemPositionEnum position);

        void Unbind();
    }
}
