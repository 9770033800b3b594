/*
 * Keeps the activity title equal to the shop name text, setting it once on bind and again whenever
 * ShopName.Text changes.
 */
using Beacons.Core.ViewModels.BeaconListPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.BeaconListPage.Controllers
{
    public class TitleController : BindingController<BeaconListPageActivity, BeaconListPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.ShopName, nameof(Frame.ShopName.Text), SetTitle);
            SetTitle();
        }

        private void SetTitle()
        {
            View.Title = Frame.ShopName.Text;
        }
    }
}
