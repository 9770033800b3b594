/*
 * Runs the checkpoint service timer on the multi-visitor page. When a current time slot exists, a
 * one-second loop that reschedules itself recomputes the seconds elapsed since the last service
 * end, or since the slot start if there is none. It shows that value and flags the interval once
 * it comes within two minutes of the slot length. The flag also starts a separate one-minute
 * vibrate-and-animate loop. Unbind sets flags that end both loops at their next wake-up.
 */
using System;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using Beacons.Core.Languages;
using System.Threading.Tasks;

namespace Beacons.Core.ViewModels.MultiVisitorsCheckpoint.Controllers
{
	public class TimerController : BindingController<IMultiVisitorsCheckpointPageView, MultiVisitorsCheckpointPageVM>
	{
		private IMultiVisitorsCheckpointPageView _view;
		private bool _stopSecondsRefresh;
		private bool _stopMinutesRefresh;
		private bool _signalizeAndVibrateEveryMinute;
        private DateTime  _lastNextGroupSuggestionShown;

		protected override void Bind()
		{
			_view = View;
			_lastNextGroupSuggestionShown = new DateTime();
			if (Frame.Checkpoint.CurrentTimeSlotStartTime != null)
			{
				_stopSecondsRefresh = false;
				RefreshCheckpointTimeDuration();
			}
		}

		private async void RefreshCheckpointTimeDuration()
		{
			OnTimerTick();
			await Task.Delay(1000);
			if (!_stopSecondsRefresh)
			{
				RefreshCheckpointTimeDuration();
			}
		}

		private void OnTimerTick()
		{
			DateTime timeFrom = Frame.Checkpoint.LastEndServiceTime ?? Frame.Checkpoint.CurrentTimeSlotStartTime.Value;
			Frame.StatusText.Parameter = timeFrom.ToString("HH:mm");
			// Now is UtcNow shifted by the line's TimeZoneOffset hours. At 12:00 UTC, with offset
			// 3 and timeFrom 14:50, the duration is 600 seconds.
			int duration = (int)(DateTime.UtcNow.AddHours(Frame.Line.TimeZoneOffset) - timeFrom).TotalSeconds;
            DateTime timeToStopService = Frame.Checkpoint.ExpectedCurrentTimeSlotStopTime.Value;
            DateTime timeToStartService = Frame.Checkpoint.CurrentTimeSlotStartTime.Value;
            double timeslotInterval = (timeToStopService - timeToStartService).TotalSeconds;
			// With a 1800-second slot, the flag turns on from 1681 elapsed seconds.
			if (duration > timeslotInterval - 120/*2 min*/)
			{
				Frame.TooLongIntervalIndicator.Exists = true;
				_stopMinutesRefresh = false;
				// This flag keeps later ticks from starting a second minute loop while one is
				// running.
				if (!_signalizeAndVibrateEveryMinute)
				{
					VibrateAndAnimateCheckpointDuration();
				}
			}
			else
			{
				Frame.TooLongIntervalIndicator.Exists = false;
				_stopMinutesRefresh = true;
				// Clearing the flag lets a new minute loop start if the interval grows long again.
				_signalizeAndVibrateEveryMinute = false;
			}
			Frame.IntervalDuration.Value = duration;
            ShowSuggestNextGroupIfNeeded(duration, timeslotInterval);
		}

        private void ShowSuggestNextGroupIfNeeded(int seconds, double timeslotInterval)
        {
            // When elapsed time overruns the slot by 60 seconds or more, this runs the
            // stop-service command at most every two minutes. A 1800-second slot triggers from
            // 1860 seconds.
            if (seconds - timeslotInterval >= 60 && DateTime.Now - _lastNextGroupSuggestionShown > TimeSpan.FromMinutes(2))
            {
                Frame.StopServiceButton.Execute();
                _lastNextGroupSuggestionShown = DateTime.Now;
            }
        }

		private async void VibrateAndAnimateCheckpointDuration()
		{
			_signalizeAndVibrateEveryMinute = true;
			OnMinutesTimerTick();
			await Task.Delay(60000);
			if (!_stopMinutesRefresh)
			{
				VibrateAndAnimateCheckpointDuration();
			}
		}

		private void OnMinutesTimerTick()
		{
			SignalizationService.Vibrate(2);
			_view?.AnimateTimer();
		}

		protected override void Unbind()
		{
			_stopSecondsRefresh = true;
			_stopMinutesRefresh = true;
			_signalizeAndVibrateEveryMinute = false;
			base.Unbind();
		}

		private ISignalizationService SignalizationService
		{
			get { return Service<ISignalizationService>.GetInstance(); }
		}
	}
}
