/*
 * Binds the shop menu page: each command of ChooseMonitoringPageVM gets a method that builds the
 * target page model and asks the view to show it. Bind also starts loading positions in the
 * background.
 */
using System;
using EnCore.Presentation;
using Beacons.Core.ViewModels.BeaconListPage;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.ReportsPage;
using Beacons.Core.ViewModels.ShopMonitoringPage;
using Beacons.Core.ViewModels.TerminalsManagementPage;

namespace Beacons.Core.ViewModels.ChooseMonitoringPage.Controllers
{
	public class BindingController : BindingController<IChooseMonitoringPage, ChooseMonitoringPageVM>
    {
        protected override void Bind()
        {
            Frame.BeaconMonitoringCommand.Execute = ShowBeaconListPage;
            Frame.ShopMonitoringCommand.Execute = ShowShopMonitoring;
			Frame.ShowAdminToolsCommand.Execute = ShowAdminTools;
			Frame.ShowTerminalsManagementCommand.Execute = ShowTerminalsManagement;
			Frame.ReportsCommand.Execute = ShowReportsPage;
            LoadPositions();
        }

        /// <summary>
        /// Bind does not wait for this async void method, so any exception is caught here and shown
        /// as a generic translated error instead of escaping.
        /// </summary>
        private async void LoadPositions()
        {
            try
            {
                await Application.LoadPositions();
            }
            catch (Exception)
            {
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
            }
            finally
            {
                // Runs on success and on failure alike, so the indicator is always removed once
                // loading ends.
                Frame.LoadingIndictor.Exists = false;
            }
        }

        void ShowBeaconListPage()
		{
			var pageVM = new BeaconListPageVM(Frame.Shop);
			View.ShowBeaconListPage(pageVM);
		}

		void ShowShopMonitoring()
		{
			var pageVM = new ShopMonitoringPageVM(Frame.Shop);
			View.ShowShopMonitoring(pageVM);
		}

		void ShowAdminTools()
		{
			// Opens AppSettings.Url through the view instead of building a page model.
			View.OpenUrl(AppSettings.Url);
		}

		void ShowTerminalsManagement()
		{
			var pageVM = new TerminalsManagementPageVM();
			View.ShowTerminalsManagementPage(pageVM);
		}
        void ShowReportsPage()
        {
			View.ShowReportsPage(new ReportsPageVM());
		}

		/// <summary>
		/// Resolved on each access, so messages use whatever language is current at that moment.
		/// </summary>
		ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
	}
}
