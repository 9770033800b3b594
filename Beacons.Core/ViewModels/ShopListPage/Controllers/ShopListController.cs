/*
 * Keeps the shop item view models in step with the downloaded data and opens a shop's monitoring
 * choice on click. It also starts the beacons service once items are updated. Bind derives the
 * socket URL, hooks item clicks, subscribes to data changes and runs one update at once. A flag
 * lets only one initialization attempt run at a time.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.ViewModels.ChooseMonitoringPage;
using EnCore.Presentation;
using Models;
using Beacons.Core.Servicies;

namespace Beacons.Core.ViewModels.ShopListPage.Controllers
{
    public class ShopListController : BindingController<IShopListPageView, ShopListPageVM>
    {
        private bool _inProcess;
        private IBeaconsService BeaconsService => Service<IBeaconsService>.GetInstance();
                
        protected override void Bind()
        {
            AppSettings.SocketUrl = AppSettings.Url.Replace("http", "ws");
            Frame.Items.ItemClick = OnItemClick;
            SubscribeOnValueChanged(Frame.Data, UpdateItems);
            UpdateItems();
        }

        private void OnItemClick(ShopItemVM vm)
        {
            if (vm.Shop == null)
                return;
            Application.ChangeCurrentShop(vm.Shop);
            var data = new ChooseMonitoringPageVM(vm.Shop);
            View?.ShowChooseMonitoringPage(data);
        }

        private void UpdateItems()
        {
            if (Frame.Data.Value == null)
                return;

            // Items are matched by shop Id. Example: data with ids 1 and 2 against items 2 and 3
            // adds 1, updates 2 in place and removes 3.
            foreach (var data in Frame.Data.Value.ToList())
            {
                var item = Frame.Items.DataSource.FirstOrDefault(x => x.Shop.Id == data.Id);
                if (item == null)
                {
                    Frame.Items.DataSource.Add(new ShopItemVM(data));
                    continue;
                }
                item.Update(data);
            }

            foreach (var item in Frame.Items.DataSource.ToList())
            {
                if (!Frame.Data.Value.ToList().Any(x => x.Id == item.Shop.Id))
                    Frame.Items.DataSource.Remove(item);
            }

            TryInitializeBeaconsService();
        }

        private void TryInitializeBeaconsService()
        {
            if (_inProcess || BeaconsService.IsInitialized)
                return;
            _inProcess = true;
            // The continuation clears the flag on the captured synchronization context whether
            // initialization succeeds or fails, which lets a later attempt start.
            InitializeBeaconsService().ContinueWith(task =>
            {
                _inProcess = false;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private async Task InitializeBeaconsService()
        {
            try
            {
                // Each attempt requests settings with a new random GUID string. A failure is
                // reported and shown as a translated unknown error, and a later data update tries
                // again while IsInitialized stays false.
                var settings = await Api.Request(x => x.Settings(Guid.NewGuid().ToString()));
                await BeaconsService.Initialize(settings);
            }
            catch (Exception e)
            {
                Extentions.AppCenterManager.ReportIfNeededAndContinue(e);
                Frame.ShowError(Service<ILanguageService>.GetInstance().CurrentLanguage.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
            }
        }
    }
}
