/*
 * Copies the hint texts of the server url, login and password frames into the login page's hint
 * views, once at bind and again whenever any of the three Hint properties changes.
 */
using Beacons.Core.ViewModels.LoginPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.LoginPage.Controllers
{
    public class HintTextController : BindingController<LoginPageActivity, LoginPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.ServerUrl, nameof(Frame.ServerUrl.Hint), UpdateHints);
            SubscribeOnPropertyChanged(Frame.Login, nameof(Frame.Login.Hint), UpdateHints);
            SubscribeOnPropertyChanged(Frame.Password, nameof(Frame.Password.Hint), UpdateHints);
            // Fills the hints at bind, without waiting for a change.
            UpdateHints();
        }

        private void UpdateHints()
        {
            View.ServerUrlHint.Text = Frame.ServerUrl.Hint;
            View.LoginHint.Text = Frame.Login.Hint;
            View.PasswordHint.Text = Frame.Password.Hint;
        }
    }
}
