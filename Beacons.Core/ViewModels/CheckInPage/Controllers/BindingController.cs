/*
 * Wires the check-in page. The accept and close buttons go back and then run the page's callbacks.
 * An early or late result plays a sound and vibrates, and an on-time indicator schedules an
 * automatic close.
 */
using Beacons.Core.Servicies;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.CheckInPage.Controllers
{
	public class BindingController : BindingController<ICheckInPageView, CheckInPageVM>
	{
		private ITimer _timer;

		protected override void Bind()
		{
			Frame.AcceptAnywayButton.Execute = Accept;
			Frame.CloseButton.Execute = CloseView;

			if (Frame.TooEarlyIndicator.Exists || Frame.TooLateIconIndicator.Exists)
			{
				SignalizationService.PlayInAdvanceSound();
				SignalizationService.Vibrate(3);
			}

			if (Frame.OnTimeIndicator.Exists)
			{
				_timer = global::EnCore.Timer.Main.SheduleAction(CloseView, 3000);
			}
		}

		private void Accept()
		{
			View?.GoBack();

			Frame.OnAccepted?.Invoke();
		}

		private void CloseView()
		{
			// Disposing the timer stops the scheduled close from firing after a manual close.
			_timer?.Dispose();
			_timer = null;

			View?.GoBack();

			Frame.OnClosed?.Invoke();
		}

		private ISignalizationService SignalizationService => Service<ISignalizationService>.GetInstance();
	}
}
