/*
 * Holds the state of the page where a visitor code is entered: four text frames that GetCode joins
 * into one code, a numeric pad with code tips, a list of possible codes, a loading indicator and a
 * wrong-code label. The constructor stores the line, the checkpoint and three callbacks but never
 * invokes any of them. ClearCode resets the entry and hides the error label. WasWrongCode is a
 * plain flag that stays false until something outside the constructor sets it.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using Models;

namespace Beacons.Core.ViewModels.EnterVisitorCodePage
{
    public class EnterVisitorCodePageVM : PageVM
    {
        public MultiLanguageLabel Title { get; private set; }
        public MultiLanguageLabel CodeHint { get; private set; }
        public EnCore.Presentation.Frames.TextFrame FirstTextFrame { get; private set; }
        public EnCore.Presentation.Frames.TextFrame SecondTextFrame { get; private set; }
        public EnCore.Presentation.Frames.TextFrame ThirdTextFrame { get; private set; }
        public EnCore.Presentation.Frames.TextFrame FourthTextFrame { get; private set; }
        public NumericFrameWithTips NumericFrameWithTips { get; private set; }
        public MultiLanguageLabel WrongCode { get; private set; }

        public EnCore.Presentation.Frames.ListFrame<CodeItemVM> PossibleCodesItems { get; private set; }

        public EnCore.Presentation.Frames.IndicatorFrame LoadingIndicator { get; private set; }

        internal LineDTO Line { get; private set; }
        internal CheckpointDTO Checkpoint { get; private set; }
        internal Action<IPosition> OnRegisterPosition { get; private set; }
        internal Action<long, DateTime, DateTime, int, string> OnRegisterCode { get; private set; }
        internal bool WasWrongCode { get; set; } = false;
        /// <summary>
        /// Public so the view can read it, but only code in the same assembly can replace it.
        /// </summary>
        public Action<string> OnBarcodeScanned { get; internal set; }

        public EnterVisitorCodePageVM(LineDTO line,
                                      CheckpointDTO checkpointData,
                                      Action<IPosition> onRegisterPosition,
                                      Action<long, DateTime, DateTime, int, string> onRegisterCode,
                                      Action<string> onBarcodeScanned)
        {
            Line = line;
            Checkpoint = checkpointData;

            // Night-club lines get their own title text. Every other monitoring mode uses the
            // generic code title.
            Title = new MultiLanguageLabel
            {
                Key = Line.MonitoringMode.ToLineMonitoringMode() == LineMonitoringMode.NightClub ? TranslationKey.Monitoring_NewVisitor_CodeTitle_NightClub : TranslationKey.Monitoring_NewVisitor_CodeTitle
            };
            CodeHint = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_NewVisitor_Code
            };
            FirstTextFrame = new EnCore.Presentation.Frames.TextFrame();
            SecondTextFrame = new EnCore.Presentation.Frames.TextFrame();
            ThirdTextFrame = new EnCore.Presentation.Frames.TextFrame();
            FourthTextFrame = new EnCore.Presentation.Frames.TextFrame();

            PossibleCodesItems = new EnCore.Presentation.Frames.ListFrame<CodeItemVM>();
            // List items are grouped by the first character of their button text, so the code
            // "4821" falls under category "4".
            PossibleCodesItems.GetItemCategory = itemVM => { return itemVM.SelectCodeButton.Text[0].ToString(); };

            NumericFrameWithTips = new NumericFrameWithTips();

            LoadingIndicator = new EnCore.Presentation.Frames.IndicatorFrame();
            WrongCode = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_NewVisitor_ErrorCode
            };
            // The error label starts hidden, and ClearCode hides it again.
            WrongCode.Hide();
            OnRegisterPosition = onRegisterPosition;
            OnRegisterCode = onRegisterCode;
            OnBarcodeScanned = onBarcodeScanned;
        }

        public void ClearCode()
        {
            FirstTextFrame.Text = string.Empty;
            SecondTextFrame.Text = string.Empty;
            ThirdTextFrame.Text = string.Empty;
            FourthTextFrame.Text = string.Empty;
            WrongCode.Hide();
        }

        /// <summary>
        /// Concatenates the four frames in order and treats null or empty ones as nothing. For
        /// example, "1", "2", empty and "4" give "124" rather than a fixed-length code.
        /// </summary>
        internal string GetCode()
        {
            var code = string.Empty;
            code += (FirstTextFrame.Text.IsNullOrEmpty() ? string.Empty : FirstTextFrame.Text);
            code += (SecondTextFrame.Text.IsNullOrEmpty() ? string.Empty : SecondTextFrame.Text);
            code += (ThirdTextFrame.Text.IsNullOrEmpty() ? string.Empty : ThirdTextFrame.Text);
            code += (FourthTextFrame.Text.IsNullOrEmpty() ? string.Empty : FourthTextFrame.Text);

            return code;
        }
    }
}
