/*
 * Declares the calls the line monitoring view model makes on its view: opening a single,
 * multi-visitor, simple multi-visitor, night club or management checkpoint page, visitor,
 * position, chat and checkpoint-selection pages, confirming monitoring activation, and showing
 * errors.
 */
namespace Beacons.Core.ViewModels.LineMonitoringPage
{
    public interface ILineMonitoringPageView
    {
        void ShowCheckpointMonitoringPage(Beacons.Core.ViewModels.CheckpointMonitoringPage.CheckpointMonitoringPageVM viewModel);

        void ShowMultiVisitorsCheckpointPage(Beacons.Core.ViewModels.MultiVisitorsCheckpoint.MultiVisitorsCheckpointPageVM viewModel);

        void ShowSimpleMultiVisitorsCheckpointPage(Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage.SimpleMultiVisitorsCheckpointPageVM viewModel);

        void ShowErrorMessage(string message);

        void ShowCheckpointManagementPage(Beacons.Core.ViewModels.CheckpointManagement.CheckpointManagementPageVM viewModel);

        void ShowNightClubCheckpointPage(Beacons.Core.ViewModels.NightClubCheckpoint.NightClubCheckpointPageVM viewModel);

        /// <summary>
        /// Background services here are bound to a line DTO; IsBackgroundServicesStarted lets the
        /// view model check their state before starting or finishing them.
        /// </summary>
        void StartBackgroundServices(Models.LineDTO line);

        void FinishBackgroundServices();

        bool IsBackgroundServicesStarted();

        void ShowAddVisitorPage(Beacons.Core.ViewModels.EnterVisitorCodePage.EnterVisitorCodePageVM viewModel);

        void ShowCreateNewVisitorPage(Beacons.Core.ViewModels.CreateNewVisitor.CreateNewVisitorPageVM viewModel);

        void ShowPositionInfoPage(Beacons.Core.ViewModels.PositionInfo.PositionInfoPageVM viewModel);

        void ShowPositionActionsPage(Beacons.Core.ViewModels.PositionActions.PositionActionsPageVM viewModel);

        /// <summary>
        /// Returns nothing, so the user's answer comes back through the passed confirmation view
        /// model rather than a return value.
        /// </summary>
        void ShowActivateMonitoringConfirmationMessage(Beacons.Core.ViewModels.Confirmation.ConfirmationPageVM viewModel);

        void ShowChat(Beacons.Core.ViewModels.ChatPage.ChatPageVM viewModel);

        void ShowSelectCheckpointPage(Beacons.Core.ViewModels.SelectCheckpoint.SelectCheckpointPageVM viewModel);
    }
}
