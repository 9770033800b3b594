/*
 * On the visitor info page, hides the add image while the add-person loading indicator exists. It
 * hides the remove image while the remove-person indicator exists, and shows each image again when
 * its indicator goes away.
 */
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.VisitorInfoPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.VisitorInfoPage.Controllers
{
    public class LoadingVisibilityController : BindingController<VisitorInfoActivity, VisitorInfoPageVM>
    {
        private ImageView _addImage;
        private ImageView _removeImage;

        /// <summary>
        /// Both images are cached before subscribing because the handlers use them. Neither handler
        /// is called here, so the images keep their layout visibility until a change is raised.
        /// </summary>
        protected override void Bind()
        {
            _addImage = View.FindViewById<ImageView>(Resource.Id.image_add);
            _removeImage = View.FindViewById<ImageView>(Resource.Id.image_remove);
            SubscribeOnPropertyChanged(Frame.AddPersonLoadingIndicator, nameof(Frame.AddPersonLoadingIndicator.Exists), OnAddPersonLoadingIndicatorVisibilityChanged);
            // The property name comes from nameof on AddPersonLoadingIndicator, which yields the
            // same "Exists" string it would for RemovePersonLoadingIndicator.
            SubscribeOnPropertyChanged(Frame.RemovePersonLoadingIndicator, nameof(Frame.AddPersonLoadingIndicator.Exists), OnRemovePersonLoadingIndicatorVisibilityChanged);
        }

        private void OnRemovePersonLoadingIndicatorVisibilityChanged()
        {
            if (Frame.RemovePersonLoadingIndicator.Exists)
            {
                _removeImage.Visibility = ViewStates.Gone;
            }
            else
            {
                _removeImage.Visibility = ViewStates.Visible;
            }
        }

        private void OnAddPersonLoadingIndicatorVisibilityChanged()
        {
            if (Frame.AddPersonLoadingIndicator.Exists)
            {
                _addImage.Visibility = ViewStates.Gone;
            }
            else
            {
                _addImage.Visibility = ViewStates.Visible;
            }
        }
    }
}
