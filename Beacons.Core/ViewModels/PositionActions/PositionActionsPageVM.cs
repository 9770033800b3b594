/*
 * Builds the action buttons for one queue position and decides, once in the constructor, which of
 * them are visible. The monitoring mode picks the label for the hold, enter and remove buttons,
 * and it decides whether the has-approached button can show at all. The other buttons are hidden
 * from the position's state, identity, phone number and store, and from whether the line supports
 * chat. Nothing re-checks these rules later, so a state change after construction needs a new
 * instance. The position, line and mode are kept as internal properties.
 */
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.PositionActions
{
    public class PositionActionsPageVM : PageVM
    {
        public MultiLanguageButton RequestToApproachButton { get; private set; }
        public MultiLanguageButton HasApproachedButton { get; private set; }
        public MultiLanguageButton PutOnHoldButton { get; private set; }
        public MultiLanguageButton EnterButton { get; private set; }
        public MultiLanguageButton RemoveButton { get; private set; }
        public MultiLanguageButton HistoryButton { get; private set; }
        public MultiLanguageButton CallPhoneButton { get; private set; }
        public MultiLanguageButton ReturnButton { get; private set; }
        public MultiLanguageButton ShowVendorAvailabilityButton { get; private set; }
        public MultiLanguageButton ChatButton { get; private set; }

        internal IPosition Position { get; private set; }
        internal LineDTO Line { get; private set; }
        internal LineMonitoringMode LineMonitoringMode { get; private set; }

        public PositionActionsPageVM(IPosition position, LineDTO line, LineMonitoringMode monitoringMode)
        {
            Position = position;
            LineMonitoringMode = monitoringMode;
            Line = line;

            RequestToApproachButton = new MultiLanguageButton { Key = TranslationKey.NightClubCheckpoint_RequestToApproach };

            HasApproachedButton = new MultiLanguageButton { Key = TranslationKey.Monitoring_CheckpointMonitoring_HasApproached };
            // The has-approached button can show only in Notification mode. Even then it is hidden
            // for the six finished, removed, near or started states. For example, InLine in
            // Notification mode keeps it visible, while any state in another mode hides it.
            switch (monitoringMode)
            {
                case LineMonitoringMode.Notification:
                    switch (Position.PositionData.PositionState)
                    {
                        case PositionState.AutoFinished:
                        case PositionState.Leaved:
                        case PositionState.ManualFinished:
                        case PositionState.NearCheckPoint:
                        case PositionState.Removed:
                        case PositionState.ServiceStarted:
                            HasApproachedButton.Hide();
                            break;
                    }
                    break;

                default:
                    HasApproachedButton.Hide();
                    break;
            }

            // Notification mode uses the put-on-hold, dial-in and remove-customer labels. Every
            // other mode uses the hold-reservation, finish and remove labels, and the next two
            // buttons follow the same rule.
            PutOnHoldButton = new MultiLanguageButton { Key = monitoringMode == LineMonitoringMode.Notification ? TranslationKey.NightClubCheckpoint_PutOnHold : TranslationKey.Monitoring_CheckpointMonitoring_HoldReservation };

            EnterButton = new MultiLanguageButton { Key = monitoringMode == LineMonitoringMode.Notification ? TranslationKey.NightClubCheckpoint_DialIn : TranslationKey.Monitoring_CheckPointMonitoringPage_PositionScreen_FinishButton };

            RemoveButton = new MultiLanguageButton() { Key = monitoringMode == LineMonitoringMode.Notification ? TranslationKey.NightClubCheckpoint_RemoveCustomerFromLine : TranslationKey.Monitoring_CheckPointMonitoringPage_PositionScreen_RemoveButton };

            HistoryButton = new MultiLanguageButton() { Key = TranslationKey.NightClubCheckpoint_History };

            ReturnButton = new MultiLanguageButton { Key = TranslationKey.NightClubCheckpoint_Return };

            CallPhoneButton = new MultiLanguageButton { Key = TranslationKey.NightClubCheckpoint_CallByPhone };

            // && binds tighter than ||, so the button hides when the state is neither InLine nor
            // InLineExtraTime, or whenever the identity is PaperTicket. For example, InLine with
            // PaperTicket hides it, and InLineExtraTime with SMS shows it.
            if (position.PositionData.PositionState != PositionState.InLine &&
                position.PositionData.PositionState != PositionState.InLineExtraTime ||
                position.PositionData.PositionIdentity == PositionIdentity.PaperTicket)
            {
                RequestToApproachButton.Hide();
            }

            // Holding is not offered once service has started.
            if (position.PositionData.PositionState == PositionState.ServiceStarted)
            {
                PutOnHoldButton.Hide();
            }

            // There is no number to dial, or the customer holds a paper ticket.
            if (position.PositionData.PhoneNumber.IsNullOrEmpty() ||
                position.PositionData.PositionIdentity == PositionIdentity.PaperTicket)
            {
                CallPhoneButton.Hide();
            }

            ShowVendorAvailabilityButton = new MultiLanguageButton { Key = TranslationKey.PositionAction_InidicateMyAvailability };
            // By the same precedence, availability shows only for the two called states and
            // MovingToCheckPoint, and never when StoreId is 2.
            if (position.PositionData.PositionState != PositionState.CalledToCheckPoint &&
               position.PositionData.PositionState != PositionState.CalledToCheckPointAfterExtraTime &&
               position.PositionData.PositionState != PositionState.MovingToCheckPoint ||
               Position.PositionData.StoreId == 2)
            {
                ShowVendorAvailabilityButton.Hide();
            }


            ChatButton = new MultiLanguageButton { Key = TranslationKey.PositionAction_OpenChat };

            // Chat visibility depends only on the line, not on the position.
            if (!line.SupportsChat)
            {
                ChatButton.Hide();
            }
        }
    }
}
