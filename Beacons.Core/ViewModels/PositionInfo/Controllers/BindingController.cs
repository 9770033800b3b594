/*
 * Wires the position-info page to its view. The actions command opens a fresh
 * PositionActionsPageVM built from the page's position, line and mode. In Notification mode the
 * view schedules itself to close after 10 seconds, which is 10000 ms. Close is set to View.Close
 * so the view model can close the page itself.
 */
using Beacons.Core.ViewModels.AppointmentsPage;
using Beacons.Core.ViewModels.PositionActions;
using EnCore;
using EnCore.Presentation;
using System;

namespace Beacons.Core.ViewModels.PositionInfo.Controllers
{
    public class BindingController : BindingController<IPositionInfoPageView, PositionInfoPageVM>
    {
        protected override void Bind()
        {
            Frame.ShowPositioActions.Execute = OnShowPositionActions;

            switch (Frame.LineMonitoringMode)
            {
                case Servicies.LineMonitoringMode.Notification:
                    Timer.Main.SheduleAction(View.Close, (int)TimeSpan.FromSeconds(10).TotalMilliseconds);
                    break;
            }
            Frame.Close = View.Close;
        }

        private void OnShowPositionActions()
        {
            View.OpenPositionActionsPage(new PositionActionsPageVM(Frame.Position, Frame.Line, Frame.LineMonitoringMode));
        }
    }
}
