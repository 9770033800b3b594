/*
 * Lets the simple multi-visitor checkpoint view model open add-visitor, confirmation, terminal,
 * paper roll-out, chat and settings pages, show an already-in-service message, animate its timer
 * and scan an NFC card asynchronously as a string.
 */
using System.Threading.Tasks;

namespace Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage
{
    public interface ISimpleMultiVisitorsCheckpointPageView
    {
        void OpenAddVisitorPage(EnterVisitorCodePage.EnterVisitorCodePageVM viewModel);

        void ShowAlreadyInServiceMessage(string message);

        void ShowConfirmation(Beacons.Core.ViewModels.Confirmation.ConfirmationPageVM viewModel);

        void AnimateTimer();

        Task<string> ScanNfcCard();

        void ShowTerminalPage(TerminalPage.TerminalPageVM viewModel);

        void ShowTerminalPaperRollOut(Beacons.Core.ViewModels.TerminalPaperRollOutPage.TerminalPaperRollOutPageVM viewModel);

        void ShowChat(Beacons.Core.ViewModels.ChatPage.ChatPageVM viewModel);

        void ShowSettings(Beacons.Core.ViewModels.CheckpointMonitoringSettings.CheckpointMonitoringSettingsPageVM viewModel);
    }
}
