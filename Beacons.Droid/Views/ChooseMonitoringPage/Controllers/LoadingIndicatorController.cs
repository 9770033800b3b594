/*
 * Shows the choose monitoring page's progress bar while the view model's loading indicator exists
 * and hides it otherwise, applying the state once at bind and again on each change of Exists.
 */
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.ChooseMonitoringPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.ChooseMonitoringPage.Controllers
{
    public class LoadingIndicatorController : BindingController<ChooseMonitoringActivity, ChooseMonitoringPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.LoadingIndictor, nameof(Frame.LoadingIndictor.Exists), OnLoadingIndicatorExistsChanged);
            OnLoadingIndicatorExistsChanged();
        }

        private void OnLoadingIndicatorExistsChanged()
        {
            // If the layout has no view with this id, the lookup gives null and the change is
            // skipped.
            var loadingIndicator = View.FindViewById<ProgressBar>(Resource.Id.loadingIndicator);
            if (loadingIndicator != null)
            {
                // Gone rather than Invisible, so the hidden bar takes no space.
                loadingIndicator.Visibility = Frame.LoadingIndictor.Exists ? ViewStates.Visible : ViewStates.Gone;
            }
        }
    }
}
