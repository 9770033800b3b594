/*
 * Starts the periodic terminal update when the page binds, subscribes to the update event, and
 * opens a terminal detail page on item click. Unbind stops the update and unsubscribes before the
 * base unbind. HasWarning decides whether any fitted device on a terminal has reached its
 * notification level.
 */
using Models;
using System.Timers;

namespace Beacons.Core.ViewModels.TerminalsManagementPage.Controllers
{
    public partial class BindingController :
        EnCore.Presentation.BindingController<ITerminalManagementPageView, TerminalsManagementPageVM>
    {
        protected override void Bind()
        {
            Application.StartUpdateTerminals();
            Application.CurrentTerminalsUpdated += UpdateTerminals;
            Frame.Items.ItemClick = ShowTerminalPage;
        }

        void ChangeCheckpointStateChangingLoadingIndicatorState(bool exists)
        {
            // Shows or removes the page indicator for state changes.
            Frame.CheckpointStateChangingLoadingIndicator.Exists = exists;
        }

        bool HasWarning(TerminalDTO terminal)
        {
            // A device counts only if fitted. Tickets warn when Tickets <=
            // MinTicketsLevelNotification, for example 10 tickets against a level of 10. Cards
            // follow the same rule, while coins warn when Coins >= MaxCoinsLevelNotification.
            return (terminal.HasThermalPrinter && !(terminal.Tickets > terminal.MinTicketsLevelNotification))
                || (terminal.HasCoinAcceptor && !(terminal.Coins < terminal.MaxCoinsLevelNotification))
                || (terminal.HasCardDispenser && !(terminal.Cards > terminal.MinCardsLevelNotification));
        }

        void ShowTerminalPage(TerminalItemVM itemVM)
        {
            // The detail page receives the item's own DTO object, so state written back by the
            // item is visible through it.
            View.ShowTerminalPage(new TerminalPage.TerminalPageVM(itemVM.TerminalData));
        }

        protected override void Unbind()
        {
            // Updates are stopped and the handler detached before base.Unbind, mirroring Bind in
            // reverse.
            Application.StopUpdateTerminals();
            Application.CurrentTerminalsUpdated -= UpdateTerminals;
            base.Unbind();
        }
    }
}
