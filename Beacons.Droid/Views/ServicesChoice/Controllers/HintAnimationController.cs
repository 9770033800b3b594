/*
 * Runs the floating hint of the services search field. The hint sits in the field (the cell
 * position) while the field is empty and unfocused, and moves to an indented position once the
 * field has text or focus. Bind copies the search frame's display text into the field, places the
 * hint instantly, attaches the focus handler, and subscribes to the frame's Hint and Text
 * properties. A focus change recolours the underline and animates the hint; a text change places
 * the hint again with no visible animation. Unbind clears the remembered hint positions and
 * detaches the focus handler.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using Beacons.Core.ViewModels.ServicesChoice;
using EnCore.Presentation;

namespace Beacons.Droid.Views.ServicesChoice.Controllers
{
    public class HintAnimationController : BindingController<ServicesChoiceActivity, ServicesChoicePageVM>
    {
        /// <summary>
        /// Last known position for each hint view: true means indented, false means in the cell.
        /// </summary>
        private readonly Dictionary<TextView, bool> _hintStates = new Dictionary<TextView, bool>();

        protected override void Bind()
        {
            // If the activity has no search field, nothing is bound and no subscriptions are made.
            if (View.SearchField == null)
            {
                return;
            }

            View.SearchField.Text = Frame.Search.DisplayText ?? string.Empty;
            UpdateHintsPositions();

            View.SearchField.FocusChange += View_SearchField_FocusChange;
            SubscribeOnPropertyChanged(Frame.Search, nameof(Frame.Search.Hint), OnSearchHintTextChanged);
            // Called once right away so the hint shows its text before the first change
            // notification arrives.
            OnSearchHintTextChanged();
            SubscribeOnPropertyChanged(Frame.Search, nameof(Frame.Search.Text), UpdateHintsPositions);

        }

        private void OnSearchHintTextChanged()
        {
            if (View.SearchHint != null)
            {
                View.SearchHint.Text = Frame.Search.Hint;
            }
        }

        private void View_SearchField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.searchUnderline, e.HasFocus);
            MoveHint(Resource.Id.searchField, Resource.Id.searchHintTextView, e.HasFocus);
        }

        private void UpdateUnderline(int underlineId, bool hasFocus)
        {
            try
            {
                var underline = ((Activity)View).FindViewById<View>(underlineId);

                if (underline != null)
                {
                    // Red while focused, dark green otherwise.
                    var colorId = hasFocus ? Resource.Color.red : Resource.Color.darkGreen;
                    var color = new Color(ContextCompat.GetColor(View.BaseContext, colorId));

                    underline.Background = new Android.Graphics.Drawables.ColorDrawable(color);
                }
            }
            catch (Exception ex) { }
        }

        private void UpdateHintsPositions()
        {
            if (View.SearchField != null && View.SearchHint != null)
            {
                InitMoveHint(View.SearchField, View.SearchHint);
            }
        }

        private void InitMoveHint(AppCompatEditText textField, TextView hint)
        {
            // A hint seen for the first time counts as in the cell. Example: if the field is empty
            // and unfocused, newState is false, which equals the default, so nothing is animated.
            // Typing "a" makes newState true, so the indent animation plays.
            var oldState = _hintStates.GetOrAdd(hint, key => false);
            var newState = !textField.Text.IsNullOrEmpty() || textField.IsFocused;

            if (newState == oldState)
            {
                return;
            }

            _hintStates[hint] = newState;

            if (newState)
            {
                var animation = AnimationUtils.LoadAnimation(View, Resource.Animation.floating_hint_to_indent);

                // A duration of zero makes the hint jump straight to its end position instead of
                // sliding.
                animation.Duration = 0;
                hint.StartAnimation(animation);
            }
            else
            {
                var animation = AnimationUtils.LoadAnimation(View, Resource.Animation.floating_hint_to_cell);

                animation.Duration = 0;
                hint.StartAnimation(animation);
            }
        }

        private void MoveHint(int textFieldId, int hintId, bool hasFocus)
        {
            var textField = ((Activity)View)?.FindViewById<TextView>(textFieldId);

            // When the field already holds text, the hint stays indented whatever the focus, so
            // nothing is animated.
            if (textField == null || !textField.Text.IsNullOrEmpty())
            {
                return;
            }

            var hint = ((Activity)View)?.FindViewById<View>(hintId);
            var animResId = hasFocus ? Resource.Animation.floating_hint_to_indent : Resource.Animation.floating_hint_to_cell;
            // Unlike InitMoveHint, this keeps the animation's own duration, so focus changes slide
            // the hint visibly.
            var animation = AnimationUtils.LoadAnimation(View, animResId);

            if (hint == null)
            {
                return;
            }

            hint.StartAnimation(animation);
        }

        protected override void Unbind()
        {
            // With the states cleared, the next Bind again treats every hint as starting in the
            // cell.
            _hintStates?.Clear();

            if (View.SearchField != null)
            {
                View.SearchField.FocusChange -= View_SearchField_FocusChange;
            }

            base.Unbind();
        }
    }
}
