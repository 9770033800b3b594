/*
 * Keeps the floating hint of the phone search field in step with its text and focus, and recolors
 * the field's underline when focus changes. Bind copies the phone display text into the field,
 * snaps the hint into place, then attaches the focus handler and subscribes to Text and Hint
 * changes; Unbind detaches the handler and clears the remembered hint state held in _hintStates.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views.Animations;
using AndroidX.AppCompat.Widget;
using Beacons.Core.ViewModels.SelectAppointmentCustomerPage;
using EnCore.Presentation;
using AndroidX.Core.Content;

namespace Beacons.Droid.Views.SelectAppointmentCustomerPage.Controllers
{
    public class HintAnimationController : BindingController<
      SelectAppoitmentCustomerActivity,
      SelectAppointmentCustomerPageVM>
    {
        #region Properties

        /// <summary>
        /// Last position applied to each hint: true when raised, false when lowered. An entry is
        /// created on the first call to InitMoveHint.
        /// </summary>
        Dictionary<TextView, bool> _hintStates = new Dictionary<TextView, bool>();

        #endregion

        #region Override
        protected override void Bind()
        {
            // The field is filled before UpdateHintsPositions, so existing text raises the hint
            // immediately; a null display text becomes empty.
            View.PhoneField.Text = Frame.PhoneNumber.DisplayText ?? String.Empty;

            UpdateHintsPositions();

            View.PhoneField.FocusChange += View_PhoneField_FocusChange;

            // Every Text change re-checks the hint position. A Hint change only updates the label.
            SubscribeOnPropertyChanged(Frame.PhoneNumber, nameof(Frame.PhoneNumber.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.PhoneNumber, nameof(Frame.PhoneNumber.Hint), UpdatePhoneHint);

            UpdatePhoneHint();
        }

        void UpdateHintsPositions()
        {
            InitMoveHint(View.PhoneField, View.PhoneFieldHint);
        }

        /// <summary>
        /// Raises the hint when the field has text or focus, and lowers it otherwise. The change is
        /// animated with Duration 0 and happens only when the wanted state differs from the stored
        /// one, so an unchanged state plays nothing.
        /// </summary>
        void InitMoveHint(AppCompatEditText textField, TextView hint)
        {
            var lastState = _hintStates.GetOrAdd(hint, key => false);

            var hasFocusOrText = (!textField.Text.IsNullOrEmpty() || textField.IsFocused);

            if (hasFocusOrText == lastState)
                return;

            _hintStates[hint] = hasFocusOrText;

            if (hasFocusOrText)
            {
                var animationUp = AnimationUtils.LoadAnimation(View, Resource.Animation.scale_up_anim);
                animationUp.Duration = 0;
                hint.StartAnimation(animationUp);
            }
            else
            {
                var animationDown = AnimationUtils.LoadAnimation(View, Resource.Animation.scale_down_anim);
                animationDown.Duration = 0;

                hint.StartAnimation(animationDown);
            }
        }

        /// <summary>
        /// Recolors the underline, discarding any exception, then animates the hint at full length
        /// only while the field is empty. This path leaves _hintStates untouched.
        /// </summary>
        void View_PhoneField_FocusChange(object sender, global::Android.Views.View.FocusChangeEventArgs e)
        {
            try
            {
                var underlineColor = e.HasFocus
                                ? Resource.Color.TextFieldLineCompleted
                                : Resource.Color.TextFieldLine;

                var color = new Color(ContextCompat.GetColor(View, underlineColor));
                View.FindViewById(Resource.Id.PhoneFieldBottomLine).Background = new ColorDrawable(color);
            }
            catch(Exception)
            { 
            }


            // Empty text only: with text present the hint stays raised whatever the focus.
            if (View.PhoneField.Text.IsNullOrEmpty())
            {
                var animation = AnimationUtils.LoadAnimation(View, e.HasFocus ? Resource.Animation.scale_up_anim : Resource.Animation.scale_down_anim);
                View.PhoneFieldHint.StartAnimation(animation);
            }
        }

        void UpdatePhoneHint()
        {
            View.PhoneFieldHint.Text = Frame.PhoneNumber.Hint;
        }

        /// <summary>
        /// Detaching the handler and clearing the states lets a later Bind start again from a
        /// lowered hint.
        /// </summary>
        protected override void Unbind()
        {
            _hintStates.Clear();
            View.PhoneField.FocusChange -= View_PhoneField_FocusChange;

            base.Unbind();
        }
        #endregion
    }
}
