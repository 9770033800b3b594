/*
 * The default Android binding controllers, each joining one kind of view to one kind of frame.
 * Most Bind methods subscribe to the frame properties they show, push the current state into the
 * view once, and re-run Update through RunOnUIThread when a watched property changes.
 * Subscriptions made with SubscribeOnPropertyChanged are undone by the base Unbind. Controllers
 * that hook view events remove them in their own Unbind before calling the base.
 */
using System;
using System.Reflection;
using Android.Text;
using Android.Views;
using Android.Widget;
using EnCore.Presentation.Frames;

namespace EnCore.Presentation.Bindings
{
    /// <summary>
    /// Any view: shown while its frame is visible (an indicator also while it Exists), enabled while the frame is enabled.
    /// A visibility injected with InjectManualControlledVisibility replaces the default one.
    /// </summary>
    public class ViewWithFrameBinder : BindingController<View, Frame>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame, name =>
            {
                // Only State and Exists changes trigger an update. Exists is watched on every
                // frame, but Update judges only a LoadingFrame by it.
                if (name == nameof(Frame.State) || name == nameof(LoadingFrame.Exists))
                    RunOnUIThread(Update);
            });
            Update();
        }

        void Update()
        {
            // Example: a LoadingFrame that IsVisible() but has Exists false gives visible false.
            // With Exists true, visible follows IsVisible().
            var visible = Frame.IsVisible() && !(Frame is LoadingFrame indicator && !indicator.Exists);
            var manual = Frame.As<ManualVisibility>();
            // With a ManualVisibility attached, the callback decides how to show or hide the view
            // and Visibility is left alone. Enabled is set in both branches.
            if (manual != null)
                manual.Apply(View, visible);
            else
                View.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            View.Enabled = Frame.IsEnabled();
        }
    }

    public class TextViewWithTextFrameBinder : BindingController<TextView, ITextFrame>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame, nameof(Frame.Text), () => RunOnUIThread(Update));
            Update();
        }

        void Update() => View.Text = Frame.Text;
    }

    /// <summary> A TextView showing a ValueFrame&lt;T&gt;: its ValueToString(Value), or Value.ToString(). </summary>
    public class TextViewWithValueFrameBinder : BindingController<TextView, Frame>
    {
        /// <summary>
        /// Resolved once in Bind from the closed ValueFrame&lt;T&gt; base type, because this binder
        /// is registered for any Frame and T is not known at compile time.
        /// </summary>
        PropertyInfo _value;
        PropertyInfo _valueToString;

        protected override void Bind()
        {
            var type = Frame.GetType();
            // Walks up the base types to the closed generic ValueFrame. For a class Price :
            // ValueFrame<decimal>, the loop stops at ValueFrame<decimal>.
            while (type != null && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ValueFrame<>)))
                type = type.BaseType;
            // A frame that is not a ValueFrame gets no subscription, and the TextView's text is
            // left as it was.
            if (type == null)
                return;
            _value = type.GetProperty(nameof(ValueFrame<object>.Value));
            _valueToString = type.GetProperty(nameof(ValueFrame<object>.ValueToString));
            // Only Value is watched, so a change of ValueToString alone does not refresh the text.
            SubscribeOnPropertyChanged(Frame, nameof(ValueFrame<object>.Value), () => RunOnUIThread(Update));
            Update();
        }

        void Update()
        {
            var value = _value.GetValue(Frame);
            var valueToString = _valueToString.GetValue(Frame) as Delegate;
            // DynamicInvoke passes the boxed value to the formatter. Without a formatter, a null
            // value gives null text.
            View.Text = valueToString != null ? (string)valueToString.DynamicInvoke(value) : value?.ToString();
        }
    }

    public class ButtonWithButtonFrameBinder : BindingController<Button, IButtonFrame>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame, nameof(Frame.Text), () => RunOnUIThread(Update));
            Update();
        }

        void Update() => View.Text = Frame.Text;
    }

    /// <summary> A click on the view executes the command while the command is enabled. </summary>
    public class ViewWithCommandFrameBinder : BindingController<View, ICommandFrame>
    {
        protected override void Bind()
        {
            View.Click += OnClick;
        }

        void OnClick(object sender, EventArgs e)
        {
            // Frame is typed as ICommandFrame, so the enabled check applies only when it is also a
            // Frame. Any other frame executes whenever Execute is set.
            if (Frame is Frames.Frame frame && !frame.IsEnabled())
                return;
            // Execute is read at click time, so a command assigned after binding is still picked
            // up.
            Frame.Execute?.Invoke();
        }

        protected override void Unbind()
        {
            View.Click -= OnClick;
            base.Unbind();
        }
    }

    /// <summary> Two-way Text, the Hint, and Active while the editor has the focus. </summary>
    public class EditTextWithTextEditorFrameBinder : BindingController<EditText, TextEditorFrame>
    {
        /// <summary>
        /// Set while Update writes the frame's text, so OnTextChanged does not write that same text
        /// back to the frame.
        /// </summary>
        bool _updating;

        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame, name =>
            {
                if (name == nameof(Frame.Text) || name == nameof(Frame.Hint))
                    RunOnUIThread(Update);
            });
            View.TextChanged += OnTextChanged;
            View.FocusChange += OnFocusChange;
            Update();
        }

        void Update()
        {
            View.Hint = Frame.Hint;
            // Null frame text compares as empty. Matching text skips the assignment and the
            // TextChanged event it would raise.
            if (View.Text == (Frame.Text ?? string.Empty))
                return;
            _updating = true;
            View.Text = Frame.Text;
            _updating = false;
        }

        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // A binder that shows DisplayText (a combobox) must not write it back
            if (!_updating && View.Text != Frame.DisplayText)
                Frame.Text = View.Text;
        }

        /// <summary>
        /// Frame.Active follows both gaining and losing focus.
        /// </summary>
        void OnFocusChange(object sender, global::Android.Views.View.FocusChangeEventArgs e) => Frame.Active = e.HasFocus;

        protected override void Unbind()
        {
            // View event handlers are removed before base.Unbind detaches the property
            // subscriptions.
            View.TextChanged -= OnTextChanged;
            View.FocusChange -= OnFocusChange;
            base.Unbind();
        }
    }
}
