/*
 * Keeps the beacon info activity's title equal to the view model's title text: it copies the text
 * once when bound and again each time that frame's Text property changes.
 */
using Beacons.Core.ViewModels.BeaconInfoPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.BeaconInfoPage.Controllers
{
    public class TitleController : BindingController<BeaconInfoPageActivity, BeaconInfoPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.Title, nameof(Frame.Title.Text), SetTitle);
            SetTitle();
        }

        private void SetTitle()
        {
            View.Title = Frame.Title.Text;
        }
    }
}
