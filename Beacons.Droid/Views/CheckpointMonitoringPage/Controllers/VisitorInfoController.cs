/*
 * Switches a customer cell between its main content and a visitor panel, depending on whether the
 * frame reports visitor info. It runs at bind and on each change of the Exists flag.
 */
using Android.Views;
using EnCore.Presentation;

namespace Beacons.Droid.Views.CheckpointMonitoringPage.Controllers
{
    public class VisitorInfoController : BindingController<CustomerCell, Core.ViewModels.CheckpointMonitoringPage.CustomerItemVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.IsVisitorInfo, "Exists", OnIsVisitorInfoChaged);
            OnIsVisitorInfoChaged();
        }

        void OnIsVisitorInfoChaged()
        {
            // The visitor branch needs both the Exists flag and a non-null panel, so a missing
            // panel falls back to the main content.
            if(Frame.IsVisitorInfo.Exists && Frame.VisitorPanel != null)
            {
                View.MainContent.Visibility = ViewStates.Gone;
                var layout = View.VisitorLayout;
                // When the cell has no visitor layout, only the main content's visibility changes.
                if (layout == null)
                    return;
                layout.BindFrame(Frame.VisitorPanel);
            }
            else
            {
                View.MainContent.Visibility = ViewStates.Visible;
                var layout = View.VisitorLayout;
                if (layout == null)
                    return;

                // The layout is unbound from the panel before it is hidden, so it stops tracking a
                // panel that is no longer shown.
                layout.UnbindFrame();
                View.VisitorLayout.Visibility = ViewStates.Gone;
            }
        }
    }
}
