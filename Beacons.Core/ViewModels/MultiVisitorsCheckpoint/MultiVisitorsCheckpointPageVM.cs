/*
 * Builds the view model for a checkpoint page that serves several visitors at once. The
 * constructor keeps the line and checkpoint, creates every label, counter, button, indicator and
 * the visitor list, and uses the checkpoint's current time slot to decide whether the status line,
 * the running interval timer and the end-service button are live. The counter texts, the list
 * contents and the barcode callback are filled in later by other code. IntervalDuration turns its
 * integer into text through SecondsToIntervalDurationString.
 */
using System;
using Beacons.Core.Models;
using EnCore.Presentation.Frames;
using EnCore.Presentation;
using Beacons.Core.ViewModels._common;
using Beacons.Core.Languages;

namespace Beacons.Core.ViewModels.MultiVisitorsCheckpoint
{
    public class MultiVisitorsCheckpointPageVM : PageVM
    {
        public MultiLanguageLabel Title { get; private set; }
        public MultiLanguageLabel StatusText { get; private set; }
        public ValueFrame<int> IntervalDuration { get; private set; }
        public TextFrame OccupiedPlacesNumber { get; private set; }
        public MultiLanguageLabel OccupiedPlacesText { get; private set; }
        public TextFrame WaitingPlacesNumber { get; private set; }
        public MultiLanguageLabel WaitingPlacesText { get; private set; }
        public TextFrame FreePlacesNumber { get; private set; }
        public MultiLanguageLabel FreePlacesText { get; private set; }
        public MultiLanguageButton AddVisitorButton { get; private set; }
        public MultiLanguageButton StopServiceButton { get; private set; }
        public IndicatorFrame StopServiceLoadingIndicator { get; private set; }
        public ListFrame<VisitorItemVM> Visitors { get; private set; }
        public MultiLanguageLabel NobodyComingText { get; private set; }
        public Action<string> OnBarcodeScanned { get; internal set; }
        public IndicatorFrame LoadingIndicator { get; private set; }
        public IndicatorFrame TooLongIntervalIndicator { get; private set; }
        /// <summary>
        /// Line and Checkpoint are set only by the constructor here and are read by the controllers
        /// that work on this page.
        /// </summary>
        internal LineDTO Line { get; set; }
        internal CheckpointDTO Checkpoint { get; set; }

        public MultiVisitorsCheckpointPageVM(LineDTO line, CheckpointDTO checkpoint)
        {
            Line = line;
            Checkpoint = checkpoint;

            Title = new MultiLanguageLabel { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_Title, Parameter = Checkpoint.Name };
            StatusText = new MultiLanguageLabel { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_CheckpointStatus };
            IntervalDuration = new ValueFrame<int> { ValueToString = SecondsToIntervalDurationString };
            StopServiceButton = new MultiLanguageButton { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_EndService };

            if (Checkpoint.CurrentTimeSlotStartTime != null)
            {
                // The interval is measured from the last end of service when there is one,
                // otherwise from the start of the current time slot.
                var time = Checkpoint.LastEndServiceTime ?? (DateTime)Checkpoint.CurrentTimeSlotStartTime;
                StatusText.Parameter = (time).ToString("HH:mm");
                // Now is shifted by TimeZoneOffset hours before subtracting, so both sides are on
                // the line's clock. For example, with offset 3 at 10:00 UTC the line time is
                // 13:00, and a slot that began at 12:30 gives 1800 seconds.
                IntervalDuration.Value = (int)(DateTime.UtcNow.AddHours(Line.TimeZoneOffset) - time).TotalSeconds;
            }
            else
            {
                // Without an active time slot there is nothing to time, so the status and timer
                // are hidden and the end-service button is shown but cannot be pressed.
                StatusText.Hide();
                IntervalDuration.Hide();
                StopServiceButton.ShowButDisable();
            }

            OccupiedPlacesNumber = new TextFrame();
            OccupiedPlacesText = new MultiLanguageLabel { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_OccupiedPlaces };
            WaitingPlacesNumber = new TextFrame();
            WaitingPlacesText = new MultiLanguageLabel { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_Waiting };
            FreePlacesNumber = new TextFrame();
            FreePlacesText = new MultiLanguageLabel { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_FreePlaces };
            AddVisitorButton = new MultiLanguageButton { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_AddVisitor };
            StopServiceLoadingIndicator = new IndicatorFrame();
            Visitors = new ListFrame<VisitorItemVM>();
            NobodyComingText = new MultiLanguageLabel { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_NobodyComing };
            LoadingIndicator = new IndicatorFrame();
            TooLongIntervalIndicator = new IndicatorFrame();
        }

        /// <summary>
        /// Formats elapsed seconds as minutes, then two-digit seconds, then a trailing space. A
        /// negative value, which occurs when the reference time is ahead of the line clock, becomes
        /// "0:00". Only the Minutes component is used, so whole hours drop out: 125 gives "2:05 ",
        /// and 3725 (1 h 2 min 5 s) also gives "2:05 ".
        /// </summary>
        string SecondsToIntervalDurationString(int seconds)
        {
            if (seconds < 0) return "0:00";
            var timeSpan = TimeSpan.FromSeconds(seconds);
            var formattedTime = $"{timeSpan.Minutes}:{timeSpan.ToString("ss")} ";
            return formattedTime; 
        }
    }
}
