/*
 * Lets the multi-visitor checkpoint view model open visitor info, add-visitor, check-in,
 * confirmation and terminal pages, show or notify messages, animate its timer and scan NFC cards
 * asynchronously, the card arriving as a string.
 */
using System.Threading.Tasks;

namespace Beacons.Core.ViewModels.MultiVisitorsCheckpoint
{
    public interface IMultiVisitorsCheckpointPageView
    {
        void OpenVisitorInfoPage(VisitorInfoPage.VisitorInfoPageVM viewModel);

        void OpenAddVisitorPage(EnterVisitorCodePage.EnterVisitorCodePageVM viewModel);

        void ShowMessage(string message);

        void Notify(string message);

        void ShowCheckInPage(CheckInPage.CheckInPageVM viewModel);

        void ShowConfirmation(Beacons.Core.ViewModels.Confirmation.ConfirmationPageVM viewModel);

        void AnimateTimer();

        Task<string> ScanNfcCard();

        void ShowTerminalPage(TerminalPage.TerminalPageVM viewModel);

        void ShowTerminalPaperRollOut(Beacons.Core.ViewModels.TerminalPaperRollOutPage.TerminalPaperRollOutPageVM viewModel);
    }
}
