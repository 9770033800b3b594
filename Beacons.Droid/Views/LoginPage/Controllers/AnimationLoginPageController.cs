/*
 * Animates the hints of the three login fields. A focus change on any field, or a text change in
 * any of the three view model frames, reruns one update that checks every field. A dictionary
 * records for each hint whether it is up, so an animation starts only when that state flips, and
 * repeated events for an unchanged field do nothing.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Beacons.Core.ViewModels.LoginPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.LoginPage.Controllers
{
    /// <summary>
    /// Moves the hint of a login field up while the field has the focus or a text, and down otherwise
    /// </summary>
    public class AnimationLoginPageController : BindingController<LoginPageActivity, LoginPageVM>
    {
        /// <summary>
        /// Maps each hint view to whether it is currently up; a hint not seen yet counts as down.
        /// </summary>
        private Dictionary<TextView, bool> _hintStates = new Dictionary<TextView, bool>();

        protected override void Bind()
        {
            View.ServerUrlField.FocusChange += Field_FocusChange;
            View.LoginField.FocusChange += Field_FocusChange;
            View.PasswordField.FocusChange += Field_FocusChange;

            SubscribeOnPropertyChanged(Frame.ServerUrl, nameof(Frame.ServerUrl.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.Login, nameof(Frame.Login.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.Password, nameof(Frame.Password.Text), UpdateHintsPositions);
            UpdateHintsPositions();
        }

        private void Field_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateHintsPositions();
        }

        private void UpdateHintsPositions()
        {
            MoveHint(View.ServerUrlField, View.ServerUrlHint);
            MoveHint(View.LoginField, View.LoginHint);
            MoveHint(View.PasswordField, View.PasswordHint);
        }

        private void MoveHint(AppCompatEditText textField, TextView hint)
        {
            // Example: an empty, unfocused field gives wasUp false and isUp false, so nothing
            // runs; when the field gets the focus, isUp becomes true, the up animation starts and
            // true is stored.
            var wasUp = _hintStates.GetOrAdd(hint, key => false);
            var isUp = !textField.Text.IsNullOrEmpty() || textField.IsFocused;
            if (isUp == wasUp)
            {
                return;
            }

            _hintStates[hint] = isUp;
            hint.StartAnimation(AnimationUtils.LoadAnimation(View, isUp ? Resource.Animation.move_hint_up : Resource.Animation.move_hint_down));
        }

        protected override void Unbind()
        {
            // Clearing the states makes a later bind treat every hint as down again.
            _hintStates.Clear();

            View.ServerUrlField.FocusChange -= Field_FocusChange;
            View.LoginField.FocusChange -= Field_FocusChange;
            View.PasswordField.FocusChange -= Field_FocusChange;

            base.Unbind();
        }
    }
}
