/*
 * Builds the display state of one row in a checkpoint's visitor list as frames the view binds to.
 * The first constructor fills the frames from a live position and from its line, looked up in
 * Application.CurrentLines; when no line is found, the line-dependent hiding is skipped. The
 * second builds a row for a time slot with a code and shows little beyond name, state text and
 * visitor count. The third reuses the second for a row that carries a visitor panel.
 * UpdateServiceActions derives the near indicator from the position state and can run again after
 * construction.
 */
namespace Beacons.Core.ViewModels.CheckpointMonitoringPage
{
    using Beacons.Core.Extentions;
    using Beacons.Core.Languages;
    using Beacons.Core.Models;
    using Beacons.Core.Servicies;
    using Beacons.Core.ViewModels._common;
    using Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage;
    using EnCore.Presentation;
    using EnCore.Presentation.Frames;
    using System;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Checkpoint, Position and OpenSelectCheckpoint are set only by the position constructor and
    /// stay null in slot and visitor-panel rows.
    /// </summary>
    public class CustomerItemVM : ItemVM
    {
        public TextFrame AdditionalInfoName { get; } = new TextFrame();
        public TextFrame AdditionalInfoValue { get; } = new TextFrame();
        public TextFrame Name { get; private set; }
        public TextFrame PositionAndCalledTime { get; private set; }
        public TextFrame RangedBeaconName { get; private set; }
        public IndicatorFrame IsNear { get; private set; }
        public MultiLanguageLabel WaitingMode { get; private set; }
        public TextFrame Service { get; private set; }
        public MultiLanguageLabel Comments { get; private set; }
        public MultiLanguageLabel StaffComments { get; private set; }
        public MultiLanguageNumericLabel VisitorsCount { get; private set; }
        public MultiLanguageLabel Distance { get; private set; }
        public MultiLanguageLabel OfflineSince { get; private set; }
        public ValueFrame<int> WaitingTime { get; private set; }
        public MessagesIndicatorFrame UnreadMessages { get; private set; }
        public MultiLanguageButton SuggestedActionButton { get; private set; }
        public IPosition Position { get; private set; }
        public CheckpointDTO Checkpoint { get; private set; }
        public ValueFrame<bool> IsMonitored { get; private set; }
        public IndicatorFrame IsVisitorInfo { get; private set; } = new IndicatorFrame();
        public VisitorPanelFrame VisitorPanel { get; private set; }
        /// <summary>
        /// Taken from the position data, passed in for a slot row, or long.MinValue for a
        /// visitor-panel row.
        /// </summary>
        internal long PositionId { get; private set; }
        internal Action<Action<long>> OpenSelectCheckpoint { get; private set; }

