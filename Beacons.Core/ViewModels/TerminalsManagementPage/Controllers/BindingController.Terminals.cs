/*
 * Fills the terminals list from Application.CurrentTerminals and does nothing while that is null.
 * Each terminal becomes a TerminalItemVM wired to the page's error display, loading-indicator
 * callback and confirmation dialog, with its warning flag set from HasWarning. The empty-list
 * message shows only when there are no terminals.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Beacons.Core.ViewModels.TerminalsManagementPage.Controllers
{
    public partial class BindingController
    {
        void UpdateTerminals()
        {
            var terminals = Application.CurrentTerminals;
            if (terminals == null)
                return;

            Frame.LoadingIndicator.Exists = false;
            Frame.Items.DataSource = new ObservableCollection<TerminalItemVM>(terminals.Select(terminal =>
            {
                var item = new TerminalItemVM(terminal, message => Frame.ShowError(message),
                    ChangeCheckpointStateChangingLoadingIndicatorState, View.ShowConfirmationMessage);
                item.HasWarning.Exists = HasWarning(terminal);
                return item;
            }));
            Frame.EmptyDataSourceMessage.SetHidden(terminals.Length > 0);
        }
    }
}
