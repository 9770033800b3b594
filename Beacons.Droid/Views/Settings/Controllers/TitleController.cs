/*
 * Keeps the settings activity's title equal to the view model's Title.Text, setting it once during
 * Bind and again on each change notification for that property.
 */
using Android.Views;
using Beacons.Core.ViewModels.Settings;
using EnCore.Presentation;

namespace Beacons.Droid.Views.Settings.Controllers
{
    public class TitleController : BindingController<SettingsActivity, SettingsPageVM>
    {
        protected override void Bind()
        {
            OnTitleTextChanged();

            SubscribeOnPropertyChanged(Frame.Title, nameof(Frame.Title.Text), OnTitleTextChanged);
        }

        private void OnTitleTextChanged()
        {
            View.Title = Frame.Title.Text;
        }
    }
}
