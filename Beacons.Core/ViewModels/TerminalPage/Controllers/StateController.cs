/*
 * Keeps the tickets, coins and cards panels of a terminal page in step with the terminal data.
 * Every change to TerminalData re-evaluates all three panels, and Bind runs the update once so the
 * page is filled before any change. Each panel gets its amount and maximum as parameters and a
 * state message with a warning flag. A panel is shown only when the terminal has the matching
 * hardware.
 */
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Models;
using static System.Diagnostics.Debug;

namespace Beacons.Core.ViewModels.TerminalPage.Controllers
{
    public class StateController : BindingController<ITerminalPageView, TerminalPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.TerminalData, UpdateData);
            // UpdateData ignores the property name; "Value" is passed only to fit the change
            // callback's signature.
            UpdateData("Value");
        }

        private void UpdateData(string property)
        {
            OnTicketsChanged();
            OnCoinsChanged();
            OnCardsChanged();
        }



        /// <summary>
        /// Checks run from the lowest level up: 0 or below is Empty, up to the minimum notification
        /// level is RunningOut, above it is Ok. For example, with a minimum of 10, a count of 0
        /// gives Empty, 7 gives RunningOut and 11 gives Ok; all but Ok raise the warning.
        /// </summary>
        private void OnTicketsChanged()
        {
            Frame.TicketsInfo.Amount.Parameters = new object[] { Frame.TerminalData.Value.Tickets, Frame.TerminalData.Value.MaxTickets };
            if (Frame.TerminalData.Value.Tickets <= 0)
            {
                Frame.TicketsInfo.TerminalState.Key = Languages.TranslationKey.Monitoring_Terminal_Empty;
                Frame.TicketsInfo.HasWarning.Exists = true;
            }

            else if (Frame.TerminalData.Value.Tickets <= Frame.TerminalData.Value.MinTicketsLevelNotification)
            {
                Frame.TicketsInfo.TerminalState.Key = Languages.TranslationKey.Monitoring_Terminal_RunningOut;
                Frame.TicketsInfo.HasWarning.Exists = true;
            }
            else
            {
                Frame.TicketsInfo.TerminalState.Key = Languages.TranslationKey.Monitoring_Terminal_Ok;
                Frame.TicketsInfo.HasWarning.Exists = false;
            }

            if (Frame.TerminalData.Value.HasThermalPrinter)
            {
                Frame.TicketsInfo.ShowAndEnable();
            }
            else
            {
                Frame.TicketsInfo.Hide();
            }


        }

        /// <summary>
        /// Coins have only an upper threshold: at or above the notification level the acceptor is
        /// Full with a warning, e.g. level 500 with 500 coins gives Full, 499 gives Ok.
        /// </summary>
        private void OnCoinsChanged()
        {
            Frame.CoinsInfo.Amount.Parameters = new object[] { Frame.TerminalData.Value.Coins, Frame.TerminalData.Value.MaxCoins };

            if (Frame.TerminalData.Value.Coins >= Frame.TerminalData.Value.MaxCoinsLevelNotification)
            {
                Frame.CoinsInfo.TerminalState.Key = Languages.TranslationKey.Monitoring_Terminal_Full;
                Frame.CoinsInfo.HasWarning.Exists = true;
            }
            else
            {
                Frame.CoinsInfo.TerminalState.Key = Languages.TranslationKey.Monitoring_Terminal_Ok;
                Frame.CoinsInfo.HasWarning.Exists = false;
            }
            if (Frame.TerminalData.Value.HasCoinAcceptor)
            {
                Frame.CoinsInfo.ShowAndEnable();
            }
            else
            {
                Frame.CoinsInfo.Hide();
            }

        }

        /// <summary>
        /// Uses the same thresholds as tickets, with the card minimum level and the card dispenser
        /// flag.
        /// </summary>
        private void OnCardsChanged()
        {
            Frame.CardsInfo.Amount.Parameters = new object[] { Frame.TerminalData.Value.Cards, Frame.TerminalData.Value.MaxCards };

            if (Frame.TerminalData.Value.Cards <= 0)
            {
                Frame.CardsInfo.TerminalState.Key = Languages.TranslationKey.Monitoring_Terminal_Empty;
                Frame.CardsInfo.HasWarning.Exists = true;
            }

            else if (Frame.TerminalData.Value.Cards <= Frame.TerminalData.Value.MinCardsLevelNotification)
            {
                Frame.CardsInfo.TerminalState.Key = Languages.TranslationKey.Monitoring_Terminal_RunningOut;
                Frame.CardsInfo.HasWarning.Exists = true;
            }
            else
            {
                Frame.CardsInfo.TerminalState.Key = Languages.TranslationKey.Monitoring_Terminal_Ok;
                Frame.CardsInfo.HasWarning.Exists = false;
            }
            if (Frame.TerminalData.Value.HasCardDispenser)
            {
                Frame.CardsInfo.ShowAndEnable();
            }
            else
            {
                Frame.CardsInfo.Hide();
            }

        }

    }
}
