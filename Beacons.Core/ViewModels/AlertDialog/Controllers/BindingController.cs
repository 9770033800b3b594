/*
 * Wires the alert buttons: both response buttons open the availability-duration page for the same
 * position and checkpoint, differing only in availability type.
 */
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.SelectAvailabilityDuration;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.AlertDialog.Controllers
{
    public class BindingController : BindingController<IAlertDialog, AlertDialogVM>
    {
        protected override void Bind()
        {
            Frame.ImComingButton.Execute = () =>
            {
                View?.ShowAvailabilityDurationPage(new SelectAvailabilityDurationPageVM(Frame.Position, Frame.CheckpointId, AvailabilityType.ImComing));
            };

            Frame.ImUnavailableButton.Execute = () =>
            {
                View?.ShowAvailabilityDurationPage(new SelectAvailabilityDurationPageVM(Frame.Position, Frame.CheckpointId, AvailabilityType.ImUnavailable));
            };

            // The method group binds to the View present when Bind runs, not to whatever View is
            // at press time.
            Frame.OkButton.Execute = View.Close;
        }
    }
}
