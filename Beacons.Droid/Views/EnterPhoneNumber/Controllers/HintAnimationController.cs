/*
 * Keeps the floating hint of the phone field either raised above it or lowered inside it, and
 * colours its underline according to focus. Bind copies the phone frame's display text into the
 * field, places the hint, and subscribes to focus changes and to the frame's Text and Hint
 * properties. Text changes snap the hint into place with zero-duration animations, while focus
 * changes play the normal animations. Unbind clears the stored hint state and removes the focus
 * handler.
 */
using System;
using System.Collections.Generic;

using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using AndroidX.Core.Content;
using Beacons.Core.Extentions;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using Beacons.Droid.Views.EnterPhoneNumber;
using EnCore.Presentation;
using EnCore.Presentation.BindingTypes;

namespace Beacons.Droid.Views.EnterPhoneNumber.Controllers
{
    public class HintAnimationController : BindingController<EnterPhoneNumberActivity, EnterPhoneNumberPageVM>
    {
        /// <summary>
        /// Last position InitMoveHint applied to each hint: true when raised, false when lowered. A
        /// missing entry counts as lowered.
        /// </summary>
        Dictionary<Android.Widget.TextView, bool> _hintStates = new Dictionary<Android.Widget.TextView, bool>();

        protected override void Bind()
        {
            // Text is set before UpdateHintsPositions so the initial hint position reflects it. A
            // null display text becomes an empty string.
            View.PhoneTextField.Text = Frame.Phone.DisplayText ?? string.Empty;

            UpdateHintsPositions();

            View.PhoneTextField.FocusChange += View_PhoneTextField_FocusChange;


            SubscribeOnPropertyChanged(Frame.Phone, nameof(Frame.Phone.Text), UpdateHintsPositions);

            SubscribeOnPropertyChanged(Frame.Phone, nameof(Frame.Phone.Hint), UpdateHints);

            UpdateHints();
        }

        void UpdateHints()
        {
            View.PhoneTextFieldHint.Text = Frame.Phone.Hint;
        }

        void View_PhoneTextField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.PhoneTextFieldUnderline, e.HasFocus);

            MoveHint(Resource.Id.PhoneTextField, Resource.Id.PhoneTextFieldHint, e.HasFocus);
        }

        /// <summary>
        /// Animates only when the field is empty, because a filled field's hint stays raised
        /// whatever the focus. This path does not update _hintStates.
        /// </summary>
        void MoveHint(int textFieldId, int hintId, bool hasFocus)
        {
            if (!View.FindViewById<Android.Widget.TextView>(textFieldId).Text.IsNullOrEmpty()) return;

            var hint = View.FindViewById(hintId);
            var animation = AnimationUtils.LoadAnimation(View,
                hasFocus
                    ? Resource.Animation.moveHintUp
                    : Resource.Animation.moveHintDown);
            hint.StartAnimation(animation);
        }

        void UpdateHintsPositions()
        {
            InitMoveHint(View.PhoneTextField, View.PhoneTextFieldHint);
        }

        /// <summary>
        /// The hint should be raised when the field has text or focus. If that matches the stored
        /// state, nothing happens. Otherwise the new state is stored and the hint jumps there at
        /// once, because the animation duration is set to 0. Example: the stored state is false and
        /// the text becomes "5", so the hint moves up and true is stored.
        /// </summary>
        void InitMoveHint(AndroidX.AppCompat.Widget.AppCompatEditText textField, Android.Widget.TextView hint)
        {
            bool hintState = _hintStates.GetOrAdd(hint, (key) => false);
            bool isTextFilled = !textField.Text.IsNullOrEmpty()|| textField.IsFocused;
            if (isTextFilled == hintState)
                return;
            _hintStates[hint] = isTextFilled;

           
            if (isTextFilled)
            {
                var animation = AnimationUtils.LoadAnimation(View, Resource.Animation.moveHintUp);
                animation.Duration = 0;
                hint.StartAnimation(animation);
            }
            else
            {
                var animation = AnimationUtils.LoadAnimation(View, Resource.Animation.moveHintDown);
                animation.Duration = 0;
                hint.StartAnimation(animation);
            }
        }
       
        /// <summary>
        /// An invalid field takes the invalid colour. Otherwise a focused field takes the active
        /// colour and an unfocused one takes white. The only caller here never passes
        /// isInvalidField. Any exception during the lookup or colouring is swallowed.
        /// </summary>
        void UpdateUnderline(int underlineId, bool hasFocus, bool isInvalidField = false)
        {
            try
            {
                var underline = View.FindViewById(underlineId);

                int underlineColorId;
                if (isInvalidField)
                {
                    underlineColorId = Resource.Color.invalidTextFieldColor;
                }
                else
                {
                    underlineColorId = hasFocus ? Resource.Color.activeTextFieldColor : Resource.Color.color_white;
                }
                var underlineColor = new Color(ContextCompat.GetColor(View.BaseContext, underlineColorId));
                underline.Background = new ColorDrawable(underlineColor);
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Clearing the state means a later Bind starts with every hint treated as lowered.
        /// </summary>
        protected override void Unbind()
        {
            _hintStates.Clear();
            View.PhoneTextField.FocusChange -= View_PhoneTextField_FocusChange;
            base.Unbind();
        }
    }
}
