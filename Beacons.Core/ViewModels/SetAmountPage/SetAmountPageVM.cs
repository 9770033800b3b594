/*
 * Holds the state of a page that offers three ways to set an amount for a terminal element: mark
 * it full, mark it empty, or enter another value. Each button has its own loading indicator, so
 * progress can be shown per action. The terminal data, element type and error callback are stored
 * as given and are readable only inside the assembly.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using Beacons.Core.ViewModels.TerminalPage;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Models;

namespace Beacons.Core.ViewModels.SetAmountPage
{
    public class SetAmountPageVM : PageVM
    {
        public MultiLanguageButton SetFullButton { get; private set; }
        public MultiLanguageButton SetEmptyButton { get; private set; }
        public MultiLanguageButton SetValueButton { get; private set; }
        public IndicatorFrame FullLoading { get; private set; }
        public IndicatorFrame EmptyLoading { get; private set; }
        public IndicatorFrame ValueLoading { get; private set; }

        internal ElementType Type { get; private set; }
        internal TerminalDTO TerminalData { get; private set; }
        internal Action ShowError { get; private set; }

        /// <summary>
        /// No argument is checked for null, and onLoadingError is kept as ShowError for later
        /// calls.
        /// </summary>
        public SetAmountPageVM(TerminalDTO data, ElementType type, Action onLoadingError)
        {
            TerminalData = data;
            Type = type;
            ShowError = onLoadingError;
            SetFullButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_Terminal_SetAsFull
            };
            SetEmptyButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_Terminal_SetAsEmpty
            };
            SetValueButton = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_Terminal_SetAnotherValue
            };
            FullLoading = new IndicatorFrame();
            EmptyLoading = new IndicatorFrame();
            ValueLoading = new IndicatorFrame();
        }
    }
}
