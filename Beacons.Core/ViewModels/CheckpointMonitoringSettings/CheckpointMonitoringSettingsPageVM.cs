/*
 * View model for the settings page of one checkpoint. It pairs translated labels with a camera
 * switch, a delay stepper, a vibration switch and a sound switch. Its defaults are overwritten by
 * CheckpointMonitoringSettingsController from stored settings, and that controller also assigns
 * SaveChanges. The participant count and last sync time are filled here once and refreshed by
 * UpdatePositionsController whenever positions are updated.
 */
using System;
using System.Linq;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using Beacons.Core.ViewModels._common.StepperFrame;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Beacons.Core.Languages;

namespace Beacons.Core.ViewModels.CheckpointMonitoringSettings
{
	public class CheckpointMonitoringSettingsPageVM : PageVM
	{
		public Action SaveChanges { get; internal set; }
		internal CheckpointDTO Checkpoint { get; private set; }

		public MultiLanguageLabel Title { get; } = new MultiLanguageLabel();

		public MultiLanguageLabel ReadQrWithCamera { get; } = new MultiLanguageLabel { Key = TranslationKey.CheckpointMonitoringSettings_ReadCodeWithCamera };
		public CheckBoxFrame SwitchReadWithCamera { get; private set; } = new CheckBoxFrame();

		public MultiLanguageLabel DisplayDelayForValidPosition { get; } = new MultiLanguageLabel { Key = TranslationKey.CheckpointMonitoringSettings_DisplayDelay };
		/// <summary>
		/// The stepper accepts values from 1 to 1000; the constructor sets it to 5 before any
		/// stored value is restored.
		/// </summary>
		public StepperFrame DelayForValidPosition { get; } = new StepperFrame(minValue:1, maxValue:1000);

		public MultiLanguageLabel VibrateWhenNextGroup { get; } = new MultiLanguageLabel { Key = TranslationKey.CheckpointMonitoringSettings_VibrateWhenNextGroup };
		/// <summary>
		/// Starts checked, matching the true fallback that the controller uses when this switch's
		/// Checked is null on save.
		/// </summary>
		public CheckBoxFrame SwitchVibrateWhenNextGroup { get; private set; } = new CheckBoxFrame { Checked = true };

		public MultiLanguageLabel PlaySoundOnEachScan { get; } = new MultiLanguageLabel { Key = TranslationKey.CheckpointMonitoringSettings_PlaySoundOnEachScan };
		public CheckBoxFrame SwitchPlaySoundOnEachScan { get; private set; } = new CheckBoxFrame { Checked = true };

		public MultiLanguageLabel ParticipantsNumberInMemory { get; } = new MultiLanguageLabel { Key = TranslationKey.CheckpointMonitoringSettings_ParticipantsNumber };

		/// <summary>
		/// The initial parameter is the local time when the page model was built, formatted as
		/// 24-hour HH:mm:ss, for example 14:05:09.
		/// </summary>
		public MultiLanguageLabel LastSyncDate { get; } = new MultiLanguageLabel { Key = TranslationKey.CheckpointMonitoringSettings_LastSyncDate, Parameter = DateTime.Now.ToString("HH:mm:ss") };

		public CheckpointMonitoringSettingsPageVM(CheckpointDTO checkpoint)
		{
			this.Checkpoint = checkpoint;
			Title.Key = TranslationKey.CheckpointMonitoringSettings_Title;
			// The title key takes the checkpoint name as its parameter, so checkpoint must not be
			// null.
			Title.Parameter = checkpoint.Name;
			// Sum of RegisteredPersonsQuantity over all discrete positions; the null-conditional
			// makes the parameter null when DiscretePositions is null, while an empty collection
			// gives 0.
			ParticipantsNumberInMemory.Parameter = Application.DiscretePositions?.Sum(x => x.PositionData.RegisteredPersonsQuantity);
			DelayForValidPosition.Value.Value = 5;
		}
	}
}
