/*
 * Keeps the floating hint labels of the five new-customer fields in step with each field's text
 * and focus, and recolors each field's underline when focus changes. Bind copies the view-model
 * display texts into the fields, places every hint without visible motion, then attaches focus
 * handlers and subscribes to Text and Hint changes; Unbind detaches the focus handlers and forgets
 * the remembered hint states. Hints move along two paths: focus handlers play the full scale
 * animation, but only while their field is empty, and UpdateHintsPositions snaps a hint instantly
 * whenever its wanted state differs from the one last recorded. The _hintStates dictionary carries
 * that recorded state between calls.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Beacons.Core.ViewModels.CreateNewCustomerPage;
using EnCore.Presentation;
using Android.Views.Animations;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;

namespace Beacons.Droid.Views.CreateNewCustomerPage.Controllers
{
    public class HintAnimationController : BindingController<
      CreateNewCustomerActivity,
      CreateNewCustomerPageVM>
    {
        #region Properties

        /// <summary>
        /// Last position InitMoveHint applied to each hint label: true when raised (field has text
        /// or focus), false when lowered. Entries are added lazily and removed by Unbind.
        /// </summary>
        Dictionary<TextView, bool> _hintStates = new Dictionary<TextView, bool>();

        #endregion

        #region Overrideds
        protected override void Bind()
        {
            // Fields are filled before UpdateHintsPositions runs, so a field that already holds
            // text gets its hint raised at once; a null display text becomes empty and leaves the
            // hint down.
            View.NameTextField.Text = Frame.Name.DisplayText ?? String.Empty;
            View.LastNameTextField.Text = Frame.LastName.DisplayText ?? String.Empty;
            View.GenderTextField.Text = Frame.Gender.DisplayText ?? String.Empty;
            View.EmailTextField.Text = Frame.Email.DisplayText ?? String.Empty;
            View.PhoneNumberTextField.Text = Frame.Phone.DisplayText ?? String.Empty;

            // Runs before any focus handler is attached, so initial placement uses the
            // zero-duration path rather than the visible focus animation.
            UpdateHintsPositions();

            View.NameTextField.FocusChange += View_NameTextField_FocusChange;
            View.LastNameTextField.FocusChange += View_LastNameTextField_FocusChange;
             View.GenderTextField.FocusChange += View_GenderTextField_FocusChange;
            View.EmailTextField.FocusChange += View_EmailTextField_FocusChange;
            View.PhoneNumberTextField.FocusChange += View_PhoneNumberTextField_FocusChange;

            // A Text change on any one field re-evaluates all five hints; hints whose wanted state
            // is unchanged are skipped inside InitMoveHint.
            SubscribeOnPropertyChanged(Frame.Gender, nameof(Frame.Gender.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.Name, nameof(Frame.Name.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.LastName, nameof(Frame.LastName.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.Email, nameof(Frame.Email.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.Phone, nameof(Frame.Phone.Text), UpdateHintsPositions);

            // A Hint change only relabels the hint views and never moves them.
            SubscribeOnPropertyChanged(Frame.Name, nameof(Frame.Name.Hint), UpdateHints);
            SubscribeOnPropertyChanged(Frame.LastName, nameof(Frame.LastName.Hint), UpdateHints);
            SubscribeOnPropertyChanged(Frame.Gender, nameof(Frame.Gender.Hint), UpdateHints);
            SubscribeOnPropertyChanged(Frame.Email, nameof(Frame.Email.Hint), UpdateHints);
            SubscribeOnPropertyChanged(Frame.Phone, nameof(Frame.Phone.Hint), UpdateHints);

            // Shows the current hint labels now, not just after a Hint change is raised.
            UpdateHints();
        }

        void UpdateHints()
        {
            View.NameTextFieldHint.Text = Frame.Name.Hint;
            View.LastNameTextFieldHint.Text = Frame.LastName.Hint;
            View.GenderTextFieldHint.Text = Frame.Gender.Hint;
            View.EmailTextFieldHint.Text = Frame.Email.Hint;
            View.PhoneNumberTextFieldHint.Text = Frame.Phone.Hint;
        }

        /// <summary>
        /// Each focus handler recolors its own underline and animates its own hint; the five
        /// handlers differ only in the resource ids they pass.
        /// </summary>
        private void View_PhoneNumberTextField_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.PhoneNumberBottomLine, e.HasFocus);
            MoveHint(Resource.Id.phoneTextField, Resource.Id.PhoneNumberTextFieldHint, e.HasFocus);
        }

        private void View_EmailTextField_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.EmailBottomLine, e.HasFocus);
            MoveHint(Resource.Id.emailTextField, Resource.Id.EmailTextFieldHint, e.HasFocus);
        }

        private void View_GenderTextField_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.GenderBottomLine, e.HasFocus);
            MoveHint(Resource.Id.genderTextField, Resource.Id.GenderTextFieldHint, e.HasFocus);
        }

        private void View_LastNameTextField_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.LastNameBottomLine, e.HasFocus);
            MoveHint (Resource.Id.LastNameTextField, Resource.Id.LastNameTextFieldHint, e.HasFocus);
        }

        private void View_NameTextField_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.NameBottomLine, e.HasFocus);
            MoveHint(Resource.Id.NameTextField, Resource.Id.NameTextFieldHint, e.HasFocus);

        }

        /// <summary>
        /// Plays the full-length scale animation on the hint, up on focus gain and down on focus
        /// loss. Both views are found by id in the activity, so the ids must exist in its layout.
        /// This path reads and writes no entry of _hintStates.
        /// </summary>
        void MoveHint(int textFieldId, int hintId, bool hasFocus)
        {

            // A field with text keeps its hint raised. For example, after typing "Ann" and leaving
            // the field, the method returns here so the hint does not drop over the text.
            if (!View.FindViewById<TextView>(textFieldId).Text.IsNullOrEmpty())
                return;

            var viewToAnimate = View.FindViewById<Android.Views.View>(hintId);

            var animation = AnimationUtils.LoadAnimation(View, 
                hasFocus ? Resource.Animation.scale_up_anim 
                : Resource.Animation.scale_down_anim);

            viewToAnimate.StartAnimation(animation);
        }

        void UpdateHintsPositions()
        {
            InitMoveHint(View.NameTextField, View.NameTextFieldHint);
            InitMoveHint(View.LastNameTextField, View.LastNameTextFieldHint);
            InitMoveHint(View.GenderTextField, View.GenderTextFieldHint);
            InitMoveHint(View.EmailTextField, View.EmailTextFieldHint);
            InitMoveHint(View.PhoneNumberTextField, View.PhoneNumberTextFieldHint);
        }

        /// <summary>
        /// Brings one hint in line with its field: raised when the field has text or focus, lowered
        /// otherwise. Comparing with the stored state means the frequent calls from Text changes
        /// replay nothing when nothing changed. Example: an empty, unfocused field yields false,
        /// equal to the default, so the method returns; a field holding text yields true, stores it
        /// and plays scale_up with Duration 0.
        /// </summary>
        void InitMoveHint(AppCompatEditText textField, TextView hint)
        {
            // A hint seen for the first time counts as lowered.
            var lastState = _hintStates.GetOrAdd(hint, key => false);           

            var hasFocusOrText = (!textField.Text.IsNullOrEmpty() || textField.IsFocused);

            if (hasFocusOrText == lastState)
                return;          

            _hintStates[hint] = hasFocusOrText; 

            if (hasFocusOrText)
            {
                var animationUp = AnimationUtils.LoadAnimation(View, Resource.Animation.scale_up_anim);
                // A zero duration makes the change immediate rather than animated; the same holds
                // for the downward case below.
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
        /// Paints the underline a solid color. The invalid color takes priority, then the completed
        /// color while focused, otherwise the normal line color. Any exception from the lookup, the
        /// color resolution or the background assignment is discarded, so focus handling continues
        /// with the underline unchanged.
        /// </summary>
        void UpdateUnderline(int underlineId, bool hasFocus, bool isInvalidField = false)
        {
            try
            {
                var underline = View.FindViewById<Android.Views.View>(underlineId);

                var underlineColor = isInvalidField ? Resource.Color.InvalidFieldColor
                    : hasFocus ? Resource.Color.TextFieldLineCompleted
                    : Resource.Color.TextFieldLine;

                var color = new Color(ContextCompat.GetColor(View.BaseContext, underlineColor));
                underline.Background = new ColorDrawable(color);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// After clearing, a later Bind again treats every hint as lowered. Removing the handlers
        /// stops them from firing into an unbound controller.
        /// </summary>
        protected override void Unbind()
        {
            _hintStates.Clear();

            View.NameTextField.FocusChange -= View_NameTextField_FocusChange;
            View.LastNameTextField.FocusChange -= View_LastNameTextField_FocusChange;
             View.GenderTextField.FocusChange -= View_GenderTextField_FocusChange;
            View.EmailTextField.FocusChange -= View_EmailTextField_FocusChange;
            View.PhoneNumberTextField.FocusChange -= View_PhoneNumberTextField_FocusChange;

            base.Unbind();
        }
        #endregion

    }
}
