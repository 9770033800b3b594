/*
 * Builds the detail-page model for one terminal from a TerminalDTO. It creates a checkbox for
 * whether the terminal operates and three material panels for paper tickets, NFC cards and coins.
 * Each panel shows a translated current-versus-maximum count and is hidden when the terminal lacks
 * the matching device. The two panel classes only bundle frames and hold no behaviour. The DTO is
 * kept in TerminalData, and ChangeTerminalState has an internal setter and is not assigned in this
 * file.
 */
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Models;
using System;

namespace Beacons.Core.ViewModels.TerminalPage
{
    public class ChangeAmountPanelFrame : EnCore.Presentation.Frames.Frame
    {
        /// <summary>
        /// Three buttons for changing a material amount, each created in the constructor so none is
        /// null.
        /// </summary>
        public ButtonFrame SetFullButton { get; private set; }
        public ButtonFrame SetEmptyButton { get; private set; }
        public ButtonFrame SetValueButton { get; private set; }

        public ChangeAmountPanelFrame()
        {
            SetFullButton = new ButtonFrame();
            SetEmptyButton = new ButtonFrame();
            SetValueButton = new ButtonFrame();
        }
    }

    public class MaterialInfoPanelFrame : EnCore.Presentation.Frames.Frame
    {
        public ViewModels._common.MultiLanguageLabel Title { get; private set; }
        public ViewModels._common.MultiLanguageLabel Amount { get; private set; }
        public ViewModels._common.MultiLanguageLabel TerminalState { get; private set; }
        public CommandFrame Edit { get; private set; }
        public IndicatorFrame HasWarning { get; private set; }

        public MaterialInfoPanelFrame()
        {
            Title = new ViewModels._common.MultiLanguageLabel();
            Amount = new ViewModels._common.MultiLanguageLabel();
            // Every panel starts with the terminal-OK state key; nothing in this class changes it.
            TerminalState = new ViewModels._common.MultiLanguageLabel { Key = TranslationKey.Monitoring_Terminal_Ok };
            Edit = new CommandFrame();
            HasWarning = new IndicatorFrame();
        }
    }

    public class TerminalPageVM : EnCore.Presentation.PageVM
    {
        public CheckBoxFrame StateCheckBox { get; private set; }
        public Action ChangeTerminalState { get; internal set; }
        public IndicatorFrame StateLoadingIndicatorFrame { get; private set; }

        public MaterialInfoPanelFrame TicketsInfo { get; private set; }
        public MaterialInfoPanelFrame CardsInfo { get; private set; }
        public MaterialInfoPanelFrame CoinsInfo { get; private set; }

        public TextFrame EmptyMessage { get; private set; }

        public ChangeAmountPanelFrame ChangeAmountPanel { get; private set; }

        /// <summary>
        /// Wraps the DTO passed to the constructor; the panel parameters below read from this
        /// wrapper, not from the constructor argument.
        /// </summary>
        internal Property<TerminalDTO> TerminalData { get; private set; }

        public TerminalPageVM(TerminalDTO data)
        {
            TerminalData = new Property<TerminalDTO>
            {
                Value = data,
            };

            // The checkbox starts from the DTO's IsEnable flag. Its text is translated once here
            // with the current language pack and stored as a plain string.
            StateCheckBox = new CheckBoxFrame
            {
                Checked = data.IsEnable,
                Text = Language.Translate(TranslationKey.Monitoring_Terminal_IsOperating),
            };

            TicketsInfo = new MaterialInfoPanelFrame();
            TicketsInfo.Title.Key = TranslationKey.Monitoring_Terminal_Paper;
            TicketsInfo.Amount.Key = TranslationKey.Monitoring_Terminal_MultiTicketsAmount;
            // The current count comes first and the maximum second, so the translation for this
            // key receives them in that order.
            TicketsInfo.Amount.Parameters = new object[] { TerminalData.Value.Tickets, TerminalData.Value.MaxTickets };
            // The panel is still created and only hidden, so TicketsInfo is never null for the
            // view even when there is no thermal printer.
            if (!TerminalData.Value.HasThermalPrinter)
            {
                TicketsInfo.Hide();
            }

            CardsInfo = new MaterialInfoPanelFrame();
            CardsInfo.Title.Key = TranslationKey.Monitoring_Terminal_NfcCards;
            CardsInfo.Amount.Key = TranslationKey.Monitoring_Terminal_MultiCardsAmount;
            // Same pattern as the tickets panel, with card counts, gated by HasCardDispenser.
            CardsInfo.Amount.Parameters = new object[] { TerminalData.Value.Cards, TerminalData.Value.MaxCards };
            if (!TerminalData.Value.HasCardDispenser)
            {
                CardsInfo.Hide();
            }

            CoinsInfo = new MaterialInfoPanelFrame();
            CoinsInfo.Title.Key = TranslationKey.Monitoring_Terminal_CoinReceiver;
            CoinsInfo.Amount.Key = TranslationKey.Monitoring_Terminal_MultiCoinsAmount;
            // Same pattern again for coins, gated by HasCoinAcceptor.
            CoinsInfo.Amount.Parameters = new object[] { TerminalData.Value.Coins, TerminalData.Value.MaxCoins };
            if (!TerminalData.Value.HasCoinAcceptor)
            {
                CoinsInfo.Hide();
            }

            ChangeAmountPanel = new ChangeAmountPanelFrame();

            StateLoadingIndicatorFrame = new IndicatorFrame();
        }

        /// <summary>
        /// Looks up the language service on every access, so it returns whichever pack is current
        /// at that moment.
        /// </summary>
        ILanguagePack Language
        {
            get { return Service<ILanguageService>.GetInstance().CurrentLanguage; }
        }
    }
}
