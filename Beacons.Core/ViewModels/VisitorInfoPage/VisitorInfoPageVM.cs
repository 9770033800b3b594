/*
 * Builds the visitor info page for one queue position from its checkpoint, line and position data.
 * All times are formatted with a culture made from the current language key. The reserved timeslot
 * is shifted by the line's time-zone offset, while the join time and service start are used as
 * stored. The page shows reserved and presented person counts, and the presented count is later
 * changed by the page's binding controller. The person, postpone, remove and chat buttons get
 * their actions there too. The chat button is hidden on lines without chat support.
 */
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;
using System.Globalization;
using System.Windows.Input;

namespace Beacons.Core.ViewModels.VisitorInfoPage
{
    public class VisitorInfoPageVM : EnCore.Presentation.PageVM
    {
        public TextFrame Title { get; private set; }
        public MultiLanguageLabel ReservedText { get; private set; }
        public MultiLanguageNumericLabel ReservedPersonsCount { get; private set; }

        public MultiLanguageLabel ReservationModeText { get; private set; }
        public MultiLanguageLabel ReservationModeValue { get; private set; }

        public MultiLanguageLabel ReservedTimeslotText { get; private set; }
        public TextFrame ReservedTimeslotValue { get; private set; }

        public MultiLanguageLabel InServiceSinceText { get; private set; }
        public TextFrame InServiceSinceValue { get; private set; }

        public MultiLanguageLabel PresentedText { get; private set; }
        public MultiLanguageNumericLabel PresentedPersonsCount { get; set; }
        public ButtonFrame RemovePersonButton { get; private set; }
        public IndicatorFrame RemovePersonLoadingIndicator { get; private set; }
        public ButtonFrame AddPersonButton { get; private set; }
        public IndicatorFrame AddPersonLoadingIndicator { get; private set; }

        public MultiLanguageButton PostponeButton { get; private set; }
        public IndicatorFrame PostponeLoadingIndicator { get; private set; }

        public MultiLanguageButton RemoveFromLineButton { get; private set; }
        public IndicatorFrame RemoveFromLineLoadingIndicator { get; private set; }

        public MultiLanguageButton ChatButton { get; private set; }

        /// <summary>
        /// The position the binding controller acts on for person count, postpone, removal and
        /// chat.
        /// </summary>
        internal IPosition Position { get; private set; }

        internal CheckpointDTO Checkpoint { get; private set; }

        public VisitorInfoPageVM(CheckpointDTO checkpoint, LineDTO line, IPosition position)
        {
            this.Position = position;
            this.Checkpoint = checkpoint;

            // The language key's string form must be a valid culture name; the CultureInfo
            // constructor throws CultureNotFoundException otherwise.
            var languageCulture = new CultureInfo(Language.Key.ToString());

            Title = new TextFrame
            {
                Text = position.PositionData.GetCustomerName(),
            };

            // The "t" format is the culture's short time pattern, hours and minutes without
            // seconds.
            ReservedText = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_VisitorInfo_Reserved,
                Parameter = position.PositionData.JoinTime.ToString("t", languageCulture),
            };

            ReservationModeText = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_VisitorInfo_ReservationMode,
            };

            ReservationModeValue = new MultiLanguageLabel();
            // A PositionIdentity with no case here leaves the value label without a key.
            switch (position.PositionData.PositionIdentity)
            {
                case PositionIdentity.NFCCard:
                    ReservationModeValue.Key = TranslationKey.Monitoring_VisitorInfo_NFC;
                    break;
                case PositionIdentity.SMS:
                    ReservationModeValue.Key = TranslationKey.Monitoring_VisitorInfo_SMS;
                    break;
                case PositionIdentity.MobileApp:
                    ReservationModeValue.Key = TranslationKey.Monitoring_VisitorInfo_Smartphone;
                    break;
                case PositionIdentity.PaperTicket:
                    ReservationModeValue.Key = TranslationKey.Monitoring_VisitorInfo_PaperTicket;
                    break;
            }

            ReservedTimeslotText = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_VisitorInfo_TimeSlot,
            };

            // Both interval bounds must be set, because .Value throws InvalidOperationException
            // when null. TimeZoneOffset is added as hours, so a 09:00 begin with offset 3 is shown
            // as 12:00.
            var timeslotBegin = position.PositionData.PostponedCallIntervalBegin.Value.AddHours(line.TimeZoneOffset).ToString("t", languageCulture);
            var timeslotEnd = position.PositionData.PostponedCallIntervalEnd.Value.AddHours(line.TimeZoneOffset).ToString("t", languageCulture);
            ReservedTimeslotValue = new TextFrame
            {
                Text = $"{timeslotBegin} - {timeslotEnd}",
            };

            InServiceSinceText = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_VisitorInfo_InServiceSince,
            };

            // The "T" format is the long time pattern, including seconds; ServiceStartedTime must
            // also be set.
            InServiceSinceValue = new TextFrame
            {
                Text = position.PositionData.ServiceStartedTime.Value.ToString("T", languageCulture),
            };

            // Reserved and presented counts start from the same registered quantity. Only the
            // presented count has a public setter and is changed afterwards.
            ReservedPersonsCount = new MultiLanguageNumericLabel
            {
                SingleKey = TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson,
                MultiKey = TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons,
                Value = position.PositionData.RegisteredPersonsQuantity,
            };

            PresentedText = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_VisitorInfo_Presented,
            };

            // Starts equal to the registered quantity; the binding controller's add and remove
            // update both this value and the position.
            PresentedPersonsCount = new MultiLanguageNumericLabel
            {
                SingleKey = TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson,
                MultiKey = TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons,
                Value = position.PositionData.RegisteredPersonsQuantity,
            };

            RemovePersonButton = new ButtonFrame();
            RemovePersonLoadingIndicator = new IndicatorFrame();
            AddPersonButton = new ButtonFrame();
            AddPersonLoadingIndicator = new IndicatorFrame();

            PostponeButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_VisitorInfo_Postpone,
            };
            PostponeLoadingIndicator = new IndicatorFrame();

            RemoveFromLineButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_VisitorInfo_RemoveFromLine,
            };
            RemoveFromLineLoadingIndicator = new IndicatorFrame();

            ChatButton = new MultiLanguageButton
            {
                Key = TranslationKey.PositionAction_OpenChat,
            };
            // The button is still created and only hidden, so the view can always bind ChatButton.
            if (!line.SupportsChat)
            {
                ChatButton.Hide();
            }
        }

        /// <summary>
        /// Resolved on each access, giving the pack that is current at that moment.
        /// </summary>
        ILanguagePack Language
        {
            get { return Service<ILanguageService>.GetInstance().CurrentLanguage; }
        }
    }
}
