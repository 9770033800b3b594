/*
 * Keeps the email field's floating hint and its underline in step with the field's focus and text.
 * Bind copies the frame's display text into the field, places the hint without animation, then
 * listens to focus changes and to the frame's Text and Hint properties. A focus change animates
 * the hint and recolours the underline, while a text change re-places the hint instantly. Unbind
 * clears the stored hint positions and removes the focus handler.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using Beacons.Core.ViewModels.EnterEmailPage;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;
using System.Collections.Generic;

namespace Beacons.Droid.Views.EnterEmail.Controllers
{
    public class HintAnimationController : BindingController<EnterEmailActivity, EnterEmailPageVM>
    {
        /// <summary>
        /// Holds one entry per hint: true once the hint has been moved up, and false, the default,
        /// while it is down.
        /// </summary>
        private Dictionary<TextView, bool> _hintStates = new Dictionary<TextView, bool>();

        protected override void Bind()
        {
            // The text is set before the first placement so that a pre-filled email puts the hint
            // up at once. A null DisplayText becomes an empty field.
            View.EmailTextField.Text = ((TextEditorFrame)Frame.Email).DisplayText ?? string.Empty;

            UpdateHintsPositions();

            View.EmailTextField.FocusChange += View_EmailTextField_FocusChange;

            SubscribeOnPropertyChanged(Frame.Email, "Text", UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.Email, "Hint", UpdateHints);

            UpdateHints();
        }

        private void View_EmailTextField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.email_field_underline, e.HasFocus);

            MoveHint(Resource.Id.email_field, Resource.Id.email_field_hint, e.HasFocus);
        }

        private void UpdateHints()
        {
            View.EmailTextFieldHint.Text = ((TextEditorFrame)Frame.Email).Hint;
        }

        private void MoveHint(int textFieldId, int hintId, bool hasFocus)
        {
            // A field that holds text keeps its hint up, so a focus change only moves the hint of
            // an empty field.
            if (!View.FindViewById<TextView>(textFieldId).Text.IsNullOrEmpty())
                return;

            View hint = View.FindViewById<View>(hintId);

            Animation animation = AnimationUtils.LoadAnimation(View, hasFocus ? Resource.Animation.move_hint_up : Resource.Animation.move_hint_down);

            hint.StartAnimation(animation);
        }

        private void UpdateHintsPositions()
        {
            InitMoveHint(View.EmailTextField, View.EmailTextFieldHint);
        }

        private void InitMoveHint(AppCompatEditText textField, TextView hint)
        {
            bool prevState = _hintStates.GetOrAdd(hint, key => false);
            // The hint belongs up when the field has text or focus. Example: an empty, unfocused
            // field gives false, which matches the default, so nothing runs. Typing "a" gives
            // true, which differs, so true is stored and a zero-duration animation puts the hint
            // at its up position with no visible motion.
            bool state = !textField.Text.IsNullOrEmpty() || textField.IsFocused;

            if (state == prevState)
                return;

            _hintStates[hint] = state;

            Animation animation;

            if (state)
            {
                animation = AnimationUtils.LoadAnimation(View, Resource.Animation.move_hint_up);
                animation.Duration = 0;
                hint.StartAnimation(animation);
            }
            else
            {
                animation = AnimationUtils.LoadAnimation(View, Resource.Animation.move_hint_down);
                animation.Duration = 0;
                hint.StartAnimation(animation);
            }
        }

        private void UpdateUnderline(int underlineId, bool hasFocus, bool isInvalidField = false)
        {
            // Any failure in the view lookup or the colour resolution is dropped, and the
            // underline keeps its old colour.
            try
            {
                View underline = View.FindViewById<View>(underlineId);

                int colorResource;

                // Red takes priority over focus when isInvalidField is set. The only caller, the
                // focus handler, passes the default false.
                if (isInvalidField)
                    colorResource = Resource.Color.red;
                else
                    colorResource = hasFocus ? Resource.Color.hint_foreground : Resource.Color.def;

                Color color = new Color(ContextCompat.GetColor(View.BaseContext, colorResource));
                underline.Background = new ColorDrawable(color);
            }
            catch (Exception) {}
        }

        protected override void Unbind()
        {
            // Clearing the states lets the next Bind start every hint from the down state.
            // Removing the handler keeps a rebind from attaching it twice.
            _hintStates.Clear();

            View.EmailTextField.FocusChange -= View_EmailTextField_FocusChange;


            base.Unbind();
        }
    }
}
