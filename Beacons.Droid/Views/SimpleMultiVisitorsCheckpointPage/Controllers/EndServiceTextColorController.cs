/*
 * Keeps the color of the sidebar's stop-service button text in step with the State of the
 * StopServiceButton frame. Bind subscribes to changes and applies the current state once.
 */
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage;
using Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage.Controllers
{
    public class EndServiceTextColorController : BindingController<SimpleMultiVisitorsCheckpointActivity, SimpleMultiVisitorsCheckpointPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.StopServiceButton, nameof(Frame.StopServiceButton.State), OnStopServiceButtonStateChanged);
            OnStopServiceButtonStateChanged();
        }

        private void OnStopServiceButtonStateChanged()
        {
            // The text view is looked up again on every state change rather than kept in a field.
            var text = View.FindViewById<TextView>(Resource.Id.sidebar_stop_service_button_text);
            // Only FrameState.Active selects text_disable_gray; every other state falls back to
            // text_gray.
            if (Frame.StopServiceButton.State == FrameState.Active)
            {
                text.SetTextColor(View.Resources.GetColor(Resource.Color.text_disable_gray));
            }
            else
            {
                text.SetTextColor(View.Resources.GetColor(Resource.Color.text_gray));
            }
        }
    }
}
