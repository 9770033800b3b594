/*
 * Keeps a beacon row's dimming in step with the IsActive frame of its view model.
 */
using Beacons.Core.ViewModels.BeaconListPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.BeaconListPage.Cells.Controllers
{
    public class BeaconActiveController : BindingController<BeaconListItemCell, BeaconItemVM>
    {
        protected override void Bind()
        {
            // Applies the current state at once, then again on each IsActive change.
            SubscribeOnPropertyChanged(Frame, nameof(Frame.IsActive), UpdateState);
            UpdateState();
        }

        private void UpdateState()
        {
            View.UpdateState(Frame.IsActive.Exists);
        }
    }
}
