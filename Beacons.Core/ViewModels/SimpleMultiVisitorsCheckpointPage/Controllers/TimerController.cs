/*
 * While the checkpoint has a current time slot, a loop ticking every second shows the elapsed
 * service time and flags when the slot is within two minutes of its expected end. While flagged, a
 * second loop vibrates and animates the timer every minute. Once elapsed time is a minute or more
 * past the slot length, the stop-service command runs at most every two minutes. The two loops
 * share boolean flags that stop them, and Unbind sets those flags.
 */
using System;
using System.Threading.Tasks;
using Beacons.Core.Servicies;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage.Controllers
{
    public class TimerController : BindingController<ISimpleMultiVisitorsCheckpointPageView, SimpleMultiVisitorsCheckpointPageVM>
    {
        /// <summary>
        /// Checked after each one-second delay; once true, the per-second loop ends.
        /// </summary>
        private bool _stopSecondsRefresh;
        /// <summary>
        /// Checked after each one-minute delay; true ends the per-minute loop.
        /// </summary>
        private bool _stopMinutesRefresh;
        /// <summary>
        /// True while a per-minute loop runs, so a second one is not started.
        /// </summary>
        private bool _signalizeAndVibrateEveryMinute;
        /// <summary>
        /// Time the stop-service command last ran; the default value lets the first run happen at
        /// once.
        /// </summary>
        private DateTime _lastNextGroupSuggestionShown;
        private ISignalizationService SignalizationService => Service<ISignalizationService>.GetInstance();

        protected override void Bind()
        {
            _lastNextGroupSuggestionShown = default;
            if (Frame.Checkpoint.CurrentTimeSlotStartTime.HasValue)
            {
                RefreshCheckpointTimeDuration();
                // The flag is cleared once the first tick has been scheduled; the loop reads it
                // only after its one-second delay, so it sees false.
                _stopSecondsRefresh = false;
            }
        }

        /// <summary>
        /// Each call ticks, waits 1000 ms, then calls itself again unless the stop flag is set.
        /// </summary>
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
            // Elapsed time is counted from the last end of service if there is one, otherwise from
            // the slot start, against UtcNow; only the displayed time is shifted by the line's
            // offset.
            var startTime = Frame.Checkpoint.LastEndServiceTime == null ? Frame.Checkpoint.CurrentTimeSlotStartTime.Value : Frame.Checkpoint.LastEndServiceTime.Value;
            Frame.StartTime.Text = startTime.AddHours(Frame.Line.TimeZoneOffset).ToString("HH:mm:ss");
            var secondsDuration = (int)(DateTime.UtcNow - startTime).TotalSeconds;
            // Length of the current slot in seconds, from its start to its expected stop time.
            var timeslotInterval = (Frame.Checkpoint.ExpectedCurrentTimeSlotStopTime.Value - Frame.Checkpoint.CurrentTimeSlotStartTime.Value).TotalSeconds;

            // Example: for a 600-second slot the indicator appears once more than 480 seconds have
            // passed.
            if (secondsDuration > timeslotInterval - 120)
            {
                Frame.TooLongIntervalIndicator.Exists = true;
                _stopMinutesRefresh = false;

                // Starts the per-minute loop only if one is not already running.
                if (!_signalizeAndVibrateEveryMinute)
                {
                    VibrateAndAnimateCheckpointDuration();
                }
            }
            else
            {
                // Leaving the warning zone ends the per-minute loop at its next check and allows a
                // new one to start later.
                Frame.TooLongIntervalIndicator.Exists = false;
                _stopMinutesRefresh = true;
                _signalizeAndVibrateEveryMinute = false;
            }

            Frame.IntervalDuration.Value = secondsDuration;

            ShowSuggestNextGroupIfNeeded(secondsDuration, timeslotInterval);
        }

        private void ShowSuggestNextGroupIfNeeded(int seconds, double timeslotInterval)
        {
            // Example: for a 600-second slot the command runs at 660 seconds elapsed, then again
            // no sooner than two minutes later.
            if (seconds - timeslotInterval >= 60 && (DateTime.Now - _lastNextGroupSuggestionShown) > TimeSpan.FromMinutes(2))
            {
                Frame.StopServiceButton.Execute();
                _lastNextGroupSuggestionShown = DateTime.Now;
            }
        }


        /// <summary>
        /// The flag is set first to prevent duplicate loops; the loop repeats every 60000 ms until
        /// the minutes stop flag is set.
        /// </summary>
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
            // Vibrates only when the page's vibrate-when-next-group setting is on.
            if (Frame.VibrateWhenNextGroup)
            {
                SignalizationService.Vibrate(2);
            }

            View?.AnimateTimer();
        }

        /// <summary>
        /// Setting both stop flags ends both loops at their next check after a delay.
        /// </summary>
        protected override void Unbind()
        {
            _stopSecondsRefresh = true;
            _stopMinutesRefresh = true;
            _signalizeAndVibrateEveryMinute = false;
            base.Unbind();
        }
    }
}
