/*
 * Drives phone-number entry on an on-screen keypad. Digit buttons append to the Phone text, remove
 * deletes the last character, and done submits. Each text change re-checks the length to decide
 * whether done is enabled. On submit, an eleven-character number starting "+06" or "+07" is
 * rewritten to a "+33" prefix. The line is then joined in SMS mode with the details held by
 * EnterPhoneNumberPageVM, and the page closes on success or shows a translated error.
 */
using System;
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using ConnectionBase.Entities;
using EnCore.Presentation;
using EnCore.Presentation.Controllers;

namespace Beacons.Core.ViewModels.EnterPhoneNumber.Controllers
{
    public class BindingController : BindingController<IEnterPhoneNumberPageView, EnterPhoneNumberPageVM>
    {
        private IEnterPhoneNumberPageView _view;

        protected override void Bind()
        {
            _view = View;

            // Each digit button appends its own label text, so the keypad labels define what gets
            // typed.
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
            Frame.NumericFrame.RemoveButton.Execute = RemoveSymbol;
            Frame.NumericFrame.DoneButton.Execute = AddVisitor;

            // The subscription plus the immediate call keep done in step with the text. The page
            // model starts the text at "+", which is below the minimum length, so done starts
            // disabled.
            SubscribeOnPropertyChanged(Frame.Phone, nameof(Frame.Phone.Text), UpdateDoneButtonState);
            UpdateDoneButtonState();
        }

        /// <summary>
        /// Appends only while the text is shorter than 16 characters, so input stops at 16
        /// characters including the leading "+".
        /// </summary>
        private void AddSymbol(string symbol)
        {
            if (Frame.Phone.Text.IsNullOrEmpty() || Frame.Phone.Text.Length < 16)
                Frame.Phone.Text += symbol;
        }

        private void RemoveSymbol()
        {
            // Removes only while more than one character remains, so the leading "+" set by the
            // page model stays.
            if (!Frame.Phone.Text.IsNullOrEmpty() && Frame.Phone.Text.Length > 1)
                Frame.Phone.Text = Frame.Phone.Text.Length == 1 ?
                    string.Empty : Frame.Phone.Text.Substring(0, Frame.Phone.Text.Length - 1);
        }

        private void UpdateDoneButtonState()
        {
            // Done needs at least 9 characters. For example, "+12345678" (plus sign and eight
            // digits) enables it, while "+1234567" does not.
            if(Frame.Phone.Text.IsNullOrEmpty() || Frame.Phone.Text.Length < 9)
                Frame.NumericFrame.DoneButton.ShowButDisable();
            else
                Frame.NumericFrame.DoneButton.ShowAndEnable();
        }

        private bool IsFrenchPhone()
        {
            var text = Frame.Phone.Text ?? string.Empty;
            // True only for exactly 11 characters starting "+06" or "+07", e.g. "+0612345678".
            return (text.StartsWith("+06") || text.StartsWith("+07")) && text.Length == 11;
        }

        private async void AddVisitor()
        {
            try
            {
                var phone = Frame.Phone.Text;

                if(IsFrenchPhone())
                    phone = "+33" + Frame.Phone.Text.Substring(2);

                _view?.ShowInProgressMessage(Language.Translate(TranslationKey.NightClubCheckpoint_JoiningInProgress));
                // Disabled while the request runs; the finally block re-enables it.
                Frame.NumericFrame.DoneButton.ShowButDisable();
                // The email argument is null on this SMS path; phone and comment are trimmed.
                await Frame.Line.JoinLine(LineJoinMode.Sms, Frame.Visitors, phone?.Trim(), null, Frame.Language, Frame.Name,
                    Frame.Surname, Frame.ServicesIds, Frame.TimeSlotId, Frame.Comment?.Trim());

                _view?.Close();
            }
            catch (InvallidStateException ex)
            {
                var message = ex.HandleErrorCodeException();
                Frame.ShowError(message);
            }
            catch (Exception ex)
            {
                // Other failures are reported through ReportIfNeededAndContinue before the generic
                // unknown-error text is shown.
                ex.ReportIfNeededAndContinue(_ =>
                    Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError)));
            }
            finally
            {
                _view?.HideInProgressMessage();
                Frame.NumericFrame.DoneButton.ShowAndEnable();
            }
        }

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
