/*
 * Animates the floating hint and the underline of the checkpoint page's host-name field. Bind
 * fills the field from the HostName frame, hooks focus changes and places the hint at once; later
 * Text changes place it again and Hint changes replace its text. A focus change recolors the
 * underline and slides the hint with a visible animation, while InitMoveHint moves it instantly
 * and records each hint's position in _hintStates. Unbind clears that record and detaches the
 * focus handler.
 */
using System;
using System.Collections.Generic;
using Beacons.Core.ViewModels.CheckpointManagement;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Beacons.Core.Helper;
using EnCore.Locator;
using Android.Views.Animations;
using AndroidX.AppCompat.Widget;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Views.CheckpointManagement.Controllers
{
    public class HintAnimationController : BindingController<CheckpointManagementActivity, CheckpointManagementPageVM>
    {
        /// <summary>
        /// True means the hint is in its raised position; InitMoveHint uses this to animate only
        /// when the position actually changes.
        /// </summary>
        Dictionary<TextView, bool> _hintStates = new Dictionary<TextView, bool>();

        protected override void Bind()
        {
            // A null DisplayText becomes an empty string, so the field is never given null.
            base.View.HostNameTextField.Text = ((TextEditorFrame)Frame.HostName).DisplayText ?? string.Empty;

            View.HostNameTextField.FocusChange += View_HostNameTextField_FocusChange;


            UpdateHintsPositions();

            SubscribeOnPropertyChanged(Frame.HostName, nameof(Frame.HostName.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.HostName, nameof(Frame.HostName.Hint), UpdateHints);

            UpdateHints();
        }

        void UpdateHints()
        {
            View.HostNameTextFieldHint.Text = ((TextEditorFrame)Frame.HostName).Hint;
        }

        void View_HostNameTextField_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.host_name_text_field_underline, e.HasFocus);
            MoveHint(Resource.Id.host_name__text_field, Resource.Id.host_name_hint_text_field, e.HasFocus);
        }

        void MoveHint(int textFieldId, int hintId, bool hasFocus)
        {
            // A field that holds text keeps its hint raised, so a focus change then leaves the
            // hint where it is.
            if (!View.FindViewById<TextView>(textFieldId).Text.IsNullOrEmpty())
                return;

            Android.Views.View hint = View.FindViewById<Android.Views.View>(hintId);
            Animation hintAnimation = AnimationUtils.LoadAnimation(View, hasFocus
                                                    ? Resource.Animation.move_hint_up
                                                    : Resource.Animation.move_hint_down);
            hint.StartAnimation(hintAnimation);
        }

        void UpdateHintsPositions()
        {
            InitMoveHint(View.HostNameTextField, View.HostNameTextFieldHint);
        }

        void InitMoveHint(AppCompatEditText textField, TextView hint)
        {
            // The lambda makes a hint seen for the first time start as lowered (false).
            var currentState = _hintStates.GetOrAdd(hint, key => false);
            // Raised when the field has text or has focus: an empty, unfocused field gives false,
            // while "abc" gives true whether focused or not.
            var newState = !string.IsNullOrEmpty(textField.Text) || textField.IsFocused;
            if (newState != currentState)
            {
                _hintStates[hint] = newState;
                if (newState)
                {
                    Animation hintAnimation = AnimationUtils.LoadAnimation(View, Resource.Animation.move_hint_up);
                    // A zero duration makes the hint jump to its end position with no visible
                    // motion, which suits first placement and text updates.
                    hintAnimation.Duration = 0;
                    hint.StartAnimation(hintAnimation);
                }
                else
                {
                    Animation hintAnimation = AnimationUtils.LoadAnimation(View, Resource.Animation.move_hint_down);
                    hintAnimation.Duration = 0;
                    hint.StartAnimation(hintAnimation);
                }
            }
        }

        void UpdateUnderline(int underlineId, bool hasFocus, bool isInvalidField = false)
        {
            // Any exception, such as a missing underline view, is caught and ignored, and the
            // underline keeps its previous color.
            try
            {
                var underline = View.FindViewById<Android.Views.View>(underlineId);
                int underlineColor;
                // Invalid takes priority over focus: invalid gives wrong_red, otherwise focus
                // gives ferrari_red and no focus gives silver.
                if (isInvalidField)
                {
                    underlineColor = Resource.Color.wrong_red;
                }
                else
                {
                    underlineColor = hasFocus ? Resource.Color.ferrari_red : Resource.Color.silver;
                }
                // GetColor turns the color resource id into a packed ARGB value for the drawable.
                Color color = new Color(AndroidX.Core.Content.ContextCompat.GetColor(View.BaseContext, underlineColor));

                underline.Background = new ColorDrawable(color);

            }
            catch(Exception){
            }
         
        }

        protected override void Unbind()
        {
            // With the states cleared, a later Bind treats every hint as lowered again.
            _hintStates.Clear();
            View.HostNameTextField.FocusChange -= View_HostNameTextField_FocusChange;
            base.Unbind();
        }
    }
}
