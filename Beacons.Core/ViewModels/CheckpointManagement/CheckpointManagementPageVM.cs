/*
 * Builds the display frames for managing one checkpoint: its name, an editable host name, its
 * operating start and end times, an on/off switch, a progress indicator and an apply button. The
 * constructor reads all values once from the given ICheckpoint and only copies them into frames;
 * nothing here writes back to the checkpoint. Stored times are shifted by the line's time-zone
 * offset, and the time rows are hidden for users who lack the right to open and close checkpoints.
 * ChangeCheckopintState has an internal setter, so the state-change action is supplied by other
 * code in the assembly.
 */
namespace Beacons.Core.ViewModels.CheckpointManagement
{
    using System;
    using Beacons.Core.Languages;
    using Beacons.Core.Models;
    using Beacons.Core.ViewModels._common;
    using EnCore;
    using EnCore.Presentation;
    using EnCore.Presentation.Frames;
    using Servicies;

    public class CheckpointManagementPageVM : PageVM
    {
        public TextFrame Title { get; private set; }

        public MultiLanguageTextEditorFrame HostName { get; private set; }

        public MultiLanguageLabel StartTimeText { get; private set; }
        public ValueFrame<DateTime> StartTimeValue { get; private set; }

        public MultiLanguageLabel EndTimeText { get; private set; }
        public ValueFrame<DateTime> EndTimeValue { get; private set; }
        public CheckBoxFrame SwitchState { get; private set; }
        public IndicatorFrame ChangeStateProcessIndicator { get; private set; }

        /// <summary>
        /// Left null by the constructor; whoever shows this page must assign it before the switch
        /// can trigger a state change.
        /// </summary>
        public Action ChangeCheckopintState { get; internal set; }

        public MultiLanguageButton ApplyChangesButton { get; private set; }

        internal ICheckpoint Checkpoint { get; set; }

        /// <summary>
        /// Offset in hours that is added to the stored operating times before they are shown.
        /// </summary>
        internal double LineTimeZoneOffset { get; set; }

        public CheckpointManagementPageVM(ICheckpoint checkpoint, double lineTimeZoneOffset)
        {
            Checkpoint = checkpoint;
            LineTimeZoneOffset = lineTimeZoneOffset;

            Title = new TextFrame { Text = Checkpoint.CheckpointData.Name };

            HostName = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.Monitoring_CheckpointManagement_HostName,
                Text = Checkpoint.CheckpointData.HostName
            };

            StartTimeText = new MultiLanguageLabel { Key = TranslationKey.Monitoring_CheckpointManagement_StartTime };
            // Example: OperatingFrom 06:00 with an offset of 3 shows "09:00"; the HH:mm format
            // drops the date, so a shift past midnight is not visible.
            StartTimeValue = new ValueFrame<DateTime>
            {
                Value = Checkpoint.CheckpointData.OperatingFrom.AddHours(LineTimeZoneOffset),
                ValueToString = time => time.ToString("HH:mm")
            };
            // Hiding only affects visibility; the value frames are still built and filled, so code
            // reading them gets valid times for every user.
            if (!Application.UserRights.CanGiveOpenAndCloseCheckpoints)
            {
                StartTimeText.Hide();
                StartTimeValue.Hide();
            }

            EndTimeText = new MultiLanguageLabel { Key = TranslationKey.Monitoring_CheckpointManagement_EndTime };
            EndTimeValue = new ValueFrame<DateTime>
            {
                Value = Checkpoint.CheckpointData.OperatingTo.AddHours(LineTimeZoneOffset),
                ValueToString = time => time.ToString("HH:mm")
            };
            if (!Application.UserRights.CanGiveOpenAndCloseCheckpoints)
            {
                EndTimeText.Hide();
                EndTimeValue.Hide();
            }

            // The switch starts checked for both Started and the transitional Starting status;
            // every other status starts unchecked.
            SwitchState = new CheckBoxFrame { Checked = Checkpoint.CheckpointData.Status == CheckpointStatus.Started || Checkpoint.CheckpointData.Status == CheckpointStatus.Starting };
            ChangeStateProcessIndicator = new IndicatorFrame();

            ApplyChangesButton = new MultiLanguageButton { Key = TranslationKey.Monitoring_CheckpointManagement_Apply };
        }
    }
}
