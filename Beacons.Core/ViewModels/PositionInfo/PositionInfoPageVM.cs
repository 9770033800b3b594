/*
 * Builds the read-only details screen for one queue position from its PositionData, all once at
 * construction. Each field is a translated label whose parameters are filled from the data.
 * Optional phone and timestamps hide their label when absent. A headline label combines the
 * current state with the matching time. The actions command is created without an action, and
 * Close is left unset; both are assigned by the binding controller, which also opens the actions
 * page with the same position, line and mode.
 */
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using EnCore;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;

namespace Beacons.Core.ViewModels.PositionInfo
{
    public class PositionInfoPageVM : PageVM
    {
        public MultiLanguageLabel Title { get; private set; }
        public TextFrame Name { get; private set; }
        public MultiLanguageLabel StateWithTime { get; private set; }
        public MultiLanguageLabel ReservationCode { get; private set; }
        public MultiLanguageLabel Telephone { get; private set; }
        public MultiLanguageLabel Language { get; private set; }
        public MultiLanguageLabel PersonsCount { get; private set; }
        public MultiLanguageLabel ReservationMode { get; private set; }
        public MultiLanguageLabel JoinTime { get; private set; }
        public MultiLanguageLabel CallTime { get; private set; }
        public MultiLanguageLabel ArriveTime { get; private set; }
        public MultiLanguageLabel ServiceStartedTime { get; private set; }
        public CommandFrame ShowPositioActions { get; private set; }

        /// <summary>
        /// Assigned by the binding controller to the view's Close, so it stays null until binding
        /// runs.
        /// </summary>
        internal Action Close { get; set; }
        public IPosition Position { get; private set; }
        internal LineMonitoringMode LineMonitoringMode { get; private set; }
        internal LineDTO Line { get; private set; }

        public PositionInfoPageVM(IPosition position, LineDTO line, LineMonitoringMode monitoringMode)
        {
            Position = position;
            LineMonitoringMode = monitoringMode;
            Line = line;

            Title = new MultiLanguageLabel() { Key = TranslationKey.NightClubCheckpoint_Visitor };
            // Name is plain text, not translated.
            Name = new TextFrame() { Text = position.PositionData.GetCustomerName() };
            StateWithTime = new MultiLanguageLabel();
            SetStateWithTime();

            // The code is wrapped in an object[] because the label takes a parameter array.
            ReservationCode = new MultiLanguageLabel { Key = TranslationKey.Monitoring_MultiVisitorsCheckpoint_VisitorCode, Parameters = new object[] { Position.PositionData.ReservationCode } };
            Telephone = new MultiLanguageLabel { Key = TranslationKey.NightClubCheckpoint_Tel, Parameters = new[] { Position.PositionData.PhoneNumber } };
            // The label object still exists with the number as its parameter; it is only hidden
            // when the number is null or empty.
            if (Position.PositionData.PhoneNumber.IsNullOrEmpty())
            {
                Telephone.Hide();
            }

            // Only a null language falls back to "en"; an empty string is passed through
            // unchanged.
            Language = new MultiLanguageLabel { Key = TranslationKey.PositionInfo_Language, Parameter = Position.PositionData.Language ?? "en" };

            // Separate keys are supplied for no persons, one person and several persons, together
            // with the registered count.
            PersonsCount = new MultiLanguageNumericLabel()
            {
                SingleKey = TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson,
                MultiKey = TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons,
                ZeroKey = TranslationKey.Monitoring_ShopMonitoringPage_NobodyPerson,
                Value = Position.PositionData.RegisteredPersonsQuantity
            };

            ReservationMode = new MultiLanguageLabel() { Key = TranslationKey.PositionInfo_ReservationMode };
            // Must follow the label's creation, because SetReservationMode writes into its
            // Parameters.
            SetReservationMode();

            // The join time is non-nullable, so this label is never hidden. The HH:mm:ss format
            // gives 24-hour time, for example 21:05:09.
            JoinTime = new MultiLanguageLabel { Key = TranslationKey.NightClubCheckpoint_JoinWith, Parameters = new[] { Position.PositionData.JoinTime.ToString("HH:mm:ss") } };

            CallTime = new MultiLanguageLabel { Key = TranslationKey.NightClubCheckpoint_CalledWith };
            // The call, arrival and service-start labels share one pattern: hide the label when
            // the timestamp is null, otherwise pass the time as HH:mm:ss.
            if (!Position.PositionData.CallTime.HasValue)
            {
                CallTime.Hide();
            }
            else
            {
                CallTime.Parameters = new[] { Position.PositionData.CallTime.Value.ToString("HH:mm:ss") };
            }

            ArriveTime = new MultiLanguageLabel { Key = TranslationKey.NightClubCheckpoint_ArrivedWith };
            if (!Position.PositionData.CheckPointZoneEnterTime.HasValue)
            {
                ArriveTime.Hide();
            }
            else
            {
                ArriveTime.Parameters = new[] { Position.PositionData.CheckPointZoneEnterTime.Value.ToString("HH:mm:ss") };
            }

            // The service-start time is shown with the put-on-hold wording.
            ServiceStartedTime = new MultiLanguageLabel { Key = TranslationKey.NightClubCheckpoint_PutOnHoldWith };
            if (!Position.PositionData.ServiceStartedTime.HasValue)
            {
                ServiceStartedTime.Hide();
            }
            else
            {
                ServiceStartedTime.Parameters = new[] { Position.PositionData.ServiceStartedTime.Value.ToString("HH:mm:ss") };
            }

            // Has no Execute here; the binding controller sets it to open the actions page.
            ShowPositioActions = new CommandFrame();
        }


