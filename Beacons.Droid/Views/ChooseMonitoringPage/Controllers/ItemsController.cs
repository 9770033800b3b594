/*
 * Builds the choose-monitoring menu as tiles laid out in three horizontal rows. Which tiles
 * appear, and in which row, depends on whether the view model's commands are visible. Each tile is
 * made by CreateMonitoringView, which binds its title, optional description and command and sets
 * its icon. After a tile is added to a row, CreateLayoutParams gives it an equal share of that
 * row.
 */
using Android.App;
using Android.Widget;
using Beacons.Core.ViewModels.ChooseMonitoringPage;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Android.Views;
using AndroidX.AppCompat.App;

namespace Beacons.Droid.Views.ChooseMonitoringPage.Controllers
{
    public class ItemsController : BindingController<ChooseMonitoringActivity, ChooseMonitoringPageVM>
    {
        protected override void Bind()
        {
            var topRow = View.FindViewById<LinearLayout>(Resource.Id.topRow);
            var middleRow = View.FindViewById<LinearLayout>(Resource.Id.middleRow);
            var lowerRow = View.FindViewById<LinearLayout>(Resource.Id.lowerRow);

            // The shop tile always comes first in the top row; its layout params are adjusted at
            // the end of Bind.
            var shopView = CreateShopView();
            topRow.AddView(shopView);
            var terminalView = CreateTerminalView();
            var reportsView = CreateReportsView();
            var adminView = CreateAdminView();
            // Without beacon monitoring, if terminals management is visible, the top row holds
            // shop and terminals and the middle row holds admin (when visible) then reports.
            // Otherwise the top row holds shop plus admin (when visible), and reports sits alone
            // in the middle row.
            if (Frame.BeaconMonitoringCommand.State != FrameState.Visible)
            {
                if (Frame.ShowTerminalsManagementCommand.State == FrameState.Visible)
                {
                    topRow.AddView(terminalView);
                    // Params are changed only after AddView, because the row then holds
                    // LinearLayout params on the tile for this cast.
                    terminalView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)terminalView.LayoutParameters);
                    if (Frame.ShowAdminToolsCommand.State == FrameState.Visible)
                    {
                        middleRow.AddView(adminView);
                        adminView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)adminView.LayoutParameters);
                    }
                    middleRow.AddView(reportsView);
                    reportsView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)reportsView.LayoutParameters);
                }
                else
                {
                    if (Frame.ShowAdminToolsCommand.State == FrameState.Visible)
                    {
                        topRow.AddView(adminView);
                        adminView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)adminView.LayoutParameters);
                    }
                    middleRow.AddView(reportsView);
                    reportsView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)reportsView.LayoutParameters);
                }
            }
            else
            {
                // With beacon monitoring visible, the beacon tile joins the shop in the top row,
                // and the terminals tile opens the middle row whatever its command's state.
                var beaconView = CreateBeaconView();
                topRow.AddView(beaconView);
                beaconView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)beaconView.LayoutParameters);

                middleRow.AddView(terminalView);
                terminalView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)terminalView.LayoutParameters);
                if (Frame.ShowAdminToolsCommand.State == FrameState.Visible)
                {
                    middleRow.AddView(adminView);
                    adminView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)adminView.LayoutParameters);
                    // With admin visible, reports moves to the lower row only when terminals
                    // management is also visible, giving terminals and admin in the middle row and
                    // reports below; otherwise reports shares the middle row.
                    if(Frame.ShowTerminalsManagementCommand.State != FrameState.Visible)
                    {
                        middleRow.AddView(reportsView);
                        reportsView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)reportsView.LayoutParameters);
                    }
                    else
                    {
                        lowerRow.AddView(reportsView);
                        reportsView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)reportsView.LayoutParameters);
                    }
                    
                }
                else
                {
                    middleRow.AddView(reportsView);
                    reportsView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)reportsView.LayoutParameters);
                }
            }
            shopView.LayoutParameters = CreateLayoutParams((LinearLayout.LayoutParams)shopView.LayoutParameters);
        }

        private MonitoringItemView CreateTerminalView()
        {
            // Each Create method pairs a title frame with its command frame and an icon resource.
            return CreateMonitoringView(Frame.TerminalsManagement
                , Frame.ShowTerminalsManagementCommand
                , Resource.Drawable.ic_terminal_management);
        }
        private MonitoringItemView CreateBeaconView()
        {
            return CreateMonitoringView(Frame.BeaconMonitoring
                , Frame.BeaconMonitoringCommand
                , Resource.Drawable.ic_beacon_monitoring);
        }
        private MonitoringItemView CreateAdminView()
        {
            return CreateMonitoringView(Frame.AdminTools
               , Frame.ShowAdminToolsCommand
               , Resource.Drawable.ic_admin_tools
               , Frame.AdminToolsDescription);
            
        }
        private MonitoringItemView CreateShopView()
        {
            return CreateMonitoringView(Frame.ShopMonitoring
                , Frame.ShopMonitoringCommand
                , Resource.Drawable.ic_shop_monitoring);
        }
        private MonitoringItemView CreateReportsView()
        {
            return CreateMonitoringView(Frame.Reports
                , Frame.ReportsCommand
                , Resource.Drawable.ic_report_monitoring);
        }

        /// <summary>
        /// Only the admin tile passes a description; for the other tiles the description view is
        /// set Gone so it takes no space. The command frame is bound to the whole tile.
        /// </summary>
        private MonitoringItemView CreateMonitoringView(Frame title, Frame command, int imageResourseId, Frame description = null)
        {
            var v = new MonitoringItemView(View);
            v.Title.BindFrame(title);
            if (description == null)
            {
                v.Description.Visibility = ViewStates.Gone;
            }
            else
            {
                v.Description.BindFrame(description);
            }
                
            v.BindFrame(command);
            v.Icon.SetImageResource(imageResourseId);
            return v;
        }


        /// <summary>
        /// Width 0 with weight 1 splits a row's width equally among its tiles, so two tiles each
        /// get half. The params object passed in is changed in place and returned.
        /// </summary>
        private LinearLayout.LayoutParams CreateLayoutParams(LinearLayout.LayoutParams initLayoutParams)
        {
            initLayoutParams.Gravity = GravityFlags.Fill;
            initLayoutParams.Weight = 1;
            initLayoutParams.Width = 0;
            return initLayoutParams;
        }
    }
}
