/*
 * Drives the email step of joining a line. Every edit of the email field is trimmed and checked
 * against an address pattern, and the result turns the continue button on or off. Pressing
 * continue sends a join request in email mode with the visitor details carried by
 * EnterEmailPageVM. The page closes on success and shows a translated error otherwise.
 */
using System;
using System.Text.RegularExpressions;
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using ConnectionBase.Entities;
using EnCore.Presentation;
using EnCore.Presentation.Controllers;

namespace Beacons.Core.ViewModels.EnterEmailPage.Controllers
{
    public class BindingController : BindingController<IEnterEmailPageView, EnterEmailPageVM>
    {
        private IEnterEmailPageView _view;

        protected override void Bind()
        {
            // Cached at bind time so the async continue handler uses the view bound here.
            _view = View;

            SubscribeOnPropertyChanged(Frame.Email, nameof(Frame.Email.Text), ValidateFields);
            // Runs once at bind so an empty field starts with the button disabled instead of
            // waiting for the first edit.
            ValidateFields();

            Frame.ContinueButton.Execute = OnContinueButton;
        }

        private async void OnContinueButton()
        {
            try
            {
                _view.ShowInProgressMessage(Language.Translate(TranslationKey.NightClubCheckpoint_JoiningInProgress));
                // Disabled while the request runs so a second press cannot send another join; the
                // finally block re-enables it whether the call succeeds or throws.
                Frame.ContinueButton.ShowButDisable();
                // The phone argument is null because this is the email path; email and comment are
                // trimmed before sending.
                await Frame.Line.JoinLine(LineJoinMode.Email, Frame.Visitors, null, Frame.Email.Text?.Trim(), Frame.Language, Frame.Name,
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
                // Other failures go through ReportIfNeededAndContinue, whose callback shows the
                // generic unknown-error text.
                ex.ReportIfNeededAndContinue(_ =>
                    Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError)));
            }
            finally
            {
                _view.HideInProgressMessage();
                Frame.ContinueButton.ShowAndEnable();
            }
        }
        
        private void ValidateFields()
        {
            if (!Frame.Email.Text.IsNullOrEmpty())
            {
                Frame.Email.Text = Frame.Email.Text.Trim();
                Frame.IsEmailValid.Exists = Regex.IsMatch(Frame.Email.Text, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);
            }
            else Frame.IsEmailValid.Exists = false;

            if (Frame.IsEmailValid.Exists)
                Frame.ContinueButton.ShowAndEnable();
            else Frame.ContinueButton.ShowButDisable();
        }

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
