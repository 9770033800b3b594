/*
 * Wires the three buttons of the amount page for a terminal's cards, coins or tickets, chosen by
 * Frame.Type. Full sends the terminal's maximum for that element, Empty sends zero, and Value
 * opens ChangeAmountPage for the same element type. Each request first disables all three buttons
 * and shows the matching loading indicator. AfterRequest then re-enables the buttons, hides the
 * indicator, and either shows an error or refreshes the terminals and closes the page.
 */
using EnCore.Presentation;
using System;
using System.Threading;
using System.Threading.Tasks;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.SetAmountPage.Controllers
{
    public class BindingController : EnCore.Presentation.BindingController<ISetAmountPageView, SetAmountPageVM>
    {
        protected override void Bind()
        {
            // Any other Type leaves all three buttons without an Execute action.
            switch (Frame.Type)
            {
                case TerminalPage.ElementType.Card:
                    Frame.SetFullButton.Execute = () =>
                    {
                        // Full uses the terminal's MaxCards, so a limit of 50 sends Quantity 50.
                        // Empty always sends 0.
                        ChangeCards(new SetAmountRequestDTO { TerminalId = Frame.TerminalData.Id, Quantity = Frame.TerminalData.MaxCards }, Frame.FullLoading);
                    };
                    Frame.SetEmptyButton.Execute = () =>
                    {
                        ChangeCards(new SetAmountRequestDTO { TerminalId = Frame.TerminalData.Id, Quantity = 0 }, Frame.EmptyLoading);
                    };
                    Frame.SetValueButton.Execute = () =>
                    {
                        // Open another page
                        View?.ShowChangeAmountPage(new ChangeAmountPage.ChangeAmountPageVM(TerminalPage.ElementType.Card, Frame.TerminalData));
                    };
                break;
                case TerminalPage.ElementType.Coin:
                    Frame.SetFullButton.Execute = () =>
                    {
                        ChangeCoins(new SetAmountRequestDTO { TerminalId = Frame.TerminalData.Id, Quantity = Frame.TerminalData.MaxCoins }, Frame.FullLoading);
                    };
                    Frame.SetEmptyButton.Execute = () =>
                    {
                        ChangeCoins(new SetAmountRequestDTO { TerminalId = Frame.TerminalData.Id, Quantity = 0 }, Frame.EmptyLoading);
                    };
                    Frame.SetValueButton.Execute = () =>
                    {
                        // Open another page
                        View.ShowChangeAmountPage(new ChangeAmountPage.ChangeAmountPageVM(TerminalPage.ElementType.Coin, Frame.TerminalData));
                    };
                break;
                case TerminalPage.ElementType.Ticket:
                    Frame.SetFullButton.Execute = () =>
                    {
                        ChangeTickets(new SetAmountRequestDTO { TerminalId = Frame.TerminalData.Id, Quantity = Frame.TerminalData.MaxTickets }, Frame.FullLoading);
                    };
                    Frame.SetEmptyButton.Execute = () =>
                    {
                        ChangeTickets(new SetAmountRequestDTO { TerminalId = Frame.TerminalData.Id, Quantity = 0 }, Frame.EmptyLoading);
                    };
                    Frame.SetValueButton.Execute = () =>
                    {
                        // Open another page
                        View?.ShowChangeAmountPage(new ChangeAmountPage.ChangeAmountPageVM(TerminalPage.ElementType.Ticket, Frame.TerminalData));
                    };
                break;
            }
        }

        /// <summary>
        /// The buttons are disabled before the request starts, so another tap cannot start a second
        /// request until AfterRequest re-enables them.
        /// </summary>
        private void PrepareToRequest(IndicatorFrame loading)
        {
            DisableButtons();
            loading.Exists = true;
        }

        /// <summary>
        /// Only the task's status is read, never its result. Faulted or Canceled shows an error.
        /// Otherwise the terminals are refreshed, and the close waits for that refresh to finish.
        /// </summary>
        private async void AfterRequest(Task<global::Models.TerminalDTO> task, IndicatorFrame loading)
        {
            EnableButtons();
            loading.Exists = false;
            if (task.Status == TaskStatus.Faulted || task.Status == TaskStatus.Canceled)
            {
                Frame.ShowError();
            }
            else
            {
                await Application.ForceRefreshTerminals();
                View?.Close();
            }
        }

        private async void ChangeCards(SetAmountRequestDTO request, IndicatorFrame loading)
        {
            PrepareToRequest(loading);
            // ContinueWith does not rethrow the request's failure, so a failed request reaches
            // AfterRequest as a Faulted task. FromCurrentSynchronizationContext runs that
            // continuation on the context that was current when the button ran, where the frame
            // updates take place.
            await Api.Request(x => x.SetTerminalCardsQuantity(request), CancellationToken.None).ContinueWith(task => AfterRequest(task, loading), TaskScheduler.FromCurrentSynchronizationContext());
        }

        private async void ChangeCoins(SetAmountRequestDTO request, IndicatorFrame loading)
        {
            PrepareToRequest(loading);
            // Follows the same pattern as ChangeCards, but sends the coin quantity.
            await Api.Request(x => x.SetTerminalCoinsQuantity(request), CancellationToken.None).ContinueWith(task => AfterRequest(task, loading), TaskScheduler.FromCurrentSynchronizationContext());
        }


        private async void ChangeTickets(SetAmountRequestDTO request, IndicatorFrame loading)
        {
            PrepareToRequest(loading);
            // Follows the same pattern as ChangeCards, but sends the ticket quantity.
            await Api.Request(x => x.SetTerminalTicketsQuantity(request), CancellationToken.None).ContinueWith(task => AfterRequest(task, loading), TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Disables all three buttons, including the Value button, while a request is in progress.
        /// </summary>
        private void DisableButtons()
        {
            Frame.SetFullButton.ShowButDisable();
            Frame.SetEmptyButton.ShowButDisable();
            Frame.SetValueButton.ShowButDisable();
        }

        private void EnableButtons()
        {
            Frame.SetFullButton.ShowAndEnable();
            Frame.SetEmptyButton.ShowAndEnable();
            Frame.SetValueButton.ShowAndEnable();
        }
    }
}
