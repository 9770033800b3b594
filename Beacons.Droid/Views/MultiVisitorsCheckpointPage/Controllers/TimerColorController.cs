/*
 * Recolors the activity's exposed interval duration text whenever the too-long-interval indicator
 * appears or disappears.
 */
using Beacons.Core.ViewModels.MultiVisitorsCheckpoint;
using EnCore.Presentation;

namespace Beacons.Droid.Views.MultiVisitorsCheckpointPage.Controllers
{
    public class TimerColorController : BindingController<MiltiVIsitorsCheckpointActivity, MultiVisitorsCheckpointPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.TooLongIntervalIndicator, nameof(Frame.TooLongIntervalIndicator.Exists), OnTooLongIntervalIndicatorChanged);
            // Called once at bind time so the color is right before any change is raised.
            OnTooLongIntervalIndicatorChanged();
        }

        private void OnTooLongIntervalIndicatorChanged()
        {
            // While the indicator exists, the text uses the numeric resource id color; otherwise
            // it uses very_light_2.
            if (Frame.TooLongIntervalIndicator.Exists)
            {
                View.IntervalDurationText.SetTextColor(View.Resources.GetColor(2131034334));
            }
            else
            {
                View.IntervalDurationText.SetTextColor(View.Resources.GetColor(Resource.Color.color_primary_very_light_2));
            }
        }
    }
}
