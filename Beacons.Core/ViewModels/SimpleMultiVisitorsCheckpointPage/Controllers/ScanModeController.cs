/*
 * Applies the scanning settings of the page's checkpoint. Settings hold a JSON array of per-line
 * settings, each with a dictionary of per-checkpoint entries; the entry matching the page's line
 * and checkpoint sets continuous camera scanning, the nobody-coming text, the display delay,
 * vibration and sound. The settings are applied on Bind and again whenever the lines settings
 * change. Empty settings or any failure while reading them fall back to fixed defaults, and a
 * failure is also reported.
 */
using System;
using System.Linq;
using Beacons.Core.Models;
using EnCore.Presentation;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;

namespace Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage.Controllers
{
    public class ScanModeController : BindingController<ISimpleMultiVisitorsCheckpointPageView,
        SimpleMultiVisitorsCheckpointPageVM>
    {
        /// <summary>
        /// Passed as the rule key whenever the nobody-coming text is hidden or shown.
        /// </summary>
        private const string CONTINIOUS_SCAN_ON_RULE = nameof(CONTINIOUS_SCAN_ON_RULE);

        protected override void Bind()
        {
            UpdateSettings();
            AppSettings.ValueChanged += AppSettings_ValueChanged;
        }

        private void AppSettings_ValueChanged(string obj)
        {
            if (obj == nameof(AppSettings.LinesSettings))
            {
                UpdateSettings();
            }
        }

        private void UpdateSettings()
        {
            try
            {
                if (AppSettings.LinesSettings.IsNullOrEmpty())
                {
                    ResetToDefault();
                }
                else
                {
                    var linesMonitoringSettings = JsonConvert.DeserializeObject<LineMonitoringSettings[]>(AppSettings.LinesSettings);
                    // If no line entry matches, the next access throws and the catch below resets
                    // the defaults.
                    var CurrentLinesettings = linesMonitoringSettings.FirstOrDefault(x => x.LineId == this.Frame.Checkpoint.LineId);
                    // If the checkpoint has no entry, the frame keeps its current values.
                    if (CurrentLinesettings.Checkpoints.TryGetValue(Frame.Checkpoint.Id, out var settings))
                    {
                        Frame.ContiniousScanIsEnabled.Exists = settings.ReadQrWithCamera;
                        // Camera scanning hides the nobody-coming text under this rule; without it
                        // the text is shown.
                        Frame.NobodyComingText.SetHidden(settings.ReadQrWithCamera, CONTINIOUS_SCAN_ON_RULE);

                        Frame.DisplayDelayForValidPosition = settings.DisplayDelayForValidPosition;
                        Frame.VibrateWhenNextGroup = settings.VibrateWhenNextGroup;
                        Frame.PlaySoundOnEachScan = settings.PlaySoundOnEachScan;
                    }
                }
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                ResetToDefault();
            }
        }

        /// <summary>
        /// Defaults: continuous scanning off, nobody-coming text shown, display delay 5, vibration
        /// and sound on.
        /// </summary>
        private void ResetToDefault()
        {
            Frame.ContiniousScanIsEnabled.Exists = false;
            Frame.NobodyComingText.ShowAndEnable(CONTINIOUS_SCAN_ON_RULE);
            Frame.DisplayDelayForValidPosition = 5;
            Frame.VibrateWhenNextGroup = true;
            Frame.PlaySoundOnEachScan = true;
        }

        protected override void Unbind()
        {
            base.Unbind();
            AppSettings.ValueChanged -= AppSettings_ValueChanged;
        }
    }
}
