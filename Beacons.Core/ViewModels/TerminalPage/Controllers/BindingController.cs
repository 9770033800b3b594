/*
 * Wires a terminal page's edit buttons and its open/closed checkbox to actions, and keeps the
 * page's terminal data in step with the application's terminal list. Checking the box enables the
 * terminal at once, while unchecking it first asks for confirmation and then disables it. During
 * either request the checkbox is hidden and a loading indicator shown. On failure the checkbox is
 * flipped back and a translated error shown. Unbind removes the terminal-list subscription.
 */
using EnCore;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;
using System.Linq;
using Beacons.Core.Languages;
using Beacons.Core.Extentions;
using Models;
using Beacons.Core.ViewModels._common;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.SetAmountPage;

namespace Beacons.Core.ViewModels.TerminalPage.Controllers
{
    public class BindingController : BindingController<ITerminalPageView, TerminalPageVM>
    {
        protected override void Bind()
        {
            Application.CurrentTerminalsUpdated += OnTerminalsChanged;
            Frame.CardsInfo.Edit.Execute = ChangeCardsAmount;
            Frame.CoinsInfo.Edit.Execute = ChangeCoinsAmount;
            Frame.TicketsInfo.Edit.Execute = ChangeTicketsAmount;
            Frame.ChangeTerminalState = HandleChangeTerminalState;

        }


        /// <summary>
        /// Reads Checked as the requested state: true starts the terminal, false opens the close
        /// confirmation.
        /// </summary>
        private void HandleChangeTerminalState()
        {
            Frame.StateLoadingIndicatorFrame.Exists = true;
            Frame.StateCheckBox.Hide();
            try
            {
                if (Frame.StateCheckBox.Checked.Value)
                {
                    StartTerminal();
                }
                else
                {
                    View?.ShowConfirmationMessage(new ConfirmationPageVM(TranslationKey.Monitoring_TerminalsManagement_CloseTerminal, new string[0], FinishTerminal, OnNo));

                }
            }
            catch (Exception ex)
            {
                Frame.StateCheckBox.Checked = Frame.StateCheckBox.Checked == null ? null : !Frame.StateCheckBox.Checked;
                Frame.StateCheckBox.ShowAndEnable();
                Frame.StateLoadingIndicatorFrame.Exists = false;
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError));
                AppCenterManager.ReportIfNeededAndContinue(ex);

            }
        }

        /// <summary>
        /// Cancelling the close dialog keeps the terminal open, so the checkbox goes back to
        /// checked and the loading state ends.
        /// </summary>
        private void OnNo()
        {
            Frame.StateCheckBox.Checked = true;
            Frame.StateCheckBox.ShowAndEnable();
            Frame.StateLoadingIndicatorFrame.Exists = false;
        }

        /// <summary>
        /// Disables the terminal, then forces a refresh of the application's terminal list. The
        /// checkbox and indicator are restored after both success and failure, since those lines
        /// sit outside the try.
        /// </summary>
        private async void FinishTerminal()
        {
            try
            {
                await Api.Request(x => x.DisableTerminal(Frame.TerminalData.Value.Id));
                await Application.ForceRefreshTerminals();
            }
            catch (Exception ex)
            {
                Frame.StateCheckBox.Checked = Frame.StateCheckBox.Checked == null ? null : !Frame.StateCheckBox.Checked;
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError));
                AppCenterManager.ReportIfNeededAndContinue(ex);
            }
            Frame.StateCheckBox.ShowAndEnable();
            Frame.StateLoadingIndicatorFrame.Exists = false;
        }

        /// <summary>
        /// Same flow as FinishTerminal, with the enable request.
        /// </summary>
        private async void StartTerminal()
        {
            try
            {
                await Api.Request(x => x.EnableTerminal(Frame.TerminalData.Value.Id));
                await Application.ForceRefreshTerminals();
            }
            catch (Exception ex)
            {
                Frame.StateCheckBox.Checked = Frame.StateCheckBox.Checked == null ? null : !Frame.StateCheckBox.Checked;
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError));
                AppCenterManager.ReportIfNeededAndContinue(ex);
            }
            Frame.StateCheckBox.ShowAndEnable();
            Frame.StateLoadingIndicatorFrame.Exists = false;
        }

        /// <summary>
        /// Replaces the page's terminal with the entry that has the same id; if none matches, the
        /// old data stays.
        /// </summary>
        private void OnTerminalsChanged()
        {
            var terminal = Application.CurrentTerminals.FirstOrDefault(x => x.Id == Frame.TerminalData.Value.Id);
            if (terminal != null) { Frame.TerminalData.Value = terminal; }

        }

        /// <summary>
        /// Each of these three methods opens the amount editor for one stock type of the current
        /// terminal, and a loading failure shows a generic translated error.
        /// </summary>
        private void ChangeCardsAmount()
        {
            var vm = new SetAmountPageVM(Frame.TerminalData.Value, ElementType.Card, onLoadingError: () => {
                View.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError)); });

            View.ShowSetAmountPage(vm);
        }
        private void ChangeCoinsAmount()
        {
            var vm = new SetAmountPageVM(Frame.TerminalData.Value, ElementType.Coin, onLoadingError: () => {
                View.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError)); });
            View.ShowSetAmountPage(vm);
        }
        private void ChangeTicketsAmount()
        {
            var vm = new SetAmountPageVM(Frame.TerminalData.Value, ElementType.Ticket, onLoadingError: () => {
                View.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError)); });
            View.ShowSetAmountPage(vm);

        }

        protected override void Unbind()
        {
            Application.CurrentTerminalsUpdated -= OnTerminalsChanged;
            base.Unbind();
        }

        /// <summary>
        /// Looked up on every access, so each translation uses the language that is current at that
        /// moment.
        /// </summary>
        private Servicies.ILanguagePack Language => Service<Servicies.ILanguageService>.GetInstance().CurrentLanguage;

    }
}
