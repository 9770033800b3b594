/*
 * Lets the position info view model close or open the position actions page.
 */
namespace Beacons.Core.ViewModels.PositionInfo
{
    public interface IPositionInfoPageView
    {
        void Close();

        void OpenPositionActionsPage(PositionActions.PositionActionsPageVM viewModel);
    }
}
