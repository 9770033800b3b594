/*
 * Colors the interval timer text red while the view model's too-long-interval indicator exists and
 * in the header color otherwise, re-checking each time that frame's Exists property changes.
 */
using EnCore.Presentation;

namespace Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage.Controllers
{
    public class TimerColorController : BindingController<SimpleMultiVisitorsCheckpointActivity, Core.ViewModels.SimpleMultiVisitorsCheckpointPage.SimpleMultiVisitorsCheckpointPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.TooLongIntervalIndicator, nameof(Frame.TooLongIntervalIndicator.Exists), OnTooLongIntervalIndicatorChanged);
            // Runs once right after subscribing, so the color matches the current state before any
            // change is reported.
            OnTooLongIntervalIndicatorChanged();
        }

        private void OnTooLongIntervalIndicatorChanged()
        {
            if(Frame.TooLongIntervalIndicator.Exists)
            {
                View.IntervalDurationText.SetTextColor(View.Resources.GetColor(Resource.Color.redLongInterval));
            }
            else
            {
                View.IntervalDurationText.SetTextColor(View.Resources.GetColor(Resource.Color.main_header_color));
            }
        }
    }
}