        /// <summary>
        /// Translates the identity into a word and passes it as the single parameter of the
        /// reservation-mode label. Translation uses whatever language is current at construction.
        /// An identity matched by no case leaves Parameters unset. Unknown reuses the
        /// unknown-distance text.
        /// </summary>
        private void SetReservationMode()
        {
            switch (Position.PositionData.PositionIdentity)
            {
                case PositionIdentity.PaperTicket:
                    ReservationMode.Parameters = new[] { LanguagePack.Translate(Beacons.Core.Languages.TranslationKey.Monitoring_VisitorInfo_PaperTicket) };
                    break;

                case PositionIdentity.SMS:
                    ReservationMode.Parameters = new[] { LanguagePack.Translate(Beacons.Core.Languages.TranslationKey.Monitoring_VisitorInfo_SMS) };
                    break;

                case PositionIdentity.MobileApp:
                    ReservationMode.Parameters = new[] { LanguagePack.Translate(Beacons.Core.Languages.TranslationKey.Monitoring_VisitorInfo_Smartphone) };
                    break;

                case PositionIdentity.NFCCard:
                    ReservationMode.Parameters = new[] { LanguagePack.Translate(Beacons.Core.Languages.TranslationKey.Monitoring_VisitorInfo_NFC) };
                    break;

                case PositionIdentity.ScreenCall:
                    ReservationMode.Parameters = new[] { LanguagePack.Translate(Beacons.Core.Languages.TranslationKey.JoinModeChoice_Screen) };
                    break;

                case PositionIdentity.Email:
                    ReservationMode.Parameters = new[] { LanguagePack.Translate(Beacons.Core.Languages.TranslationKey.JoinModeChoice_Email) };
                    break;

                case PositionIdentity.Appointment:
                    ReservationMode.Parameters = new[] { LanguagePack.Translate(Beacons.Core.Languages.TranslationKey.JoinModeChoice_Appointment) };
                    break;

                case PositionIdentity.Unknown:
                    ReservationMode.Parameters = new[] { LanguagePack.Translate(Beacons.Core.Languages.TranslationKey.Monitoring_CheckpointMonitoring_DistanceUnknown) };
                    break;
            }
        }

        /// <summary>
        /// Chooses both the key and the time from the state. For example, NearCheckPoint with an
        /// enter time of 14:32:07 gives the arrived-with key and "14:32:07". The called and moving
        /// states, NearCheckPoint and ServiceStarted pass an empty string when their timestamp is
        /// missing. Finished and removed states always pass one empty parameter. A state matched by
        /// no case leaves the label without a key.
        /// </summary>
        private void SetStateWithTime()
        {
            switch (Position.PositionData.PositionState)
            {
                case PositionState.InLine:
                case PositionState.InLineExtraTime:
                    StateWithTime.Key = TranslationKey.NightClubCheckpoint_JoinWith;
                    StateWithTime.Parameters = new[] { Position.PositionData.JoinTime.ToString("HH:mm:ss") };
                    break;

                case PositionState.CalledToCheckPointAfterExtraTime:
                case PositionState.CalledToCheckPoint:
                case PositionState.MovingToCheckPoint:
                    StateWithTime.Key = TranslationKey.NightClubCheckpoint_CalledWith;
                    StateWithTime.Parameters = new[] { Position.PositionData.CallTime.HasValue ? Position.PositionData.CallTime.Value.ToString("HH:mm:ss") : string.Empty };
                    break;

                case PositionState.NearCheckPoint:
                    StateWithTime.Key = TranslationKey.NightClubCheckpoint_ArrivedWith;
                    StateWithTime.Parameters = new[] { Position.PositionData.CheckPointZoneEnterTime.HasValue ? Position.PositionData.CheckPointZoneEnterTime.Value.ToString("HH:mm:ss") : string.Empty };
                    break;

                case PositionState.ServiceStarted:
                    StateWithTime.Key = TranslationKey.NightClubCheckpoint_PutOnHoldWith;
                    StateWithTime.Parameters = new[] { Position.PositionData.ServiceStartedTime.HasValue ? Position.PositionData.ServiceStartedTime.Value.ToString("HH:mm:ss") : string.Empty };
                    break;

                case PositionState.ManualFinished:
                case PositionState.AutoFinished:
                    StateWithTime.Key = TranslationKey.NightClubCheckpoint_EnteredWith;
                    StateWithTime.Parameters = new[] { string.Empty };
                    break;

                case PositionState.Leaved:
                case PositionState.Removed:
                    StateWithTime.Key = TranslationKey.Monitoring_PositionState_Removed;
                    StateWithTime.Parameters = new[] { string.Empty };
                    break;
            }
        }

        /// <summary>
        /// Resolved from the language service on every access, so each Translate call uses the
        /// language current at that moment.
        /// </summary>
        Servicies.ILanguagePack LanguagePack => Service<Servicies.ILanguageService>.GetInstance().CurrentLanguage;
    }
}
