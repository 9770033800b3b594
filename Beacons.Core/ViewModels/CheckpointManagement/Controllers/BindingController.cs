/*
 * Handles the checkpoint management page: applying the host name and working hours, and starting
 * or closing the checkpoint from a switch. Each handler shows the progress indicator while it
 * waits and restores the switch or button afterward. If the server call fails, the switch is put
 * back to its previous position.
 */
using System;
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.Confirmation;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.CheckpointManagement.Controllers
{
	public class BindingController : BindingController<ICheckpointManagementPageView, CheckpointManagementPageVM>
	{
		protected override void Bind()
		{
			Frame.ChangeCheckopintState = OnChangeCheckpointState;
			Frame.ApplyChangesButton.Execute = OnApplyChanges;
		}

		private async void OnApplyChanges()
		{
			try
			{
				Frame.ChangeStateProcessIndicator.Exists = true;
				Frame.ApplyChangesButton.ShowButDisable();

				// Subtracts the line's offset in hours before sending, e.g. 10:00 with an offset
				// of 2 becomes 08:00.
				var start = Frame.StartTimeValue.Value.AddHours(-Frame.LineTimeZoneOffset);

				var end = Frame.EndTimeValue.Value.AddHours(-Frame.LineTimeZoneOffset);

				await Frame.Checkpoint.ApplyChanges(Frame.HostName.Text.CapitalizeFirstLetter(), start, end);

				View?.Close();
			}
			catch (Exception ex)
			{
				ex.ReportIfNeededAndContinue();
			}
			finally
			{
				Frame.ChangeStateProcessIndicator.Exists = false;
				Frame.ApplyChangesButton.ShowAndEnable();
			}
		}

		private async void OnChangeCheckpointState()
		{
			Frame.ChangeStateProcessIndicator.Exists = true;
			Frame.SwitchState.Hide();

			try
			{
				// Checked already holds the new position: true means start, and false means close
				// after confirmation.
				if (Frame.SwitchState.Checked.Value)
				{
					try
					{
						await Frame.Checkpoint.StartCheckpoint();

						Frame.SwitchState.ShowAndEnable();

						Frame.ChangeStateProcessIndicator.Exists = false;
					}
					catch (Exception ex)
					{
						Frame.ShowError(Language.Translate(TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError));

						// A failed start puts the switch back to off.
						Frame.SwitchState.Checked = false;

						Frame.SwitchState.ShowAndEnable();

						Frame.ChangeStateProcessIndicator.Exists = false;

						ex.ReportIfNeededAndContinue();
					}
				}
				else
				{
					// The indicator stays on and the switch stays hidden until the user answers.
					// Confirming finishes the checkpoint and sets the switch back to on if that
					// fails. Cancelling restores on and marks the local status as Started.
					View.ShowCloseCheckpointConfirmationMessage(new ConfirmationPageVM(TranslationKey.Monitoring_LineMonitoringPage_CloseCheckpoint, 
						new string[0],
						async () =>
					{
						try
						{
							await Frame.Checkpoint.FinishCheckpoint();

							Frame.SwitchState.ShowAndEnable();

							Frame.ChangeStateProcessIndicator.Exists = false;
						}
						catch (Exception ex)
						{
							Frame.ShowError(Language.Translate(TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError));

							Frame.SwitchState.Checked = true;

							Frame.SwitchState.ShowAndEnable();

							Frame.ChangeStateProcessIndicator.Exists = false;

							ex.ReportIfNeededAndContinue();
						}
					}, () =>
					{
						Frame.SwitchState.Checked = true;

						Frame.Checkpoint.CheckpointData.Status = CheckpointStatus.Started;

						Frame.SwitchState.ShowAndEnable();

						Frame.ChangeStateProcessIndicator.Exists = false;
					}));

				}
			}
			catch (Exception ex)
			{
				// Catches errors thrown outside the inner handlers, such as while showing the
				// confirmation, and flips the switch back.
				Frame.SwitchState.Checked = !Frame.SwitchState.Checked;

				Frame.ShowError(Language.Translate(TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError));

				Frame.SwitchState.ShowAndEnable();

				Frame.ChangeStateProcessIndicator.Exists = false;

				ex.ReportIfNeededAndContinue();
			}
		}

		private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
	}
}
