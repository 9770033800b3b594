/*
 * Moves the search field's hint up when the field has text or focus and down otherwise, and keeps
 * the hint's text equal to the view model's search hint. Focus changes and search text changes
 * both rerun the position check; hint text changes only update the label.
 */
using Android.Views;
using Android.Views.Animations;
using Beacons.Core.ViewModels.ShopListPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.ShopListPage.Controllers
{
    public class HintAnimationController : BindingController<ShopListPageActivity, ShopListPageVM>
    {
        /// <summary>
        /// Last position the hint was animated to; it starts as down.
        /// </summary>
        private bool _hintIsUp;

        protected override void Bind()
        {
            View.SearchField.FocusChange += View_SearchField_FocusChange;

            SubscribeOnPropertyChanged(Frame.Search, nameof(Frame.Search.Hint), UpdateHint);
            SubscribeOnPropertyChanged(Frame.Search, nameof(Frame.Search.Text), UpdateHintPosition);

            UpdateHint();
            UpdateHintPosition();
        }

        private void View_SearchField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateHintPosition();
        }

        private void UpdateHint()
        {
            View.SearchHint.Text = Frame.Search.Hint;
        }

        private void UpdateHintPosition()
        {
            var isUp = !View.SearchField.Text.IsNullOrEmpty() || View.SearchField.IsFocused;
            // Nothing runs when the position is unchanged, so repeated focus or text events do not
            // restart the animation.
            if (isUp == _hintIsUp)
                return;

            _hintIsUp = isUp;
            View.SearchHint.StartAnimation(AnimationUtils.LoadAnimation(View, isUp ? Resource.Animation.move_hint_up : Resource.Animation.move_hint_down));
        }

        protected override void Unbind()
        {
            View.SearchField.FocusChange -= View_SearchField_FocusChange;

            base.Unbind();
        }
    }
}
