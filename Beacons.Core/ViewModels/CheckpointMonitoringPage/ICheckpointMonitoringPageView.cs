/*
 * Declares what the checkpoint monitoring view model needs from its platform view: vibration,
 * background services bound to a checkpoint, NFC and ticket scanning, messages, and pages for
 * terminals, positions, visitors, confirmations, checkpoint selection and chat. It also defines
 * PositionState, the states a monitored position can take.
 */
using System.Threading.Tasks;

namespace Beacons.Core.ViewModels.CheckpointMonitoringPage
{
    public interface ICheckpointMonitoringPageView
    {
        void Vibrate();

        /// <summary>
        /// Start, finish and IsBackgroundServicesStarted form a set, so the view model can query
        /// the state before starting or finishing services.
        /// </summary>
        void StartBackgroundServices(Models.CheckpointDTO checkpoint);

        void FinishBackgroundServices();

        bool IsBackgroundServicesStarted();

        /// <summary>
        /// NFC scanning yields the card as a string, while ticket scanning yields raw bytes; both
        /// are asynchronous.
        /// </summary>
        Task<string> ScanNfcCard();

        void ShowTerminalPage(Beacons.Core.ViewModels.TerminalPage.TerminalPageVM viewModel);

        void ShowTerminalPaperRollOut(Beacons.Core.ViewModels.TerminalPaperRollOutPage.TerminalPaperRollOutPageVM viewModel);

        Task<byte[]> ScanTicket();

        void ShowPositionInfoPage(Beacons.Core.ViewModels.PositionInfo.PositionInfoPageVM viewModel);

        void ShowPositionActionsPage(Beacons.Core.ViewModels.PositionActions.PositionActionsPageVM viewModel);

        void ShowAddVisitorPage(Beacons.Core.ViewModels.EnterVisitorCodePage.EnterVisitorCodePageVM viewModel);

        void ShowCreateNewVisitorPage(Beacons.Core.ViewModels.CreateNewVisitor.CreateNewVisitorPageVM viewModel);

        void ShowActivateMonitoringConfirmationMessage(Beacons.Core.ViewModels.Confirmation.ConfirmationPageVM viewModel);

        void ShowSelectCheckpointPage(Beacons.Core.ViewModels.SelectCheckpoint.SelectCheckpointPageVM viewModel);

        void ShowMessage(string message);

        void Notify(string message);

        void ShowChat(Beacons.Core.ViewModels.ChatPage.ChatPageVM viewModel);
    }

    public enum PositionState
    {
        InLine,
        InLineExtraTime,
        CalledToCheckPoint,
        CalledToCheckPointAfterExtraTime,
        MovingToCheckPoint,
        NearCheckPoint,
        ServiceStarted,
        ManualFinished,
        AutoFinished,
        Leaved,
        Removed,
        Processing,
        Fail,
        Time,
        Late,
        Missing,
        WrongPlace,
        WrongOrder
    }
}
