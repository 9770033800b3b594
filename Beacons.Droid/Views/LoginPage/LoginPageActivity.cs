/*
 * The launcher page. It builds its own view model, finds the three edit fields and their hint
 * views in InitializeControls, and binds the fields, the login and settings buttons, the loading
 * indicator and the language picker to the view model's frames. The fields and hint views are
 * public properties, so the login page controllers can fill and animate them. Opening the shop
 * list closes this page, while settings opens on top of it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Beacons.Core.ViewModels.LoginPage;
using Beacons.Core.ViewModels.Settings;
using Beacons.Core.ViewModels.ShopListPage;
using Beacons.Droid.Views.Settings;
using Beacons.Droid.Views.ShopListPage;
using Beacons.Droid.Views._base;
using EnCore.Presentation;

namespace Beacons.Droid.Views.LoginPage
{
    [Activity(MainLauncher = true, Theme = "@style/Theme.BeaconMonitor.Main",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class LoginPageActivity : BindableActivity<LoginPageVM>, ILoginPageView
    {
        /// <summary>
        /// Created on the first ViewModel read and reused afterwards, so every binding works on the
        /// same instance.
        /// </summary>
        private LoginPageVM _viewModel;

        // The first page: nobody hands it a view model, so it makes its own
        public override LoginPageVM ViewModel => _viewModel ?? (_viewModel = new LoginPageVM());

        public override int LayoutResource => Resource.Layout.login_page;

        public override ConnectionLostNotificationView ConnectionLostNotification => FindViewById<ConnectionLostNotificationView>(Resource.Id.connectionLostNotification);

        /// <summary>
        /// These properties stay null until InitializeControls runs, so code that reads them needs
        /// it to have run first.
        /// </summary>
        public AppCompatEditText ServerUrlField { get; private set; }
        public TextView ServerUrlHint { get; private set; }
        public AppCompatEditText LoginField { get; private set; }
        public TextView LoginHint { get; private set; }
        public AppCompatEditText PasswordField { get; private set; }
        public TextView PasswordHint { get; private set; }

        public override void InitializeControls()
        {
            // Base setup runs before the lookups below.
            base.InitializeControls();
            ServerUrlField = FindViewById<AppCompatEditText>(Resource.Id.server_url_field);
            ServerUrlHint = FindViewById<TextView>(Resource.Id.server_url_hint);
            LoginField = FindViewById<AppCompatEditText>(Resource.Id.login_field);
            LoginHint = FindViewById<TextView>(Resource.Id.login_hint);
            PasswordField = FindViewById<AppCompatEditText>(Resource.Id.password_field);
            PasswordHint = FindViewById<TextView>(Resource.Id.password_hint);
        }

        public override void BindControls()
        {
            // The title text is copied once and is not followed afterwards.
            Title = ViewModel.Title.Text;
            this.BindFrame(ServerUrlField, ViewModel.ServerUrl);
            this.BindFrame(LoginField, ViewModel.Login);
            this.BindFrame(PasswordField, ViewModel.Password);
            this.BindFrameToChildView(Resource.Id.login_button, ViewModel.LoginButton);
            this.BindFrameToChildView(Resource.Id.loading_indicator, ViewModel.LoadingIndicator);
            this.BindFrameToChildView(Resource.Id.language_hint, ViewModel.LanguageHint);
            this.BindFrameToChildView(Resource.Id.language_edit_field, ViewModel.LanguageItems);
            this.BindFrameToChildView(Resource.Id.settings_button, ViewModel.ShowSettings);
        }

        public void ShowShopListPage(ShopListPageVM viewModel)
        {
            ShowActivity(typeof(ShopListPageActivity), viewModel);
            // Finish removes the login page, so Back from the shop list does not return to it.
            Finish();
        }

        public void ShowSettingsPage(SettingsPageVM viewModel)
        {
            // There is no Finish here, so leaving settings comes back to login.
            ShowActivity(typeof(SettingsActivity), viewModel);
        }
    }
}
