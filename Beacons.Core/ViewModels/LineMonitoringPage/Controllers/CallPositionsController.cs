/*
 * Controls a check box that switches background monitoring of this line on and off. Saved settings
 * hold the chosen subscription, a shop, line or checkpoint, as JSON strings. The box is enabled
 * only when nothing is chosen but a monitoring id exists, or when the saved line is this line.
 * Checking it swaps the in-app position subscription for the view's background services, and
 * unchecking swaps them back. Settings changes made elsewhere update the box's checked and enabled
 * state.
 */
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.Confirmation;
using EnCore.Presentation;
using Servicies.Implementation;
using System;
using System.Threading.Tasks;

namespace Beacons.Core.ViewModels.LineMonitoringPage.Controllers
{
    public class CallPositionsController : BindingController<ILineMonitoringPageView, LineMonitoringPageVM>
    {
        JsonStringSerializer Serializer = new JsonStringSerializer();

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        bool IsChecked
        {
            get
            {
                // Only a value of exactly true counts as checked.
                return Frame.MonitoringCheckBox.Checked == true;
            }
        }

        /// <summary>
        /// Deserialized again on every read; null when nothing is saved. The two properties below
        /// follow the same pattern.
        /// </summary>
        LineDTO AppSettingsLine
        {
            get
            {
                var settings = AppSettings.ChoosedSubscribedLine;
                if (settings.IsNullOrEmpty())
                    return null;
                return Serializer.Deserialize<LineDTO>(settings);
            }
        }

        CheckpointDTO AppSettingsCheckpoint
        {
            get
            {
                var settings = AppSettings.ChoosedCheckpoint;
                if (settings.IsNullOrEmpty())
                    return null;
                return Serializer.Deserialize<CheckpointDTO>(settings);
            }
        }

        global::Models.ShopDTO AppSettingsShop
        {
            get
            {
                var settings = AppSettings.ChoosedSubscribedShop;
                if (settings.IsNullOrEmpty())
                    return null;
                return Serializer.Deserialize<global::Models.ShopDTO>(settings);
            }
        }

        /// <summary>
        /// The box state is set before the property-change subscription, so the explicit
        /// OnCheckedChanged call makes the first subscribe or unsubscribe decision.
        /// </summary>
        protected override void Bind()
        {
            UpdateMonitoringCheckBoxState();
            OnCheckedChanged();
            SubscribeOnPropertyChanged(Frame.MonitoringCheckBox, nameof(Frame.MonitoringCheckBox.Checked), OnCheckedChanged);
            // Offered when activation is blocked by another subscription; confirming it takes over
            // monitoring through OnYesActivate.
            Frame.ShowImpossibleActivating = () =>
            {
                View.ShowActivateMonitoringConfirmationMessage
                    (
                    new ConfirmationPageVM
                        (
                        TranslationKey.Monitoring_CheckpointMonitoring_MonitoringAlreadyActivated,
                        new[] { GetSubscriptionName() },
                        OnYesActivate,
                        () => { }
                        )
                    );

            };

            AppSettings.ValueChanged += AppSettings_ValueChanged;
        }

        /// <summary>
        /// Names the current subscription in the order shop, then line, then checkpoint; the result
        /// is empty when none is saved.
        /// </summary>
        private string GetSubscriptionName()
        {
            string name = string.Empty;
            if (AppSettingsShop != null)
            {
                name = AppSettingsShop?.Name;
            }
            else if (AppSettingsLine != null)
            {
                name = AppSettingsLine?.Name;
            }
            else if (AppSettingsCheckpoint != null)
            {
                name = AppSettingsCheckpoint?.Name;
            }
            return name;
        }

        /// <summary>
        /// Reacts only to the three subscription keys. A checked box is cleared when a checkpoint
        /// or shop took over without a line, checked again when the saved line is this line, and
        /// left disabled only while unchecked with such a foreign subscription.
        /// </summary>
        private void AppSettings_ValueChanged(string obj)
        {
            if (obj == nameof(AppSettings.ChoosedSubscribedShop) || obj == nameof(AppSettings.ChoosedCheckpoint) || obj == nameof(AppSettings.ChoosedSubscribedLine))
            {
                if (IsChecked && AppSettings.ChoosedSubscribedLine == null)
                {
                    if ((AppSettings.ChoosedCheckpoint != null || AppSettings.ChoosedSubscribedShop != null))
                    {
                        Frame.MonitoringCheckBox.Checked = false;
                    }
                }
                if (AppSettingsLine != null && AppSettingsLine.Id == Frame.LineData.Id)
                {
                    Frame.MonitoringCheckBox.Checked = true;
                }

                if (!IsChecked && AppSettings.ChoosedSubscribedLine == null)
                {
                    if ((AppSettings.ChoosedCheckpoint != null || AppSettings.ChoosedSubscribedShop != null))
                    {
                        Frame.MonitoringCheckBox.ShowButDisable();
                        return;
                    }
                }
                Frame.MonitoringCheckBox.ShowAndEnable();
            }
        }

        /// <summary>
        /// Waits, polling every 200 units, until the background services report stopped before
        /// checking the box, whose change handler then starts them again for this line.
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
        /// Any exception, such as a failed deserialization, is reported and swallowed, so the page
        /// keeps working with the box unchanged.
        /// </summary>
        private void OnCheckedChanged()
        {
            try
            {
                if ((AppSettings.ChoosedSubscribedLine.IsNullOrEmpty() && AppSettings.ChoosedSubscribedShop.IsNullOrEmpty() && AppSettings.ChoosedCheckpoint.IsNullOrEmpty() &&
                    !AppSettings.MonitoringId.IsNullOrEmpty()) || AppSettingsLine != null && AppSettingsLine.Id == Frame.LineData.Id)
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
            }
            catch(Exception ex)
            {
                AppCenterManager.ReportIfNeededAndContinue(ex);
            }
        }

        /// <summary>
        /// Stops in-app position updates, records which monitoring id is subscribed, and hands
        /// monitoring of this line to background services.
        /// </summary>
        void Subscribe()
        {
            Application.UnSubscribeOnPositions();
            AppSettings.SubscribedMonitoringId = AppSettings.MonitoringId;
            View.StartBackgroundServices(Frame.LineData);
        }

        /// <summary>
        /// Reverses Subscribe: clears the recorded id, resumes in-app position updates for the
        /// current monitoring id, and stops the background services.
        /// </summary>
        void Unsubscribe()
        {
            AppSettings.SubscribedMonitoringId = null;
            Application.SubscribeOnPositionsChanged(AppSettings.MonitoringId);
            View.FinishBackgroundServices();
        }

        /// <summary>
        /// The box starts checked only when the saved line is this page's line.
        /// </summary>
        private void UpdateMonitoringCheckBoxState()
        {
            if (AppSettingsLine == null)
            {
                Frame.MonitoringCheckBox.Checked = false;
                return;
            }

            if(AppSettingsLine.Id == Frame.LineData.Id)
            {
                Frame.MonitoringCheckBox.Checked = true;
            }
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
    }
}
