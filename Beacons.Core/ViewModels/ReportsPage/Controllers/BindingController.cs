/*
 * Binds the reports page's appointments command so that each execution opens the appointments page
 * with a new AppointmentsPageVM.
 */
using Beacons.Core.ViewModels.AppointmentsPage;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.ReportsPage.Controllers
{
    public class BindingController : BindingController<IReportsPage, ReportsPageVM>
    {
        protected override void Bind()
        {
            Frame.AppoitmentsCommand.Execute = () => 
            {
                View.ShowAppoitmentsPage(new AppointmentsPageVM());
            };
        }
    }
}
