/*
 * Lays a tappable overlay over the monitoring checkbox on the checkpoint monitoring screen. The
 * overlay is shown only while the checkbox frame is Disabled, so taps land on it instead of the
 * checkbox. A tap then asks the page frame to show why activation is impossible.
 */
using System;
using Android.Views;
using EnCore.Presentation;

namespace Beacons.Droid.Views.CheckpointMonitoringPage.Controllers
{
    public class CheckpointAvailabilityController : BindingController<CheckpointMonitoringActivity, Core.ViewModels.CheckpointMonitoringPage.CheckpointMonitoringPageVM>
    { 
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.MonitoringCheckBox, nameof(Frame.MonitoringCheckBox.State), OnMonitoringCheckBoxStateChanged);
            OnMonitoringCheckBoxStateChanged();

            View.CheckBoxForeground.Click += CheckBoxForeground_Click;
        }

        void OnMonitoringCheckBoxStateChanged()
        {
            // Any state other than Disabled removes the overlay with Gone so the checkbox
            // underneath receives taps.
            if (Frame.MonitoringCheckBox.State == FrameState.Disabled)
            {
                View.CheckBoxForeground.Visibility = ViewStates.Visible;
            }
            else
            {
                View.CheckBoxForeground.Visibility = ViewStates.Gone;
            }
        }

        void CheckBoxForeground_Click(object sender, EventArgs e)
        {
            // If no action is assigned, the tap does nothing.
            Frame.ShowImpossibleActivating?.Invoke();
        }

        protected override void Unbind()
        {
            View.CheckBoxForeground.Click -= CheckBoxForeground_Click;

            base.Unbind(); 
        }
    }
}
