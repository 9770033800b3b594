/*
 * Lets the user leave the check-in screen by tapping anywhere on its container layout. Bind
 * attaches a click handler that calls CheckInActivity.GoBack, and Unbind detaches it before the
 * base cleanup runs.
 */
using Android.Views;
using Android.Widget;
using EnCore.Presentation;
using System.Extentions;
using Beacons.Core.Managers;
using Beacons.Core.ViewModels.CheckInPage;
using EnCore.Tasks.Recurrent;
using static Android.Widget.AdapterView;
using static Android.Resource;
using System.Security.Cryptography;

namespace Beacons.Droid.Views.CheckInPage.Controllers
{
    public class BindingController : BindingController<CheckInActivity, CheckInPageVM>
    {
        LinearLayout _containerLayout;

        protected override void Bind()
        {
            _containerLayout = View.FindViewById<LinearLayout>(Resource.Id.container_layout);
            _containerLayout.Click += ContainerLayout_Click;
        }

        private void ContainerLayout_Click(object sender, System.EventArgs e)
        {
            View.GoBack();
        }

        /// <summary>
        /// Removing the handler here stops a later Bind from adding a second subscription to the
        /// same view.
        /// </summary>
        protected override void Unbind()
        {
            _containerLayout.Click -= ContainerLayout_Click;
            base.Unbind();
        }
    }
}
