/*
 * View model for a shop's menu page. The title is the shop name, the labels are bound to
 * translation keys, and there is one command per destination page. The beacon, admin tools,
 * terminals and reports commands are hidden at construction when the matching user right is false.
 * The shop monitoring command is always shown. Every command has no Execute until the binding
 * controller assigns one. The loading indicator starts existing and is cleared by the binding
 * controller once loading positions has finished.
 */
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Beacons.Core.ViewModels._common;
using Beacons.Core.Languages;
using Models;

namespace Beacons.Core.ViewModels.ChooseMonitoringPage
{
	public class ChooseMonitoringPageVM : EnCore.Presentation.PageVM
	{
		public TextFrame Title { get; private set; }
		public MultiLanguageLabel ShopMonitoring { get; private set; }
		public MultiLanguageLabel BeaconMonitoring { get; private set; }
		public MultiLanguageLabel AdminTools { get; private set; }
		public MultiLanguageLabel AdminToolsDescription { get; private set; }
		public MultiLanguageLabel TerminalsManagement { get; private set; }
		public MultiLanguageLabel Reports { get; private set; }
		public CommandFrame ShopMonitoringCommand { get; private set; }
		public CommandFrame BeaconMonitoringCommand { get; private set; }
		public CommandFrame ShowAdminToolsCommand { get; private set; }
		public CommandFrame ShowTerminalsManagementCommand { get; private set; }
		public CommandFrame ReportsCommand { get; private set; }
		public IndicatorFrame LoadingIndictor { get; private set; }

		/// <summary>
		/// Kept for the binding controller, which passes the same shop to the beacon list and shop
		/// monitoring pages.
		/// </summary>
		internal ShopDTO Shop { get; private set; }

        public ChooseMonitoringPageVM(ShopDTO shop)
        {
			this.Shop = shop;
			// shop is dereferenced here, so it must not be null.
			Title = new TextFrame { Text = shop.Name };
			ShopMonitoring = new MultiLanguageLabel { Key = TranslationKey.Monitoring_ChooseMonitoringPage_ShopMonitoring };
			BeaconMonitoring = new MultiLanguageLabel { Key = TranslationKey.Monitoring_ChooseMonitoringPage_BeaconMonitoring };
			AdminTools = new MultiLanguageLabel { Key = TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools };
			AdminToolsDescription = new MultiLanguageLabel { Key = TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools_Description };
			TerminalsManagement = new MultiLanguageLabel { Key = TranslationKey.Monitoring_ChooseMonitoringPage_TerminalManagement };
			Reports = new MultiLanguageLabel { Key = TranslationKey.Monitoring_ChooseMonitoringPage_Reports };
			ShopMonitoringCommand = new CommandFrame();
			BeaconMonitoringCommand = new CommandFrame();
			// Rights are read only once, here; a later change in UserRights does not show or hide
			// these commands again.
			if (!Application.UserRights.CanViewBeacon)
				BeaconMonitoringCommand.Hide();

			ShowAdminToolsCommand = new CommandFrame();
			if(!Application.UserRights.CanGiveAccessFromMonitor)
				ShowAdminToolsCommand.Hide();

			ShowTerminalsManagementCommand = new CommandFrame();
			if (!Application.UserRights.CanViewTerminals)
				ShowTerminalsManagementCommand.Hide();

			ReportsCommand = new CommandFrame();
			if (!Application.UserRights.CanViewReports)
				ReportsCommand.Hide();

			// Visible from the start, because the binding controller begins loading positions as
			// soon as it binds.
			LoadingIndictor = new IndicatorFrame { Exists = true };
		}
	}
}
