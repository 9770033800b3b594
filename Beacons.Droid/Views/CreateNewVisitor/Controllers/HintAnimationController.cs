/*
 * Keeps the floating hints of the name and surname fields in step with their text and focus. Bind
 * copies the view model's display text into both fields, places each hint without animation, and
 * then listens for focus changes and for text and hint changes in the view model. A focus change
 * recolours that field's underline and animates its hint only when the field is empty. A text
 * change repositions both hints at once through InitMoveHint, which records the last placement of
 * each hint in _hintStates so that an unchanged state starts no animation.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using Beacons.Core.ViewModels.CreateNewVisitor;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using EnCore.Presentation.Controllers;
using EnCore.Presentation.Resources.StringResources;

namespace Beacons.Droid.Views.CreateNewVisitor.Controllers
{
    public class HintAnimationController :
        BindingController<CreateNewVisitorActivity, CreateNewVisitorPageVM>
    {
        /// <summary>
        /// Maps each hint view to the placement InitMoveHint last gave it: true after
        /// hint_move_down, false after hint_move_up. MoveHint never writes here, so only instant
        /// placements are recorded.
        /// </summary>
        private Dictionary<TextView, bool> _hintStates = new Dictionary<TextView, bool>();

        protected override void Bind()
        {
            // Text is copied before UpdateHintsPositions so that a field already holding a value
            // gets its hint placed for that value. A null DisplayText becomes an empty field.
            View.NameTextField.Text = Frame.Name.DisplayText ?? string.Empty;
            View.SurNameTextField.Text = Frame.SurName.DisplayText ?? string.Empty;
            UpdateHintsPositions();

            View.NameTextField.FocusChange += View_NameTextField_FocusChange;
            View.SurNameTextField.FocusChange += SurNameTextField_FocusChange;
            // A text change on either name reruns UpdateHintsPositions, which always checks both
            // fields.
            SubscribeOnPropertyChanged(Frame.Name, nameof(Frame.Name.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.SurName, nameof(Frame.SurName.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.Name, nameof(Frame.Name.Hint), UpdateHints);
            SubscribeOnPropertyChanged(Frame.SurName, nameof(Frame.SurName.Hint), UpdateHints);

            UpdateHints();
        }

        private void SurNameTextField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.SurNameTextField_Underline, e.HasFocus);
            MoveHint(Resource.Id.SurName, Resource.Id.TextView_SurNameHint, e.HasFocus);
        }

        private void UpdateHints()
        {
            View.NameTextFieldHint.Text = Frame.Name.Hint;
            View.SurNameTextFieldHint.Text = Frame.SurName.Hint;
        }

        private void View_NameTextField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.NameTextField_Underline, e.HasFocus);
            MoveHint(Resource.Id.Name, Resource.Id.TextView_NameHint, e.HasFocus);
        }

        /// <summary>
        /// Animates the hint text up or down according to the focus, when the text is empty
        /// </summary>
        private void MoveHint(int textFieldId, int hintId, bool hasFocus)
        {
            // A field that holds text keeps its hint where it is, whatever the focus, so only an
            // empty field animates.
            if (View.FindViewById<TextView>(textFieldId).Text.IsNullOrEmpty())
            {
                var hint = View.FindViewById<View>(hintId);
                var anim = global::Android.Views.Animations.AnimationUtils.LoadAnimation(View,
                    hasFocus ? Resource.Animation.hint_move_down : Resource.Animation.hint_move_up);
                hint.StartAnimation(anim);
            }
        }

        /// <summary>
        /// Updates the hint positions of both text fields without animation
        /// </summary>
        private void UpdateHintsPositions()
        {
            InitMoveHint(View.NameTextField, View.NameTextFieldHint);
            InitMoveHint(View.SurNameTextField, View.SurNameTextFieldHint);
        }

        /// <summary>
        /// Changes the position of hint without animation, based on the text of the field and its focus state
        /// </summary>
        private void InitMoveHint(AppCompatEditText textField, TextView hint)
        {
            // A hint not yet recorded starts from false, so an empty, unfocused field starts no
            // animation on the first call.
            var previousState = this._hintStates.GetOrAdd(hint, key => false);
            // Example: an empty field without focus gives false. Typing "A" gives true, and since
            // the previous state was false, the hint is moved with hint_move_down. Clearing the
            // text while the field still has focus stays true and changes nothing.
            var currentState = !textField.Text.IsNullOrEmpty() || textField.IsFocused;

            if (currentState == previousState) return;

            this._hintStates[hint] = currentState;

            if (currentState)
            {
                var anim = global::Android.Views.Animations.AnimationUtils.LoadAnimation(View, Resource.Animation.hint_move_down);
                // A zero duration makes the move take effect at once, so the hint jumps to its
                // place instead of sliding.
                anim.Duration = 0;
                hint.StartAnimation(anim);
            }
            else
            {
                var anim = global::Android.Views.Animations.AnimationUtils.LoadAnimation(View, Resource.Animation.hint_move_up);
                anim.Duration = 0;
                hint.StartAnimation(anim);
            }
        }

        /// <summary>
        /// Changes the view of the underline which highlights the selected text field
        /// </summary>
        private void UpdateUnderline(int underlineId, bool hasFocus, bool isInvalidField = false)
        {
            // Any failure, such as a missing underline view or colour, is caught and leaves the
            // underline as it was.
            try
            {
                var view = View.FindViewById<View>(underlineId);
                int id;
                // No caller in this class passes isInvalidField, so only the active and inactive
                // colours are used here.
                if (isInvalidField)
                    id = Resource.Color.bg_underline_invalid;
                else
                    id = hasFocus ? Resource.Color.underline_active : Resource.Color.underline_inactive;

                Color color = new Color(ContextCompat.GetColor(View.BaseContext, id));
                view.Background = new ColorDrawable(color);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        protected override void Unbind()
        {
            // Clearing the states means a later Bind compares every hint against false again.
            this._hintStates.Clear();

            View.NameTextField.FocusChange -= View_NameTextField_FocusChange;
            View.SurNameTextField.FocusChange -= SurNameTextField_FocusChange;

            base.Unbind();
        }
    }
}
