/*
 * While the stop-service loading indicator exists, hides the end-service image and dims the label.
 * When the indicator goes away, it shows the image again and picks the label color from the
 * stop-service button state, using the same two colors as EndServiceTextColorController.
 */
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.MultiVisitorsCheckpoint;
using EnCore.Presentation;

namespace Beacons.Droid.Views.MultiVisitorsCheckpointPage.Controllers
{
    public class LoadingVisibilityController : BindingController<MiltiVIsitorsCheckpointActivity, MultiVisitorsCheckpointPageVM>
    {
        private ImageView _image;
        private TextView _stopServiceText;

        /// <summary>
        /// Both views are cached before subscribing because the handler uses them on every change.
        /// The direct call then sets the state without waiting for a change.
        /// </summary>
        protected override void Bind()
        {
            _image = View.FindViewById<ImageView>(Resource.Id.end_service_image);
            _stopServiceText = View.FindViewById<TextView>(Resource.Id.text_end_service);
            SubscribeOnPropertyChanged(Frame.StopServiceLoadingIndicator, nameof(Frame.StopServiceLoadingIndicator.Exists), OnVisibilityChanged);
            OnVisibilityChanged();
        }

        private void OnVisibilityChanged()
        {
            // When View is null, the handler skips the update so the cached views are not touched.
            if (View == null)
            {
                return;
            }
            if (Frame.StopServiceLoadingIndicator.Exists)
            {
                _image.Visibility = ViewStates.Gone;
                _stopServiceText.SetTextColor(View.GetColorSafety(Resource.Color.color_primary_very_light));
            }
            else
            {
                _image.Visibility = ViewStates.Visible;
                
                // Re-applies the button-state color rule so the label does not keep the loading
                // color after loading ends.
                if (Frame.StopServiceButton.State == FrameState.Disabled)
                {
                    _stopServiceText.SetTextColor(View.GetColorSafety(Resource.Color.color_primary_very_light_2));
                }
                else
                {
                    _stopServiceText.SetTextColor(View.GetColorSafety(2131034334));
                }
            }
        }
    }
}
