/*
 * Runs the keypad on the amount page and sends the entered amount to the API. Digit buttons append
 * their own Text to the amount, up to five characters, and Remove deletes the last one. The Done
 * button is enabled only while the amount is non-empty. Bind picks which set-quantity request Done
 * sends from the page's element type. A request disables the keypad and shows the loading
 * indicator. AfterRequest then runs on the UI synchronization context and either shows an error or
 * refreshes terminals and closes the page.
 */
using System;
using System.Threading.Tasks;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using EnCore.System.Extensions;
using EnCore.Presentation.Frames;
using Models;

namespace Beacons.Core.ViewModels.ChangeAmountPage.Controllers
{
    public class BindingController : EnCore.Presentation.BindingController<IChangeAmountPageView, ChangeAmountPageVM>
    {
        /// <summary>
        /// Keeps the view reference from Bind time; AfterRequest closes the page through this
        /// field.
        /// </summary>
        private IChangeAmountPageView _view;

        protected override void Bind()
        {
            _view = View;

            // Each digit button appends its own Text value, so the characters come from the keypad
            // model.
            Frame.NumericFrame.OneButton.Execute = () => AddSymbol(Frame.NumericFrame.OneButton.Text);
            Frame.NumericFrame.TwoButton.Execute = () => AddSymbol(Frame.NumericFrame.TwoButton.Text);
            Frame.NumericFrame.ThreeButton.Execute = () => AddSymbol(Frame.NumericFrame.ThreeButton.Text);
            Frame.NumericFrame.FourButton.Execute = () => AddSymbol(Frame.NumericFrame.FourButton.Text);
            Frame.NumericFrame.FiveButton.Execute = () => AddSymbol(Frame.NumericFrame.FiveButton.Text);
            Frame.NumericFrame.SixButton.Execute = () => AddSymbol(Frame.NumericFrame.SixButton.Text);
            Frame.NumericFrame.SevenButton.Execute = () => AddSymbol(Frame.NumericFrame.SevenButton.Text);
            Frame.NumericFrame.EightButton.Execute = () => AddSymbol(Frame.NumericFrame.EightButton.Text);
            Frame.NumericFrame.NineButton.Execute = () => AddSymbol(Frame.NumericFrame.NineButton.Text);
            Frame.NumericFrame.ZeroButton.Execute = () => AddSymbol(Frame.NumericFrame.ZeroButton.Text);
            Frame.NumericFrame.RemoveButton.Execute = () => RemoveSymbol();
            // Done is wired for the three known types only; any other type leaves Done with no
            // action.
            switch (Frame.Type)
            {
                case TerminalPage.ElementType.Card:
                    Frame.NumericFrame.DoneButton.Execute = () => ChangeCards(Frame.TerminalData.MaxCards);
                    break;
                case TerminalPage.ElementType.Coin:
                    Frame.NumericFrame.DoneButton.Execute = () => ChangeCoins(Frame.TerminalData.MaxCoins);
                    break;
                case TerminalPage.ElementType.Ticket:
                    Frame.NumericFrame.DoneButton.Execute = () => ChangeTickets(Frame.TerminalData.MaxTickets);
                    break;
            }

            SubscribeOnPropertyChanged(Frame.AmountTextFrame, nameof(Frame.AmountTextFrame.Text), UpdateDoneButtonState);
            // Called once directly so the button state is right before the first text change.
            UpdateDoneButtonState();
        }

        private void UpdateDoneButtonState()
        {
            if (Frame.AmountTextFrame.Text.IsNullOrEmpty())
                Frame.NumericFrame.DoneButton.ShowButDisable();
            else
                Frame.NumericFrame.DoneButton.ShowAndEnable();
        }

        /// <summary>
        /// Returns true in every case; the maxValue argument is not read.
        /// </summary>
        private bool PrepareToRequest(int maxValue)
        {
            Frame.NumericFrame.DisableButtons();
            Frame.LoadingIndicator.Exists = true;
            return true;
        }

        /// <summary>
        /// Always re-enables the keypad and hides the indicator first. A faulted or cancelled
        /// request shows the translated error and re-enables Done. A successful one awaits a
        /// terminal refresh before closing, so the previous page sees the new count.
        /// </summary>
        private async void AfterRequest(Task<TerminalDTO> task)
        {
            Frame.NumericFrame.EnableButtons();
            Frame.LoadingIndicator.Exists = false;

            if (task.Status == TaskStatus.Faulted || task.Status == TaskStatus.Canceled)
            {
                View.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
                Frame.NumericFrame.DoneButton.ShowAndEnable();
            }
            else
            {
                await Application.ForceRefreshTerminals();
                _view.Close();
            }
        }

        private async void ChangeCards(int maxValue)
        {
            PrepareToRequest(maxValue);
            // ContinueWith runs AfterRequest whether the request succeeds or fails, and the task
            // it returns still completes when the request faults, so the await does not throw.
            // Convert.ToInt32 reads at most five digits here, e.g. "12345", which fits in an int.
            await Api.Request(x => x.SetTerminalCardsQuantity(new SetAmountRequestDTO { TerminalId = Frame.TerminalData.Id, Quantity = Convert.ToInt32(Frame.AmountTextFrame.Text) }), System.Threading.CancellationToken.None)
                .ContinueWith(AfterRequest, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private async void ChangeCoins(int maxValue)
        {
            PrepareToRequest(maxValue);
            await Api.Request(x => x.SetTerminalCoinsQuantity(new SetAmountRequestDTO { TerminalId = Frame.TerminalData.Id, Quantity = Convert.ToInt32(Frame.AmountTextFrame.Text) }), System.Threading.CancellationToken.None)
                .ContinueWith(AfterRequest, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private async void ChangeTickets(int maxValue)
        {
            if (PrepareToRequest(maxValue))
            {
                // Same request and continuation pattern as ChangeCards, but against the tickets
                // endpoint.
                await Api.Request(x => x.SetTerminalTicketsQuantity(new SetAmountRequestDTO { TerminalId = Frame.TerminalData.Id, Quantity = Convert.ToInt32(Frame.AmountTextFrame.Text) }), System.Threading.CancellationToken.None)
                    .ContinueWith(AfterRequest, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void AddSymbol(string symbol)
        {
            Frame.ValueHint.Hide();
            Frame.WrongCode.Hide();
            // Caps input at five characters: "1234" plus "5" gives "12345", and later presses are
            // ignored.
            if (Frame.AmountTextFrame.Text.IsNullOrEmpty() || Frame.AmountTextFrame.Text.Length < 5)
                Frame.AmountTextFrame.Text += symbol;
        }
        private void RemoveSymbol()
        {
            Frame.WrongCode.Hide();
            if (!Frame.AmountTextFrame.Text.IsNullOrEmpty())
            {
                // Deleting the last remaining digit clears the text and shows the hint again.
                if (Frame.AmountTextFrame.Text.Length == 1)
                {
                    Frame.AmountTextFrame.Text = string.Empty;
                    Frame.ValueHint.ShowAndEnable();
                }
                else
                    Frame.AmountTextFrame.Text = Frame.AmountTextFrame.Text.Substring(0, Frame.AmountTextFrame.Text.Length - 1);
            }
        }

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
