/*
 * Builds the view model for a checkpoint page that admits several visitors, from a line and a
 * checkpoint. The constructor decides whether a running service interval is shown: with a current
 * time slot it fills the start time and the elapsed seconds, otherwise it hides the four interval
 * elements. The visitor and error panels start hidden, and the scan, settings and click-outside
 * actions are left for other code to assign.
 */
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.ViewModels._common;

namespace Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage
{
    public class SimpleMultiVisitorsCheckpointPageVM : PageVM
    {
        public MultiLanguageLabel Title { get; private set; }

        public CommandFrame ShowSettings { get; } = new CommandFrame();

        public MultiLanguageLabel StartedAtText { get; private set; }
        public TextFrame StartTime { get; private set; }

        public MultiLanguageLabel RunningForText { get; private set; }
        public ValueFrame<int> IntervalDuration { get; private set; }

        public MultiLanguageButton SearchVisitorButton { get; private set; }

        public MultiLanguageButton StopServiceButton { get; private set; }

        public MultiLanguageLabel NobodyComingText { get; private set; }

        /// <summary>
        /// Both scan callbacks can be set only from inside the assembly; the constructor leaves
        /// them null.
        /// </summary>
        public Action<string> OnBarcodeScannedByLaser { get; internal set; }
        public Action<string> OnBarcodeScannedByCamera { get; internal set; }
        public IndicatorFrame ContiniousScanIsEnabled { get; } = new IndicatorFrame();

        public IndicatorFrame LoadingIndicator { get; } = new IndicatorFrame();

        public IndicatorFrame TooLongIntervalIndicator { get; private set; }

        public VisitorPanelFrame NewVisitor { get; internal set; }

        public ErrorPanelFrame ErrorPanel { get; internal set; }

        internal LineDTO Line { get; set; }

        internal CheckpointDTO Checkpoint { get; set; }

        internal int DisplayDelayForValidPosition { get; set; } = 15;

        internal bool VibrateWhenNextGroup { get; set; } = true;

        internal bool PlaySoundOnEachScan { get; set; } = true;






        public SimpleMultiVisitorsCheckpointPageVM(LineDTO line, CheckpointDTO checkpoint)
        {

            Line = line;
            Checkpoint = checkpoint;

            Title = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_Title,
                Parameter = Checkpoint.Name
            };

            StartedAtText = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_StartedAt
            };

            StartTime = new TextFrame();

            RunningForText = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_RunningFor
            };

            IntervalDuration = new ValueFrame<int>();

            StopServiceButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_EndService
            };

            // Timing is shown only while a slot is running, and LastEndServiceTime, when present,
            // wins over the slot start, so the timer counts from the last end of service.
            if (Checkpoint.CurrentTimeSlotStartTime != null)
            {
                var resultStartTime = Checkpoint.LastEndServiceTime ?? Checkpoint.CurrentTimeSlotStartTime.Value;
                // The start is treated as UTC and shifted by the line's whole-hour offset for
                // display, e.g. 08:30:00 with offset 2 shows 10:30:00.
                StartTime.Text = resultStartTime.AddHours(Line.TimeZoneOffset).ToString("HH:mm:ss");
                IntervalDuration.ValueToString = SecondsToIntervalDurationString;
                // Whole seconds elapsed since the chosen start, truncated by the cast; a start in
                // the future gives a negative number, which the formatter shows as 0:00.
                IntervalDuration.Value = (int)((DateTime.UtcNow - resultStartTime).TotalSeconds);
            }
            else
            {
                StartedAtText.Hide();
                StartTime.Hide();
                IntervalDuration.Hide();
                RunningForText.Hide();
            }

            SearchVisitorButton = new MultiLanguageButton
            {
                Key = TranslationKey.NightClubCheckpoint_Search
            };

            NobodyComingText = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Nobody
            };


            TooLongIntervalIndicator = new IndicatorFrame();


            // The visitor panel takes the line for its time zone, chat support and additional
            // field name.
            NewVisitor = new VisitorPanelFrame(line);
            NewVisitor.Hide();

            ErrorPanel = new ErrorPanelFrame();
            ErrorPanel.Hide();

        }


        /// <summary>
        /// Formats seconds as minutes:seconds with a trailing space, e.g. 125 gives "2:05 ". Only
        /// the Minutes component is used, so whole hours are dropped: 3725 seconds (1 h 2 min 5 s)
        /// also shows "2:05 ".
        /// </summary>
        private string SecondsToIntervalDurationString(int seconds)
        {
            if (seconds < 0)
                return "0:00";


            var time = TimeSpan.FromSeconds(seconds);


            return $"{time.Minutes}:{time.ToString("ss")} ";
        }




        public Action ClickOutside { get; internal set; }
    }
}