        /// <summary>
        /// lineTimeZoneOffset is in hours; it is passed to the name lookup and added to the
        /// appointment interval times.
        /// </summary>
        public CustomerItemVM(IPosition position, CheckpointDTO checkpoint, double lineTimeZoneOffset, Action<Action<long>> openSelectCheckpoint)
        {
            Position = position;
            Checkpoint = checkpoint;
            OpenSelectCheckpoint = openSelectCheckpoint;
            PositionId = position.PositionData.PositionId;

            Name = new TextFrame
            {
                Text = position.PositionData.GetCustomerNameByPositionIdentity(lineTimeZoneOffset),

            };
            PositionAndCalledTime = new TextFrame
            {
                Text = position.PositionData.GetStateInfo() + ", " + Checkpoint.Name
            };
            IsNear = new IndicatorFrame();
            RangedBeaconName = new TextFrame()
            {
                Text = position.PositionData.RangedBeacons,
            };
            // An empty value hides its frame, here and likewise for Service, Comments and
            // StaffComments below.
            if (RangedBeaconName.Text.IsNullOrEmpty()) RangedBeaconName.Hide();

            WaitingMode = new MultiLanguageLabel()
            {
                Key = TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeASAP,
            };
            // Line ids are strings, so LineId is compared through ToString. A null CurrentLines or
            // no match leaves line null, and then the line-based hiding of VisitorsCount, Distance
            // and UnreadMessages does not happen.
            var line = Application.CurrentLines?.FirstOrDefault(x => x.LineData.Id == Position.PositionData.LineId.ToString());
            // The appointment key needs a postponed call with both interval ends set; every other
            // combination falls back to the WaitingModeASAP key. Example: a begin of 08:00 and an
            // end of 08:30 with an offset of 3 show 11:00 and 11:30.
            if (position.PositionData.PostponedCall)
            {
                if (position.PositionData.PostponedCallIntervalBegin != null)
                {
                    if (position.PositionData.PostponedCallIntervalEnd != null)
                    {
                        WaitingMode.Key = TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeAppointment;
                        WaitingMode.Parameters = new object[]
                        {
                            position.PositionData.PostponedCallIntervalBegin.Value.AddHours(lineTimeZoneOffset).ToString("HH:mm", CultureInfo.InvariantCulture),
                            position.PositionData.PostponedCallIntervalEnd.Value.AddHours(lineTimeZoneOffset).ToString("HH:mm", CultureInfo.InvariantCulture)
                        };
                    }
                    else
                        WaitingMode.Key = TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeASAP;
                }
                else
                    WaitingMode.Key = TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeASAP;
            }
            else
                WaitingMode.Key = TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeASAP;


            Service = new TextFrame()
            {
                Text = Position.PositionData.ServiceName
            };
            if (Position.PositionData.ServiceName.IsNullOrEmpty()) Service.Hide();

            Comments = new MultiLanguageLabel()
            {
                Key = TranslationKey.Monitoring_LineMonitoringPage_Comment,
                Parameter = Position.PositionData.Comment
            };
            if (Position.PositionData.Comment.IsNullOrEmpty()) Comments.Hide();

            StaffComments = new MultiLanguageLabel()
            {
                Key = TranslationKey.Monitoring_LineMonitoringPage_StaffComment,
                Parameter = Position.PositionData.StaffComment
            };
            if (Position.PositionData.StaffComment.IsNullOrEmpty()) StaffComments.Hide();

            // Name and value are hidden together whenever the position has no value, even if the
            // line names the field.
            AdditionalInfoName.Text = line?.LineData.AdditionalFieldName;
            AdditionalInfoValue.Text = Position.PositionData.AdditionalFieldValue;

            AdditionalInfoName.SetHidden(AdditionalInfoValue.Text.IsNullOrEmpty());
            AdditionalInfoValue.SetHidden(AdditionalInfoValue.Text.IsNullOrEmpty());

            IsMonitored = new ValueFrame<bool>()
            {
                Value = false
            };
            VisitorsCount = new MultiLanguageNumericLabel()
            {
                SingleKey = TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson,
                MultiKey = TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons,
                Value = Position.PositionData.RegisteredPersonsQuantity,
            };
            // Hidden only when the line is known and does not manage participant numbers.
            if (line != null && !line.LineData.ManageParticipantsNumber) VisitorsCount.Hide();

            Distance = new MultiLanguageLabel()
            {
                Key = TranslationKey.Monitoring_CheckpointMonitoring_Distance,
            };
            if (Position.PositionData.DistanceToStore != null)
            {
                // The pattern holds a literal space rather than the culture's group separator.
                Distance.Parameter = Position.PositionData.DistanceToStore.Value.ToString("# ##0");
                Distance.ShowAndEnable();
            }
            else
            {
                Distance.Hide();
            }
            // Runs after the DistanceToStore check. A line without GPS positioning, or an SMS or
            // paper-ticket position, therefore hides the distance even when one is known.
            if ((line != null && !line.LineData.CalculatePositionByGPS)
            || Position.PositionData.PositionIdentity == PositionIdentity.SMS
            || Position.PositionData.PositionIdentity == PositionIdentity.PaperTicket)
                Distance.Hide();

            OfflineSince = new MultiLanguageLabel()
            {
                Key = TranslationKey.Monitoring_CheckpointMonitoring_OfflineSince,
                Parameter = Position.PositionData.OfflineSince
            };
            if (Position.PositionData.OfflineSince == null)
                OfflineSince.Hide();
            
            WaitingTime = new ValueFrame<int>()
            {
                Value = Position.PositionData.WaitingTime,
                ValueToString = SecondsToStings,
            };
            // Waiting time shows only while the visitor is moving to the checkpoint or in line
            // extra time.
            if (Position.PositionData.PositionState != PositionState.MovingToCheckPoint &&
                Position.PositionData.PositionState != PositionState.InLineExtraTime)
            {
                WaitingTime.Hide();
            }

            SuggestedActionButton = new MultiLanguageButton();

            UnreadMessages = new MessagesIndicatorFrame()
            {
                Value = Position.PositionData.UnreadMessages,
            };
            // Hidden only when the line is known and has no chat.
            if (line != null && !line.LineData.SupportsChat) UnreadMessages.Hide();

            UpdateServiceActions();
        }

