/*
 * Presents one queued position of a line as a monitoring list item, turning its position data into
 * text frames, translated labels and a waiting-time value, each shown or hidden by what the data
 * holds. The constructor builds every frame with its fixed translation keys and then calls Update.
 * Update can be called again with fresh position data to refresh the same item. It looks up the
 * position's checkpoint and line in Application's shared lists, and SecondsToStings formats the
 * waiting time in the current language.
 */
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.ViewModels._common;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using EnCore.SystemExtentions;
using System;
using System.Globalization;
using System.Linq;

namespace Beacons.Core.ViewModels.LineMonitoringPage
{
    public class CustomerItemVM : ItemVM
    {
        public TextFrame Name { get; private set; }
        public TextFrame PositionAndCalledTime { get; private set; }
        public TextFrame RangedBeaconName { get; private set; }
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

        public Servicies.IPosition Position { get; private set; }

        internal LineDTO Line { get; private set; }
        internal Action<Servicies.IPosition> OpenChat { get; private set; }
        internal Action<Action<long>> OpenSelectCheckpoint { get; private set; }

        public TextFrame AdditionalInfoName { get; } = new TextFrame();
        public TextFrame AdditionalInfoValue { get; } = new TextFrame();

        /// <summary>
        /// The LineDTO is kept for the item's lifetime, and Update reads its SupportsChat flag on
        /// every call. Its time zone offset is passed to the first Update. The two actions are only
        /// stored here for other code to read.
        /// </summary>
        public CustomerItemVM(Servicies.IPosition position, LineDTO line, Action<Servicies.IPosition> openChat, Action<Action<long>> openSelectCheckpoint)
        {
            OpenChat = openChat;
            Line = line;
            OpenSelectCheckpoint = openSelectCheckpoint;

            Name = new TextFrame();
            PositionAndCalledTime = new TextFrame();
            RangedBeaconName = new TextFrame();
            WaitingMode = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeASAP };
            Service = new TextFrame();
            Comments = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_LineMonitoringPage_Comment };
            StaffComments = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_LineMonitoringPage_StaffComment };
            VisitorsCount = new MultiLanguageNumericLabel() { SingleKey = TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson, MultiKey = TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons };
            Distance = new MultiLanguageLabel();
            OfflineSince = new MultiLanguageLabel() { Key = TranslationKey.Monitoring_CheckpointMonitoring_OfflineSince };
            // The frame formats its integer value through SecondsToStings, so the value is read as
            // a number of seconds.
            WaitingTime = new ValueFrame<int>() { ValueToString = SecondsToStings };
            SuggestedActionButton = new MultiLanguageButton();

            UnreadMessages = new MessagesIndicatorFrame();
            // Hidden straight away for lines without chat; Update sets this visibility again from
            // the same flag each time it runs.
            if (!line.SupportsChat)
            {
                UnreadMessages.Hide();
            }

            Update(position, line.TimeZoneOffset);
        }

        /// <summary>
        /// Overwrites every frame from the given position, so each field's visibility depends only
        /// on the latest data. lineTimeZoneOffset is used for the customer name and, when no
        /// matching line is loaded, for appointment times.
        /// </summary>
        public void Update(Servicies.IPosition position, double lineTimeZoneOffset)
        {
            Position = position;
            Name.Text = Position.PositionData.GetCustomerNameByPositionIdentity(lineTimeZoneOffset);
            // The checkpoint is matched by the position's CheckoutId; when one is found its name
            // follows the state text after a comma, otherwise the state text stands alone.
            var currentCheckpoint = Application.CurrentCheckpoints.FirstOrDefault(x => x.CheckpointData.Id == Position.PositionData.CheckoutId);
            PositionAndCalledTime.Text = Position.PositionData.GetStateInfo() + (currentCheckpoint != null ? ", " + currentCheckpoint.CheckpointData.Name : "");
            RangedBeaconName.Text = position.PositionData.RangedBeacons;
            if (RangedBeaconName.Text.IsNullOrEmpty())
                RangedBeaconName.Hide();
            else
                RangedBeaconName.ShowAndEnable();

            // LineId is compared as a string with the loaded lines' Id. A null CurrentLines list
            // or no match leaves line null, which hides the distance but keeps the visitor count
            // visible.
            Servicies.ILine line = Application.CurrentLines?.FirstOrDefault(x => x.LineData.Id == Position.PositionData.LineId.ToString());

            // The appointment wording needs the postponed flag and both interval ends, or the
            // label falls back to the ASAP key. Each end is shifted by the offset in hours and
            // printed as HH:mm, so 08:30 with an offset of 2 shows 10:30.
            if (position.PositionData.PostponedCall
                && position.PositionData.PostponedCallIntervalBegin != null
                && position.PositionData.PostponedCallIntervalEnd != null)
            {
                WaitingMode.Key = TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeAppointment;
                WaitingMode.Parameters = new[] {
                    position.PositionData.PostponedCallIntervalBegin.Value.AddHours(line?.LineData.TimeZoneOffset ?? lineTimeZoneOffset).ToString("HH:mm", CultureInfo.InvariantCulture),
                    position.PositionData.PostponedCallIntervalEnd.Value.AddHours(line?.LineData.TimeZoneOffset ?? lineTimeZoneOffset).ToString("HH:mm", CultureInfo.InvariantCulture)
                };
            }
            else
            {
                WaitingMode.Key = TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeASAP;
            }

            Service.Text = Position.PositionData.ServiceName;
            if (Position.PositionData.ServiceName.IsNullOrEmpty())
                Service.Hide();
            else
                Service.ShowAndEnable();

            Comments.Parameter = Position.PositionData.Comment;
            if (Position.PositionData.Comment.IsNullOrEmpty())
                Comments.Hide();
            else
                Comments.ShowAndEnable();

            StaffComments.Parameter = Position.PositionData.StaffComment;
            if (Position.PositionData.StaffComment.IsNullOrEmpty())
                StaffComments.Hide();
            else
                StaffComments.ShowAndEnable();

            VisitorsCount.Value = Position.PositionData.RegisteredPersonsQuantity;
            // Hidden only when the line is known and does not manage participant numbers.
            if (line != null && !line.LineData.ManageParticipantsNumber)
                VisitorsCount.Hide();
            else
                VisitorsCount.ShowAndEnable();

            AdditionalInfoName.Text = line?.LineData.AdditionalFieldName;
            AdditionalInfoValue.Text = Position.PositionData.AdditionalFieldValue;
            // Name and value are both hidden or shown by whether the value is empty, so an empty
            // field name alone does not hide them.
            AdditionalInfoName.SetHidden(AdditionalInfoValue.Text.IsNullOrEmpty());
            AdditionalInfoValue.SetHidden(AdditionalInfoValue.Text.IsNullOrEmpty());

            Distance.Key = TranslationKey.Monitoring_CheckpointMonitoring_Distance;
            // Shown only for a known line that calculates positions by GPS, for identities other
            // than SMS and paper ticket, and when a distance is present.
            if (line == null || !line.LineData.CalculatePositionByGPS ||
                Position.PositionData.PositionIdentity == Servicies.PositionIdentity.SMS ||
                Position.PositionData.PositionIdentity == Servicies.PositionIdentity.PaperTicket ||
                Position.PositionData.DistanceToStore == null)
                Distance.Hide();
            else
            {
                Distance.Parameter = Position.PositionData.DistanceToStore.Value.ToString("# ##0");
                Distance.ShowAndEnable();
            }

            OfflineSince.Parameter = Position.PositionData.OfflineSince;
            if (Position.PositionData.OfflineSince == null)
                OfflineSince.Hide();
            else
                OfflineSince.ShowAndEnable();

            WaitingTime.Value = Position.PositionData.WaitingTime;
            // The waiting time is visible only in the Processing and InLineExtraTime states.
            if (Position.PositionData.PositionState != PositionState.Processing
                && Position.PositionData.PositionState != PositionState.InLineExtraTime)
                WaitingTime.Hide();
            else
                WaitingTime.ShowAndEnable();

            UnreadMessages.Value = Position.PositionData.UnreadMessages;
            if (Line.SupportsChat)
            {
                UnreadMessages.ShowAndEnable();
            }
            else
            {
                UnreadMessages.Hide();
            }
        }

        /// <summary>
        /// Negative seconds count as zero. Adding 0.49 before rounding turns any part minute into
        /// the next whole minute: 61 s gives 1.017 + 0.49 = 1.507, rounded to 2, while 60 s gives
        /// 1.49, rounded to 1. Below 60 minutes the minute key is used. From 60 minutes on, the
        /// count is split into hours and minutes, so 3700 s becomes 62 min, shown as 1 h 2 min.
        /// </summary>
        string SecondsToStings(int seconds)
        {
            if (seconds <= 0)
            {
                seconds = 0;
            }
            int min = (int)Math.Round(TimeSpan.FromSeconds(seconds).TotalMinutes + 0.49);
            if (min < 60)
            {
                return Language.Translate(TranslationKey.NightClubCheckpoint_WaitingTime_Min, min);
            }
            else
            {
                var timeSpan = TimeSpan.FromMinutes(min);
                return Language.Translate(TranslationKey.NightClubCheckpoint_WaitingTime_HourMin, timeSpan.Hours, timeSpan.Minutes);
            }
        }

        /// <summary>
        /// Resolved on each access, so the waiting time is formatted in whichever language is
        /// current at that moment.
        /// </summary>
        Servicies.ILanguagePack Language
        {
            get { return Service<Servicies.ILanguageService>.GetInstance().CurrentLanguage; }
        }
    }
}
