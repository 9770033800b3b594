/*
 * Loads and saves one checkpoint's monitoring settings. They are kept in AppSettings.LinesSettings
 * as a JSON array of per-line entries, and each entry maps checkpoint ids to their settings. Bind
 * restores the stored values into the frame, subscribes to setting changes and assigns
 * SaveChanges. Saving deserializes the whole array, changes or adds only this checkpoint's entry
 * and serializes everything back, so the settings of other lines and checkpoints are kept.
 */
using System;
using System.Linq;
using Beacons.Core.Models;
using EnCore.Presentation;
using Newtonsoft.Json;

namespace Beacons.Core.ViewModels.CheckpointMonitoringSettings.Controllers
{
	public class CheckpointMonitoringSettingsController : FrameController<CheckpointMonitoringSettingsPageVM>
	{
		protected override void Bind()
		{
			RestoreSettings();
			AppSettings.ValueChanged += AppSettings_ValueChanged;
			Frame.SaveChanges = SaveChanges;
		}

		void SaveChanges()
		{
			// Every branch below assigns this array, and the whole array is written back at the
			// end.
			LineMonitoringSettings[] linesSettings;
			if (!AppSettings.LinesSettings.IsNullOrEmpty())
			{
				linesSettings = JsonConvert.DeserializeObject<LineMonitoringSettings[]>(AppSettings.LinesSettings);
				var lineSettings = linesSettings.FirstOrDefault(x => x.LineId == Frame.Checkpoint.LineId);
				// First case: both the line entry and this checkpoint's entry exist, so that
				// settings object is updated in place inside the deserialized array.
				if(lineSettings != null && lineSettings.Checkpoints.TryGetValue(Frame.Checkpoint.Id, out Beacons.Core.Models.CheckpointMonitoringSettings checkpointSettings))
				{
					checkpointSettings.DisplayDelayForValidPosition = Frame.DelayForValidPosition.Value.Value;
					// A null Checked falls back per switch: sound true, camera false, vibration
					// true, the same defaults the page model starts with.
					checkpointSettings.PlaySoundOnEachScan = Frame.SwitchPlaySoundOnEachScan.Checked.GetValueOrDefault(true);
					checkpointSettings.ReadQrWithCamera = Frame.SwitchReadWithCamera.Checked.GetValueOrDefault(false);
					checkpointSettings.VibrateWhenNextGroup = Frame.SwitchVibrateWhenNextGroup.Checked.GetValueOrDefault(true);
				}
				else if (lineSettings != null)
				{
					lineSettings.Checkpoints[Frame.Checkpoint.Id] = new Beacons.Core.Models.CheckpointMonitoringSettings
					{
						DisplayDelayForValidPosition = Frame.DelayForValidPosition.Value.Value,
						PlaySoundOnEachScan = Frame.SwitchPlaySoundOnEachScan.Checked.GetValueOrDefault(true),
						ReadQrWithCamera = Frame.SwitchReadWithCamera.Checked.GetValueOrDefault(false),
						VibrateWhenNextGroup = Frame.SwitchVibrateWhenNextGroup.Checked.GetValueOrDefault(true)
					};
				}
				else
				{
					// Third case: stored settings exist but none for this line, so a new line
					// entry holding only this checkpoint is built.
					var checkpoints = new System.Collections.Generic.Dictionary<long, Beacons.Core.Models.CheckpointMonitoringSettings>();
					checkpoints.Add(Frame.Checkpoint.Id, new Beacons.Core.Models.CheckpointMonitoringSettings
					{
						DisplayDelayForValidPosition = Frame.DelayForValidPosition.Value.Value,
						PlaySoundOnEachScan = Frame.SwitchPlaySoundOnEachScan.Checked.GetValueOrDefault(true),
						ReadQrWithCamera = Frame.SwitchReadWithCamera.Checked.GetValueOrDefault(false),
						VibrateWhenNextGroup = Frame.SwitchVibrateWhenNextGroup.Checked.GetValueOrDefault(true)
					});
					lineSettings = new LineMonitoringSettings
					{
						LineId = Frame.Checkpoint.LineId,
						Checkpoints = checkpoints
					};
					// Concat returns a new array with the new line entry last and the existing
					// entries in their order.
					linesSettings = linesSettings.Concat(new[] { lineSettings }).ToArray();
				}
			}
			else
			{
				// Nothing stored yet (null or empty string), so the result is a one-element array
				// for this line and checkpoint.
				var checkpoints = new System.Collections.Generic.Dictionary<long, Beacons.Core.Models.CheckpointMonitoringSettings>();
				checkpoints.Add(Frame.Checkpoint.Id, new Beacons.Core.Models.CheckpointMonitoringSettings
				{
					DisplayDelayForValidPosition = Frame.DelayForValidPosition.Value.Value,
					PlaySoundOnEachScan = Frame.SwitchPlaySoundOnEachScan.Checked.GetValueOrDefault(true),
					ReadQrWithCamera = Frame.SwitchReadWithCamera.Checked.GetValueOrDefault(false),
					VibrateWhenNextGroup = Frame.SwitchVibrateWhenNextGroup.Checked.GetValueOrDefault(true)
				});
				linesSettings = new LineMonitoringSettings[]
				{
					new LineMonitoringSettings{
						LineId = Frame.Checkpoint.LineId,
						Checkpoints = checkpoints
					}
				};
			}
			// Replaces the stored JSON with the full updated array.
			AppSettings.LinesSettings = JsonConvert.SerializeObject(linesSettings);
		}

		private void AppSettings_ValueChanged(string obj)
		{
			// Only a change to the LinesSettings key reloads the frame; other keys are ignored.
			if (obj == nameof(AppSettings.LinesSettings))
				RestoreSettings();
		}

		void RestoreSettings()
		{
			// Any exception, such as from malformed JSON, is caught and ignored, so the frame
			// keeps the values it already shows.
			try
			{
				if(!AppSettings.LinesSettings.IsNullOrEmpty())
				{
					var linesSettings = JsonConvert.DeserializeObject<LineMonitoringSettings[]>(AppSettings.LinesSettings);
					var lineSettings = linesSettings.FirstOrDefault(x => x.LineId == Frame.Checkpoint.LineId);
					// Values are copied only when an entry exists for both this line and this
					// checkpoint; otherwise the page model's defaults remain.
					if (lineSettings != null && lineSettings.Checkpoints.TryGetValue(Frame.Checkpoint.Id, out Beacons.Core.Models.CheckpointMonitoringSettings checkpointSettings))
					{
						Frame.DelayForValidPosition.Value.Value = checkpointSettings.DisplayDelayForValidPosition;
						Frame.SwitchReadWithCamera.Checked = checkpointSettings.ReadQrWithCamera;
						Frame.SwitchPlaySoundOnEachScan.Checked = checkpointSettings.PlaySoundOnEachScan;
						Frame.SwitchVibrateWhenNextGroup.Checked = checkpointSettings.VibrateWhenNextGroup;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		protected override void Unbind()
		{
			base.Unbind();
			// Removes the handler so setting changes no longer reach this controller after it is
			// unbound.
			AppSettings.ValueChanged -= AppSettings_ValueChanged;
		}
	}
}
