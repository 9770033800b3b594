/*
 * Page model for entering a new count of cards, coins or paper tickets on a terminal. The element
 * type picks the title's translation key, and the type and terminal data are kept so the binding
 * controller can pick the matching request. The amount text, keypad and loading indicator start
 * empty, and the error label starts hidden.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Models;

namespace Beacons.Core.ViewModels.ChangeAmountPage
{
    public class ChangeAmountPageVM : PageVM
    {
        public MultiLanguageLabel Title { get; private set; }
        public MultiLanguageLabel ValueHint { get; private set; }
        public TextFrame AmountTextFrame { get; private set; }
        public NumericFrame NumericFrame { get; private set; }
        public IndicatorFrame LoadingIndicator { get; private set; }
        public MultiLanguageLabel WrongCode { get; private set; }

        /// <summary>
        /// Read by the binding controller to get the terminal id and the Max* values passed to the
        /// Done handlers.
        /// </summary>
        internal TerminalDTO TerminalData { get; private set; }
        internal TerminalPage.ElementType Type { get; private set; }

        public ChangeAmountPageVM(TerminalPage.ElementType type, TerminalDTO terminalData)
        {
            TerminalData = terminalData;
            Type = type;
            Title = new MultiLanguageLabel();
            // A type other than the three handled cases leaves Title with no key.
            switch (Type)
            {
                case TerminalPage.ElementType.Card:
                    Title.Key = TranslationKey.Monitoring_Terminal_AmountNfcCardsTitle;
                    break;
                case TerminalPage.ElementType.Coin:
                    Title.Key = TranslationKey.Monitoring_Terminal_AmountCoinsTitle;
                    break;
                case TerminalPage.ElementType.Ticket:
                    Title.Key = TranslationKey.Monitoring_Terminal_AmountPaperTicketTitle;
                    break;
            }
            ValueHint = new MultiLanguageLabel { Key = TranslationKey.Monitoring_Terminal_AmountValue };
            AmountTextFrame = new TextFrame { };
            NumericFrame = new NumericFrame { };
            LoadingIndicator = new IndicatorFrame { };
            WrongCode = new MultiLanguageLabel { Key = TranslationKey.Monitoring_DataLoading_UnknownError };
            // Hidden from the start; the binding controller hides it again on each key press.
            WrongCode.Hide();
        }
    }
}
