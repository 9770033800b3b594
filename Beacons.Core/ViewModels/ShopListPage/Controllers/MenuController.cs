/*
 * Wires the shop list page's logout and settings buttons. Settings opens a fresh SettingsPageVM
 * each time. Logout first asks for confirmation, passing no message arguments and a cancel action
 * that does nothing.
 */
using System;
using EnCore.Presentation;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels.ShopListPage;
using Beacons.Core.ViewModels.Settings;
using Beacons.Core.ViewModels.Confirmation;

namespace Beacons.Core.ViewModels.ShopListPage.Controllers
{
    public class MenuController : BindingController<IShopListPageView, ShopListPageVM>
    {
        protected override void Bind()
        {
            Frame.Logout.Execute = OnLogout;
            Frame.Settings.Execute = OnSettings;
        }

        private void OnSettings()
        {
            View?.ShowSettingsPage(new SettingsPageVM());
        }

        private void OnLogout()
        {
            var message = TranslationKey.Monitoring_LogoutConfirmation_Message;
            View?.ShowConfirmationPage(new ConfirmationPageVM(message, new string[] { }, OnConfirmLogout, () => { }));
        }

        private async void OnConfirmLogout()
        {
            // The login page is shown before logout and pause are awaited, so the screen changes
            // while those calls are still running.
            View?.ShowLoginPage();
            await Application.Logout();
            await Application.Pause();
        }
    }
}
