/*
 * Keeps a checkpoint page's monitoring switch in step with the subscription choices stored in
 * AppSettings, and starts or stops the view's background services to match. Bind sets the initial
 * checked state and runs OnCheckedChanged once. It then reacts to switch changes and to
 * AppSettings.ValueChanged, which Unbind detaches. The stored checkpoint, line and shop are JSON
 * strings parsed on every read and compared with the frame's checkpoint by Id. Subscribe and
 * Unsubscribe swap between background services for this checkpoint and the application's
 * position-change subscription for AppSettings.MonitoringId.
 */
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.Confirmation;
using EnCore.Presentation;
using Models;
using Newtonsoft.Json;
using Servicies.Implementation;
using System;
using System.Threading.Tasks;

namespace Beacons.Core.ViewModels.CheckpointMonitoringPage.Controllers
{
    using Beacons.Core.ViewModels._common;

    public class BackgroundServicesController : BindingController<ICheckpointMonitoringPageView, CheckpointMonitoringPageVM>
    {
        #region Properties
        JsonStringSerializer Serializer = new JsonStringSerializer();

        /// <summary>
        /// A null Checked value counts as unchecked.
        /// </summary>
        bool IsChecked => Frame.MonitoringCheckBox.Checked ?? false;

        /// <summary>
        /// Parses the stored JSON on each read; a null or empty setting gives null.
        /// </summary>
        CheckpointDTO AppSettingsCheckpoint
        {
            get
            {
                var data = AppSettings.ChoosedCheckpoint;
                if (data.IsNullOrEmpty())
                    return null;
                return Serializer.Deserialize<CheckpointDTO>(data);
            }
        }

        LineDTO AppSettingsLine
        {
            get
            {
                var data = AppSettings.ChoosedSubscribedLine;
                if (data.IsNullOrEmpty())
                    return null;
                return Serializer.Deserialize<LineDTO>(data);
            }
        }

        ShopDTO AppSettingsShop
        {
            get
            {
                var data = AppSettings.ChoosedSubscribedShop;
                if (data.IsNullOrEmpty())
                    return null;
                return Serializer.Deserialize<ShopDTO>(data);
            }
        }


        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
        #endregion

        #region PresentationMethodsAndProperties

        protected override void Bind()
        {
            UpdateMonitoringCheckBoxState();

            // Runs once before the subscription so enablement and background services match the
            // state UpdateMonitoringCheckBoxState just set.
            OnCheckedChanged();
            SubscribeOnPropertyChanged(Frame.MonitoringCheckBox, nameof(MultiStateSwitcher.Checked), OnCheckedChanged);

            // Invoked by the frame when activation is refused; the dialog names the existing
            // subscription, Yes hands over to OnYesActivate and No does nothing.
            Frame.ShowImpossibleActivating = () =>
            {
                View.ShowActivateMonitoringConfirmationMessage(
                new ConfirmationPageVM(
                    TranslationKey.Monitoring_CheckpointMonitoring_MonitoringAlreadyActivated,
                    new string[] { GetSubscriptionName() }, OnYesActivate, () => { }));
            };

            AppSettings.ValueChanged += AppSettings_ValueChanged;
        }

        /// <summary>
        /// Shop wins over line and line over checkpoint when several are stored; with none stored
        /// the result is an empty string.
        /// </summary>
        private string GetSubscriptionName()
        {
            var text = string.Empty;
            if (AppSettingsShop != null)
                text = AppSettingsShop?.Name;
            else if (AppSettingsLine != null)
                text = AppSettingsLine?.Name;
            else if (AppSettingsCheckpoint != null)
                text = AppSettingsCheckpoint?.Name;

            return text;
        }

