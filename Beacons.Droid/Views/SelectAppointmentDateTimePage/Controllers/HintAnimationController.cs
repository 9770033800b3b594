/*
 * Drives the floating hints of the comment and internal comment fields on the date-time selection
 * page. Bind copies the frame texts into the fields and snaps each hint to its scaled or normal
 * state. From then on, text changes re-run the snap, hint changes update the hint labels, and
 * focus changes recolor the field's underline and animate its hint. _hintStates records which
 * hints are scaled, so a snap only runs when the state really changes.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Core.Content;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Droid.Views.SelectAppointmentDateTimePage.Controllers
{
    public class HintAnimationController : BindingController<SelectAppointmentDateTimeActivity, Core.ViewModels.SelectAppointmentDateTimePage.SelectAppointmentDateTimePageVM>
    {
        /// <summary>
        /// Per hint view; true once InitMoveHint has applied its scaled animation.
        /// </summary>
        private readonly Dictionary<TextView, bool> _hintStates = new Dictionary<TextView, bool>();

        protected override void Bind()
        {
            // Null display text becomes an empty string before reaching the fields.
            View.CommentField.Text = Frame.Comments.DisplayText ?? string.Empty;
            View.InternalCommentField.Text = Frame.InternalComments.DisplayText ?? string.Empty;
            UpdateHintsPositions();
            View.CommentField.FocusChange += View_CommentField_FocusChange;
            View.InternalCommentField.FocusChange += View_InternalCommentField_FocusChange;

            SubscribeOnPropertyChanged(Frame.Comments, nameof(Frame.Comments.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.InternalComments, nameof(Frame.InternalComments.Text), UpdateHintsPositions);

            SubscribeOnPropertyChanged(Frame.Comments, nameof(Frame.Comments.Hint), UpdateCommentsHint);
            SubscribeOnPropertyChanged(Frame.InternalComments, nameof(Frame.InternalComments.Hint), UpdateInternalCommentsHint);

            UpdateCommentsHint();
            UpdateInternalCommentsHint();
        }

        private void MoveHint(int textFieldId, int hintId, bool hasFocus)
        {
            // A field that holds text keeps its hint as it is, so focus changes only animate the
            // hints of empty fields.
            if (!View.FindViewById<TextView>(textFieldId).Text.IsNullOrEmpty())
            {
                return;
            }

            var hint = View.FindViewById<View>(hintId);

            // Gaining focus scales the hint up; losing focus returns it to normal size.
            var animation = AnimationUtils.LoadAnimation(View, hasFocus ? Resource.Animation.scale_transform : Resource.Animation.scale_normal_transform);
            hint.StartAnimation(animation);
        }

        private void UpdateHintsPositions()
        {
            InitMoveHint(View.CommentField, View.CommentFieldHint);
            InitMoveHint(View.InternalCommentField, View.InternalCommentFieldHint);
        }

        private void InitMoveHint(AndroidX.AppCompat.Widget.AppCompatEditText textField, TextView hint)
        {
            // A hint not seen before counts as unscaled.
            var isHintScaled = _hintStates.GetOrAdd(hint, key => false);
            // A hint should be scaled when its field holds text or has focus.
            var isFieldHaveText = !((TextView) textField).Text.IsNullOrEmpty() || textField.IsFocused;

            if (isFieldHaveText == isHintScaled)
            {
                return;
            }

            _hintStates[hint] = isFieldHaveText;

            if (isFieldHaveText)
            {
                var animation = AnimationUtils.LoadAnimation(View, Resource.Animation.scale_transform);
                // Zero duration applies the end state at once, with no visible motion. Example: a
                // field holding "abc" with a stored false flips the state to true and jumps the
                // hint to scaled; a second call with the same text then returns at the comparison
                // above.
                animation.Duration = 0;
                hint.StartAnimation(animation);
            }
            else
            {
                var animation = AnimationUtils.LoadAnimation(View, Resource.Animation.scale_normal_transform);
                animation.Duration = 0;
                hint.StartAnimation(animation);
            }
        }

        private void UpdateUnderline(int underlineId, bool hasFocus, bool isInvalidField = false)
        {
            // Any exception while finding the view or resolving the color is ignored, and the
            // underline stays as it was.
            try
            {
                var underlineView = View.FindViewById<View>(underlineId);
                
                // The invalid flag takes priority over focus: a focused field gets yellow, an
                // unfocused one black. Every caller here passes false for invalid.
                var colorResourceId = isInvalidField ? Resource.Color.errorLine : (hasFocus ? Resource.Color.yellow : Resource.Color.black);

                var colorInt = ContextCompat.GetColor(View.BaseContext, colorResourceId);
                var color = new Color(colorInt);
                underlineView.Background = new ColorDrawable(color);
            }
            catch (System.Exception)
            { }
        }

        private void View_InternalCommentField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // line3 is the internal comment field's underline; line2 belongs to the comment field.
            UpdateUnderline(Resource.Id.line3, e.HasFocus, false);

            MoveHint(Resource.Id.internalCommentField, Resource.Id.internalCommentFieldHint, e.HasFocus);
        }

        private void View_CommentField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.line2, e.HasFocus, false);

            MoveHint(Resource.Id.commentField, Resource.Id.commentFieldHint, e.HasFocus);
        }

        private void UpdateCommentsHint()
        {
            View.CommentFieldHint.Text = Frame.Comments.Hint;
        }

        private void UpdateInternalCommentsHint()
        {
            View.InternalCommentFieldHint.Text = Frame.InternalComments.Hint;
        }

        protected override void Unbind()
        {
            // Cleared so a later Bind treats every hint as unscaled again.
            _hintStates.Clear();
            View.CommentField.FocusChange -= View_CommentField_FocusChange;
            View.InternalCommentField.FocusChange -= View_InternalCommentField_FocusChange;
            base.Unbind();
        }
    }
}
