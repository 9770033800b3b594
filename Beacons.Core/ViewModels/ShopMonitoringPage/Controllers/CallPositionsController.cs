/*
 * Controls the shop page's monitoring check box, which decides whether this shop is handed to
 * background services for monitoring. Settings hold the chosen subscription as JSON for a shop, a
 * line or a checkpoint, and the private properties deserialize it on each read. The box is enabled
 * when no subscription is chosen but a monitoring id exists, or when the chosen shop is this shop;
 * checking it starts background services, and unchecking it returns to foreground position
 * updates. Changes to those settings from elsewhere re-evaluate the box, and
 * ShowImpossibleActivating offers to replace another active subscription.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.Confirmation;
using EnCore.Presentation;
using EnCore.Utils;
using Servicies.Implementation;

namespace Beacons.Core.ViewModels.ShopMonitoringPage.Controllers
{
    public class CallPositionsController : BindingController<IShopMonitoringPageView, ShopMonitoringPageVM>
    {
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        /// <summary>
        /// An undetermined (null) check state counts as unchecked.
        /// </summary>
        private bool IsChecked
        {
            get => Frame.MonitoringCheckBox.Checked ?? false;
        }

        private IStringSerializer Serializer = new JsonStringSerializer();

        /// <summary>
        /// Deserialized anew on every access so each read reflects current settings; null when
        /// nothing is stored.
        /// </summary>
        private global::Models.ShopDTO AppSettingsShop
        {
            get
            {
                var json = AppSettings.ChoosedSubscribedShop;
                if (json.IsNullOrEmpty())
                    return null;
                return Serializer.Deserialize<global::Models.ShopDTO>(json);
            }
        }

        private CheckpointDTO AppSettingsCheckpoint
        {
            get
            {
                var json = AppSettings.ChoosedCheckpoint;
                if (json.IsNullOrEmpty())
                    return null;
                return Serializer.Deserialize<CheckpointDTO>(json);
            }
        }

        private LineDTO AppSettingsLine
        {
            get
            {
                var json = AppSettings.ChoosedSubscribedLine;
                if (json.IsNullOrEmpty())
                    return null;
                return Serializer.Deserialize<LineDTO>(json);
            }
        }


        /// <summary>
        /// The initial state is derived from settings and handled by one explicit OnCheckedChanged
        /// call before the property-changed subscription is added.
        /// </summary>
        protected override void Bind()
        {
            UpdateMonitoringCheckBoxState();
            OnCheckedChanged();

            SubscribeOnPropertyChanged(Frame.MonitoringCheckBox, nameof(Frame.MonitoringCheckBox.Checked), OnCheckedChanged);

            // The confirmation names the currently chosen subscription; yes replaces it through
            // OnYesActivate, and no does nothing.
            Frame.ShowImpossibleActivating = () =>
            {
                View.ShowActivateMonitoringConfirmationMessage(new ConfirmationPageVM(
                    TranslationKey.Monitoring_CheckpointMonitoring_MonitoringAlreadyActivated, new[] { GetSubscriptionName() }, () =>
                    {
                        OnYesActivate();
                    },
                    () =>
                    {
                    }));
            };

            AppSettings.ValueChanged += AppSettings_ValueChanged;
        }

        /// <summary>
        /// A stored shop takes precedence over a line, and a line over a checkpoint; returns an
        /// empty string when none is stored.
        /// </summary>
        private string GetSubscriptionName()
        {
            string name = string.Empty;
            if(AppSettingsShop != null)
            {
                name = AppSettingsShop?.Name;
            }
            else if(AppSettingsLine != null)
            {
                name = AppSettingsLine?.Name;
            }
            else if(AppSettingsCheckpoint != null)
            {
                name = AppSettingsCheckpoint?.Name;
            }
            return name;
        }

        /// <summary>
        /// Reacts only to the three subscription settings. Example: a checkpoint gets chosen while
        /// this box is checked and no shop is stored: the box is unchecked, and because it is now
        /// unchecked with a checkpoint chosen, it is then shown disabled.
        /// </summary>
        private void AppSettings_ValueChanged(string obj)
        {
            if(obj == nameof(AppSettings.ChoosedSubscribedShop) || obj == nameof(AppSettings.ChoosedCheckpoint) || obj == nameof(AppSettings.ChoosedSubscribedLine))
            {
                if (IsChecked && AppSettings.ChoosedSubscribedShop == null && (AppSettings.ChoosedCheckpoint != null || AppSettings.ChoosedSubscribedLine != null))
                {
                    Frame.MonitoringCheckBox.Checked = false;
                }

                // The raw setting is checked for null first so the shop is deserialized only when
                // something is stored.
                if (AppSettings.ChoosedSubscribedShop != null && AppSettingsShop.Id == Frame.Shop.Id)
                {
                    Frame.MonitoringCheckBox.Checked = true;
                }
                if (!IsChecked && (AppSettings.ChoosedSubscribedShop == null) && (AppSettings.ChoosedCheckpoint != null || AppSettings.ChoosedSubscribedLine != null))
                {
                    Frame.MonitoringCheckBox.ShowButDisable();
                }
                else
                {
                    Frame.MonitoringCheckBox.ShowAndEnable();
                }
            }
        }

        /// <summary>
        /// Drops the current subscription and polls every 200 ms until the view reports that
        /// background services have stopped, then checks the box, which triggers OnCheckedChanged
        /// to subscribe this shop.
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
       
        /// <summary>
        /// Enables the box and applies its state when no subscription is chosen but a monitoring id
        /// exists, or when the chosen shop is this shop; otherwise the box is disabled and the
        /// subscription is left as it is. Exceptions are reported and swallowed.
        /// </summary>
        private void OnCheckedChanged()
        {
            try
            {
                if ((
                        AppSettings.ChoosedSubscribedLine.IsNullOrEmpty() &&
                        AppSettings.ChoosedSubscribedShop.IsNullOrEmpty() &&
                        AppSettings.ChoosedCheckpoint.IsNullOrEmpty() &&
                        !AppSettings.MonitoringId.IsNullOrEmpty()
                        ) || (AppSettingsShop != null && AppSettingsShop.Id == Frame.Shop.Id))
                {
                    Frame.MonitoringCheckBox.ShowAndEnable();
                    if (IsChecked)
                    {
                        Subscribe();
                    }
                    else
                    {
                        Unsubscribe();
                    }
                }
                else
                {
                    Frame.MonitoringCheckBox.ShowButDisable();
                }
                return;
            }
            catch (System.Exception ex)
            {
                Extentions.AppCenterManager.ReportIfNeededAndContinue(ex);
            }
        }

        /// <summary>
        /// The foreground position subscription is dropped before monitoring passes to background
        /// services, and the monitoring id is recorded as the subscribed one.
        /// </summary>
        private void Subscribe()
        {
            Application.UnSubscribeOnPositions();
            AppSettings.SubscribedMonitoringId = AppSettings.MonitoringId;
            View.StartBackgroundServices(Frame.Shop);
        }

        /// <summary>
        /// Reverses Subscribe: clears the subscribed id, resubscribes foreground position updates
        /// for the page's monitoring id, then stops background services.
        /// </summary>
        private void Unsubscribe()
        {
            AppSettings.SubscribedMonitoringId = null;
            Application.SubscribeOnPositionsChanged(AppSettings.MonitoringId);
            View.FinishBackgroundServices();
        }

        /// <summary>
        /// Checked only when a shop is stored and its id equals this page's shop id.
        /// </summary>
        private void UpdateMonitoringCheckBoxState()
        {
            if(AppSettingsShop == null)
            {
                Frame.MonitoringCheckBox.Checked = false;
                return;
            }
            if (AppSettingsShop.Id == Frame.Shop.Id)
            {
                Frame.MonitoringCheckBox.Checked = true;
                return;
            }
            Frame.MonitoringCheckBox.Checked = false;
        }

        /// <summary>
        /// The base unbind runs first, then the settings handler added in Bind is detached.
        /// </summary>
        protected override void Unbind()
        {
            base.Unbind();
            AppSettings.ValueChanged -= AppSettings_ValueChanged;
        }
    }
}
