/*
 * Keeps the end-service label's color in step with the stop-service button. A disabled button
 * gives the lighter very_light_2 color, and any other state gives the color behind a numeric
 * resource id.
 */
using Android.Widget;
using Beacons.Core.ViewModels.MultiVisitorsCheckpoint;
using EnCore.Presentation;

namespace Beacons.Droid.Views.MultiVisitorsCheckpointPage.Controllers
{
    public class EndServiceTextColorController : BindingController<MiltiVIsitorsCheckpointActivity, MultiVisitorsCheckpointPageVM>
    {
        protected override void Bind()
        {
            // Subscribing only reacts to later changes, so the handler is also called once here to
            // set the initial color.
            SubscribeOnPropertyChanged(Frame.StopServiceButton, nameof(Frame.StopServiceButton.State), OnStopServiceButtonStateChanged);
            OnStopServiceButtonStateChanged();
        }

        private void OnStopServiceButtonStateChanged()
        {
            var stopServiceText = View.FindViewById<TextView>(Resource.Id.text_end_service);
            if (Frame.StopServiceButton.State == FrameState.Disabled)
            {
                stopServiceText.SetTextColor(View.Resources.GetColor(Resource.Color.color_primary_very_light_2));
            }
            else
            {
                stopServiceText.SetTextColor(View.Resources.GetColor(2131034334));
            }
        }
    }
}
