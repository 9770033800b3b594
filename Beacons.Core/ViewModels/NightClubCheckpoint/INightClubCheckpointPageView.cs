/*
 * Lets the night-club checkpoint view model open add-visitor, position actions, create-visitor,
 * position info, checkpoint selection and check-in pages, and pass text to the view through
 * ShowMessage or Notify.
 */
namespace Beacons.Core.ViewModels.NightClubCheckpoint
{
    public interface INightClubCheckpointPageView
    {
        void OpenAddVisitorPage(EnterVisitorCodePage.EnterVisitorCodePageVM viewModel);

        void OpenPositionActionsPage(PositionActions.PositionActionsPageVM viewModel);

        void OpenCreateNewVisitorPage(CreateNewVisitor.CreateNewVisitorPageVM viewModel);

        void OpenPositionInfoPage(PositionInfo.PositionInfoPageVM viewModel);
        void ShowSelectCheckpointPage(SelectCheckpoint.SelectCheckpointPageVM viewModel);
        void ShowMessage(string message);
        void Notify(string message);
        void ShowCheckInPage(CheckInPage.CheckInPageVM viewModel);
    }
}