        private void AppSettings_ValueChanged(string obj)
        {
            // Only the three subscription keys matter. A line or shop subscription without a
            // checkpoint turns the switch off, and a stored checkpoint equal to this page's turns
            // it on. The switch is then disabled only when it is off while such a line or shop
            // subscription exists. Changing Checked here fires the subscription made in Bind.
            if (obj == nameof(AppSettings.ChoosedSubscribedShop) || obj == nameof(AppSettings.ChoosedCheckpoint) || obj == nameof(AppSettings.ChoosedSubscribedLine))
            {
                if (IsChecked && AppSettings.ChoosedCheckpoint == null && (AppSettings.ChoosedSubscribedLine != null || AppSettings.ChoosedSubscribedShop != null))
                    Frame.MonitoringCheckBox.Checked = false;
                if (AppSettings.ChoosedCheckpoint != null && AppSettingsCheckpoint.Id == Frame.CheckpointData.Id)
                    Frame.MonitoringCheckBox.Checked = true;

                if (!IsChecked && AppSettings.ChoosedCheckpoint == null && (AppSettings.ChoosedSubscribedLine != null || AppSettings.ChoosedSubscribedShop != null))
                    Frame.MonitoringCheckBox.ShowButDisable();
                else
                    Frame.MonitoringCheckBox.ShowAndEnable();
            }
        }

        /// <summary>
        /// Drops the current subscription and polls every 200 ms until the view reports its
        /// background services stopped. It then checks the switch, which OnCheckedChanged turns
        /// into Subscribe when the stored settings allow it.
        /// </summary>
        private async void OnYesActivate()
        {
            Unsubscribe();
            while (View.IsBackgroundServicesStarted())
            {
                await Task.Delay(200);
            }
            Frame.MonitoringCheckBox.Checked = true;
        }

        private void OnCheckedChanged()
        {
            try
            {
                // Acts only when nothing is subscribed but a monitoring id exists, or when the
                // stored checkpoint is this page's. Any other stored subscription leaves the
                // switch disabled and the services untouched. Exceptions are reported and
                // swallowed.
                if ((AppSettings.ChoosedSubscribedLine.IsNullOrEmpty()
                    && AppSettings.ChoosedSubscribedShop.IsNullOrEmpty()
                    && AppSettings.ChoosedCheckpoint.IsNullOrEmpty()
                    && !AppSettings.MonitoringId.IsNullOrEmpty())
                    || AppSettingsCheckpoint != null && AppSettingsCheckpoint.Id == Frame.CheckpointData.Id)
                {
                    Frame.MonitoringCheckBox.ShowAndEnable();

                    if (IsChecked)
                        Subscribe();
                    else
                        Unsubscribe();
                }
                else
                {
                    Frame.MonitoringCheckBox.ShowButDisable();
                }
            }
            catch (Exception ex)
            {
                ex.ReportIfNeededAndContinue();
            }
        }

        private void Subscribe()
        {
            // Position updates stop while background services run; the subscribed id records which
            // monitoring they serve.
            Application.UnSubscribeOnPositions();
            AppSettings.SubscribedMonitoringId = AppSettings.MonitoringId;
            View.StartBackgroundServices(Frame.CheckpointData);
        }

        private void Unsubscribe()
        {
            // Undoes Subscribe in the reverse order.
            AppSettings.SubscribedMonitoringId = null;
            Application.SubscribeOnPositionsChanged(AppSettings.MonitoringId);
            View.FinishBackgroundServices();
        }

        private void UpdateMonitoringCheckBoxState()
        {
            // Checked only when the stored checkpoint has this page's Id.
            if (AppSettingsCheckpoint == null)
            {
                Frame.MonitoringCheckBox.Checked = false;
            }
            else if (AppSettingsCheckpoint.Id == Frame.CheckpointData.Id)
                Frame.MonitoringCheckBox.Checked = true;
            else
            {
                Frame.MonitoringCheckBox.Checked = false;
            }
        }

        protected override void Unbind()
        {
            base.Unbind();
            AppSettings.ValueChanged -= AppSettings_ValueChanged;
        }
        #endregion
    }
}