        public CustomerItemVM(
            long positionId,
            int visitorsCount,
            DateTime startTime,
            DateTime endTime,
            string code)
        {
            PositionId = positionId;
            // Start and end in 24-hour form followed by the code in brackets, e.g. 09:00 - 09:30
            // (A12).
            Name = new TextFrame
            {
                Text = startTime.ToString("HH:mm", CultureInfo.InvariantCulture) + " - "
                + endTime.ToString("HH:mm", CultureInfo.InvariantCulture)
                + " (" + code + ")"
            };
            // Slot rows always show the called-to-checkpoint state text, translated in the
            // language current at construction.
            PositionAndCalledTime = new TextFrame
            {
                Text = Language.Translate(TranslationKey.Monitoring_PositionState_CalledToCheckPoint)
            };
            IsNear = new IndicatorFrame();
            RangedBeaconName = new TextFrame();
            RangedBeaconName.Hide();

            WaitingMode = new MultiLanguageLabel()
            {
                Key = TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeASAP
            };

            Service = new TextFrame();
            Service.Hide();

            Comments = new MultiLanguageLabel();
            Comments.Hide();

            StaffComments = new MultiLanguageLabel();
            StaffComments.Hide();

            AdditionalInfoName.Hide();
            AdditionalInfoValue.Hide();
            
            IsMonitored = new ValueFrame<bool>()
            {
                Value = false
            };
            VisitorsCount = new MultiLanguageNumericLabel()
            {
                SingleKey = TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson,
                MultiKey = TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons,
                Parameter = visitorsCount,
            };

            Distance = new MultiLanguageLabel();
            Distance.Hide();

            OfflineSince = new MultiLanguageLabel()
            {
                Key = TranslationKey.Monitoring_CheckpointMonitoring_OfflineSince
            };
            OfflineSince.Hide();

            WaitingTime = new ValueFrame<int>();
            WaitingTime.Hide();

            SuggestedActionButton = new MultiLanguageButton();
            SuggestedActionButton.Hide();
            
            UnreadMessages = new MessagesIndicatorFrame()
            {
                Value = 0,
            };
            UnreadMessages.Hide();

            UpdateServiceActions();
        }

        /// <summary>
        /// Chains with long.MinValue as id, the current time for both ends and a null code. Name
        /// therefore reads like 14:05 - 14:05 (). IsVisitorInfo.Exists then marks the row as a
        /// visitor panel.
        /// </summary>
        public CustomerItemVM(VisitorPanelFrame visitorPanelFrame) : this( long.MinValue, 0, DateTime.Now, DateTime.Now, null)
        {
            IsVisitorInfo.Exists = true;
            VisitorPanel = visitorPanelFrame;
        }

        /// <summary>
        /// Position is null for slot and visitor-panel rows, so they fall back to ServiceStarted
        /// and always get IsNear.Exists true. Position rows get it only in the near, moving,
        /// called, called-after-extra-time and service-started states.
        /// </summary>
        public void UpdateServiceActions()
        {
            var state = Position?.PositionData.PositionState ?? PositionState.ServiceStarted;
            if (
            state == PositionState.NearCheckPoint ||
            state == PositionState.MovingToCheckPoint ||
            state == PositionState.CalledToCheckPoint ||
            state == PositionState.CalledToCheckPointAfterExtraTime ||
            state == PositionState.ServiceStarted)
            {
                IsNear.Exists = true;
            }
            else
            {
                IsNear.Exists = false;
            }
        }

        /// <summary>
        /// Negative seconds count as zero. Adding 0.49 before rounding makes any part of a minute
        /// above about 0.01 count as a whole minute: 0 s gives 0.49 and so 0, 30 s gives 0.99 and
        /// so 1, 60 s gives 1.49 and so 1, and 61 s gives 1.51 and so 2. Below 60 minutes a minutes
        /// text is produced. From 60 minutes on, the TimeSpan's hour and minute parts are passed,
        /// so 3600 s gives hours 1 and minutes 0.
        /// </summary>
        private string SecondsToStings(int seconds)
        {
            if (seconds <= 0)
                seconds = 0;
            int minutes = (int)Math.Round(TimeSpan.FromSeconds(seconds).TotalMinutes + 0.49);
            if (minutes < 60)
                return Language.Translate(TranslationKey.NightClubCheckpoint_WaitingTime_Min, minutes);
            else
            {
                TimeSpan ts = TimeSpan.FromMinutes(minutes);
                return Language.Translate(TranslationKey.NightClubCheckpoint_WaitingTime_HourMin, ts.Hours, ts.Minutes);
            }
        }

        /// <summary>
        /// Resolved on each access, so translations follow the language current when the call runs.
        /// </summary>
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
