/*
 * Builds one tile in the reports screen's first row. Bind finds the row containers in the
 * controller's view and creates a monitoring tile bound to the appointments title and command
 * frames. It adds the tile to the first row, then turns its layout parameters into weighted ones.
 * CreateMonitoringView assembles a tile from a title frame, a command frame, an icon and an
 * optional description.
 */
using Android.Views;
using Android.Widget;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Views.ReportsPage.Controllers
{
    public class ItemsController : BindingController<ReportsActivity, Core.ViewModels.ReportsPage.ReportsPageVM>
    {
        protected override void Bind()
        {
            var firstLayout = View.FindViewById<LinearLayout>(Resource.Id.first_line);
            var secondLayout = View.FindViewById<LinearLayout>(Resource.Id.second_line);
            var thirdLayout = View.FindViewById<LinearLayout>(Resource.Id.third_line);

            var appointmentsItem = CreateAppointmentsView();
            firstLayout.AddView(appointmentsItem);
            // The params are cast and adjusted after AddView, when the child sits in the
            // LinearLayout row, and the cast expects LinearLayout.LayoutParams.
            appointmentsItem.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)appointmentsItem.LayoutParameters);
        }

        private ChooseMonitoringPage.MonitoringItemView CreateAppointmentsView()
        {
            return CreateMonitoringView(Frame.Appoitments, Frame.AppoitmentsCommand, Resource.Drawable.appointments_icon);
        }

        private ChooseMonitoringPage.MonitoringItemView CreateMonitoringView(Frame title, Frame command, int imageResourseId, Frame description = null)
        {
            var container = new ChooseMonitoringPage.MonitoringItemView(View);
            container.Title.BindFrame(title);

            // With no description frame the description view is set to Gone, so it takes no space
            // in the tile.
            if(description == null)
            {
                container.Description.Visibility = ViewStates.Gone;
            }
            else
            {
                container.Description.BindFrame(description);
            }

            container.BindFrame(command);
            container.Icon.SetImageResource(imageResourseId);

            return container;
        }

        private LinearLayout.LayoutParams CreateLayoutParams(LinearLayout.LayoutParams initLayoutParams)
        {
            // Width 0 with weight 1 makes the row share its width by weight: with n such tiles
            // each gets 1/n, so here the single tile fills the row.
            initLayoutParams.Gravity = GravityFlags.FillHorizontal | GravityFlags.FillVertical;
            initLayoutParams.Weight = 1f;
            initLayoutParams.Width = 0;
            return initLayoutParams;
        }
    }
}
