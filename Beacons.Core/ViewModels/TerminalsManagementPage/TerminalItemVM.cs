/*
 * One row of the terminals list, with the terminal name, a warning indicator and a checkbox for
 * whether the terminal operates. ChangeTerminalState reads the checkbox as the requested state.
 * Checked enables the terminal through the API. Unchecked first asks the page for confirmation,
 * then disables on Yes or re-checks on No. While a change is in progress the checkbox is hidden
 * and the page's process indicator is on. Each path, success, refusal or failure, shows the
 * checkbox again and turns the indicator off. Failures revert the checkbox, show a translated
 * error and report the exception. The error, indicator and confirmation callbacks come from the
 * owner through the constructor.
 */
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Models;
using System;

namespace Beacons.Core.ViewModels.TerminalsManagementPage
{
    public class TerminalItemVM : ItemVM
    {
        public TextFrame Name { get; private set; }
        public IndicatorFrame HasWarning { get; private set; }
        public CheckBoxFrame StateCheckBox { get; private set; }

        public Action ChangeTerminalState { get; private set; }

        /// <summary>
        /// Receives the confirmation page the owner should display; the item never shows it itself.
        /// </summary>
        internal Action<Confirmation.ConfirmationPageVM> ConfirmationAction { get; private set; }

        internal Action<string> ShowErrorAction { get; private set; }

        internal Action<bool> ChangeProcessIndicatorState { get; private set; }

        /// <summary>
        /// The same DTO object given to the constructor; enable and disable results are written
        /// into it.
        /// </summary>
        internal TerminalDTO TerminalData { get; private set; }

        public TerminalItemVM(TerminalDTO data, Action<string> showErrorAction, Action<bool> changeProcessIndicatorState, Action<Confirmation.ConfirmationPageVM> confirmationAction)
        {
            TerminalData = data;
            Name = new TextFrame { Text = TerminalData.Name, };
            HasWarning = new IndicatorFrame();

            StateCheckBox = new CheckBoxFrame
            {
                Checked = TerminalData.IsEnable,
            };

            ChangeProcessIndicatorState = changeProcessIndicatorState;
            ShowErrorAction = showErrorAction;
            ConfirmationAction = confirmationAction;

            // The public action points at the private handler, so the view can only trigger it.
            ChangeTerminalState = HandleChangeTerminalState;
        }

        /// <summary>
        /// Hides the checkbox and turns on the indicator before branching, so a second toggle
        /// cannot start while one is pending.
        /// </summary>
        void HandleChangeTerminalState()
        {
            ChangeProcessIndicatorState?.Invoke(true);
            StateCheckBox.Hide();
            try
            {
                // Checked holds the state the user just asked for: true means start the terminal,
                // false means close it after confirmation.
                if (StateCheckBox.Checked.Value)
                {
                    StartTerminal();
                }
                else
                {
                    // FinishTerminal runs only on Yes and OnNo on No, so the checkbox and
                    // indicator stay as they are until the user answers.
                    ConfirmationAction?.Invoke(
                        new Confirmation.ConfirmationPageVM(
                            TranslationKey.Monitoring_TerminalsManagement_CloseTerminal,
                            new string[0],
                            FinishTerminal,
                            OnNo
                            )
                        );
                }
            }
            catch (Exception e)
            {
                // Only synchronous failures land here, such as reading Checked or building the
                // confirmation. The async start and finish methods catch their own errors.
                // Negating restores the value from before the toggle.
                StateCheckBox.Checked = !StateCheckBox.Checked;
                StateCheckBox.ShowAndEnable();
                ChangeProcessIndicatorState?.Invoke(false);
                ShowErrorAction.Invoke(Language.Translate(TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError));
                AppCenterManager.ReportIfNeededAndContinue(e);
            }
        }

        /// <summary>
        /// Reached only from the unchecked branch, so re-checking restores the previous enabled
        /// state.
        /// </summary>
        void OnNo()
        {
            StateCheckBox.Checked = true;
            StateCheckBox.ShowAndEnable();
            ChangeProcessIndicatorState?.Invoke(false);
        }

        /// <summary>
        /// Async void, so nothing awaits it and every error must be handled inside. The catch
        /// mirrors the synchronous one.
        /// </summary>
        async void FinishTerminal()
        {
            try
            {
                // IsEnable takes the API's returned value. The checkbox keeps the user's choice
                // and is not reset from that value.
                TerminalData.IsEnable = await Api.Request((x) => x.DisableTerminal(TerminalData.Id));
                StateCheckBox.ShowAndEnable();
                ChangeProcessIndicatorState?.Invoke(false);
            }
            catch (Exception e)
            {
                StateCheckBox.Checked = !StateCheckBox.Checked;
                StateCheckBox.ShowAndEnable();
                ChangeProcessIndicatorState?.Invoke(false);
                ShowErrorAction?.Invoke(Language.Translate(TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError));
                AppCenterManager.ReportIfNeededAndContinue(e);
            }
        }

        /// <summary>
        /// Enable counterpart of FinishTerminal, with identical success and failure handling.
        /// </summary>
        async void StartTerminal()
        {
            try
            {
                TerminalData.IsEnable = await Api.Request((x) => x.EnableTerminal(TerminalData.Id));
                StateCheckBox.ShowAndEnable();
                ChangeProcessIndicatorState?.Invoke(false);
            }
            catch (Exception e)
            {
                StateCheckBox.Checked = !StateCheckBox.Checked;
                StateCheckBox.ShowAndEnable();
                ChangeProcessIndicatorState?.Invoke(false);
                ShowErrorAction?.Invoke(Language.Translate(TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError));
                AppCenterManager.ReportIfNeededAndContinue(e);
            }
        }

        ILanguagePack Language
        {
            get { return Service<ILanguageService>.GetInstance().CurrentLanguage; }
        }
    }
}
