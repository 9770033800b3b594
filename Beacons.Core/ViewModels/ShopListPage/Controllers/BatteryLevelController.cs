/*
 * Reports a low battery level to the server every ten minutes while a level is known. Bind
 * initializes the device service and hands the page a callback. Each non-null level starts a chain
 * that sends the stored level with the installation id, waits, and calls itself again.
 */
using System;
using System.Threading.Tasks;
using Beacons.Core;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.ShopListPage;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.ShopListPage.Controllers
{
    public class BatteryLevelController : BindingController<IShopListPageView, ShopListPageVM>
    {
        private int? _batteryLevel;

        protected override void Bind()
        {
            DeviceService.Initialize();
            Frame.OnBatteryLowLevelChanged = OnBatteryLowLevelChanged;
        }

        /// <summary>
        /// Обработка события низкого уровня заряда батареи
        /// </summary>
        private void OnBatteryLowLevelChanged(int? batteryLevel)
        {
            // Every running chain reads this field, so a later report changes what is sent. A null
            // report makes each chain stop at its next pass, and the installation id falls back to
            // the device id.
            _batteryLevel = batteryLevel;
            if (_batteryLevel.HasValue)
                StartSendBatteryLowMessage();
        }

        /// <summary>
        /// Запуск отправки сообщения о низком уровне заряда
        /// </summary>
        private async void StartSendBatteryLowMessage()
        {
            if (!_batteryLevel.HasValue)
                return;
            try
            {
                if (AppSettings.InstallationId.IsNullOrEmpty())
                    AppSettings.InstallationId = DeviceService.DeviceId;
                if (AppSettings.InstallationId.IsNullOrEmpty())
                    return;
                await Api.Request(x => x.SendBatteryLowLevel(new SendBatteryLowDTO
                {
                    BatteryLevel = _batteryLevel.Value,
                    MonitorInstallId = AppSettings.InstallationId
                }));
                // 600000 ms is ten minutes. Any exception from the request or the wait ends this
                // chain without a further send.
                await Task.Delay(600000);
                StartSendBatteryLowMessage();
            }
            catch (Exception)
            {
            }
        }

        private IDeviceService DeviceService => Service<IDeviceService>.GetInstance();
    }
}
