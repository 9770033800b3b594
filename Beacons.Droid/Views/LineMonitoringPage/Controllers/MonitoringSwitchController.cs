/*
 * Shows the CheckBoxForeground layout while the monitoring switch frame is Loading and hides it
 * otherwise. Tapping that layout invokes the frame's ShowImpossibleActivating callback, if one is
 * set.
 */
using Android.Views;
using EnCore.Presentation;
using Beacons.Core.ViewModels.LineMonitoringPage;
using System;

namespace Beacons.Droid.Views.LineMonitoringPage.Controllers
{
    public class MonitoringSwitchController : BindingController<LineMonitoringPageActivity, LineMonitoringPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.MonitoringCheckBox, nameof(Frame.MonitoringCheckBox.State), OnMonitoringCheckBoxStateChanged);
            // Called once directly, so the layout matches the current state before any change is
            // reported.
            OnMonitoringCheckBoxStateChanged();
            View.CheckBoxForeground.Click += CheckBoxForeground_Click;
        }

        private void OnMonitoringCheckBoxStateChanged()
        {
            if (Frame.MonitoringCheckBox.State == FrameState.Loading)
			{
                View.CheckBoxForeground.Visibility = ViewStates.Visible;
            }
			else
			{
                View.CheckBoxForeground.Visibility = ViewStates.Gone;
            }
        }

		private void CheckBoxForeground_Click(object sender, EventArgs e)
		{
			Frame.ShowImpossibleActivating?.Invoke();
		}

        protected override void Unbind()
		{
            // Removing the handler keeps a later Bind from attaching a second one.
            View.CheckBoxForeground.Click -= CheckBoxForeground_Click;
			base.Unbind();
		}
	}
}
