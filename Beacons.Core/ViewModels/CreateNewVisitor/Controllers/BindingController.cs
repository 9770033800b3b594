/*
 * Runs the new-visitor form: it fills the language and visitor-count lists from shop and line data
 * and enables the add button once both name fields have text. Advancing happens through the
 * button, the page's ShowEnterPhoneNumberPageIfNeeded action or a count click. Each of these trims
 * and capitalizes the names, then walks the line's settings. Several join modes open a mode
 * choice, several services open a service choice and appointment line types open a time page.
 * Otherwise the single mode leads to comments, a phone or email page, or a direct screen-call
 * join. The chosen language and count are passed to every next page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.AvailableTime;
using Beacons.Core.ViewModels.CheckoutTime;
using Beacons.Core.ViewModels.Comments;
using Beacons.Core.ViewModels.EnterEmailPage;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using Beacons.Core.ViewModels.JoinModeChoice;
using Beacons.Core.ViewModels.ServicesChoice;
using ConnectionBase.Entities;
using EnCore;
using EnCore.Common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.CreateNewVisitor.Controllers
{
    public class BindingController : EnCore.Presentation.BindingController<ICreateNewVisitorPageView, CreateNewVisitorPageVM>
    {
        #region Fields

        #region Private

        /// <summary>
        /// Copy of View taken in Bind; most navigation calls below go through it with null checks.
        /// </summary>
        private ICreateNewVisitorPageView _view;
        /// <summary>
        /// Replaced in CreateLanguages by the first available language, then by each language
        /// click.
        /// </summary>
        private string _selectedLanguage = "en";
        /// <summary>
        /// Stays 1 unless a count is clicked, for example when the page view model hides the count
        /// list.
        /// </summary>
        private int _selectedVisitorsNumber = 1;

        #endregion

        #endregion

        #region Methods

        protected override void Bind()
        {
            _view = View;

            Frame.StartVoiceRecognitionOfName.Execute = View.StartVoiceRecognitionOfName;
            Frame.StartVoiceRecognitionOfSurname.Execute = View.StartVoiceRecognitionOfSurname;

            CreateLanguages();
            CreateNumbers();

            Frame.Languages.ItemClick = OnLanguagesClick;
            Frame.Numbers.ItemClick = OnNumbersClick;
            Frame.ShowEnterPhoneNumberPageIfNeeded = OnShowNextPageIfNeeded;
            Frame.CreateNewVisitorButton.Execute = OnShowNextPageIfNeeded;

            // The button starts disabled in the page view model; these subscriptions are what
            // enable it here.
            SubscribeOnPropertyChanged(Frame.Name, nameof(Frame.Name.Text), OnNameTextChanged);
            SubscribeOnPropertyChanged(Frame.SurName, nameof(Frame.SurName.Text), OnNameTextChanged);
        }

        private void OnNameTextChanged()
        {
            if((Frame.Name.Text.IsNullOrEmpty()) || (Frame.SurName.Text.IsNullOrEmpty()))
            {
                Frame.CreateNewVisitorButton.ShowButDisable();
                return;
            }
            Frame.CreateNewVisitorButton.ShowAndEnable();
        }

        private void CreateLanguages()
        {
            Frame.Languages.DataSource = new ObservableCollection<LanguageItemVM>();
            // SupportedLanguages is ';'-separated: "en;de" gives two items and selects "en". A
            // null value falls back to a single "en" item.
            var languages = Beacons.Core.Application.CurrentShop.ShopData.SupportedLanguages?.Split(';');
            if(languages != null)
            {
                foreach(var language in languages)
                {
                    Frame.Languages.DataSource.Add(new LanguageItemVM(language));
                }
            }
            else
            {
                Frame.Languages.DataSource.Add(new LanguageItemVM("en"));
            }
            // The list holds at least one item here, since Split returns at least one element, so
            // FirstOrDefault is not null.
            _selectedLanguage = Frame.Languages.DataSource.FirstOrDefault().Language;

            if(Frame.Languages.DataSource.Count == 1)
                Frame.Languages.Hide();
        }

        private void CreateNumbers()
        {
            Frame.Numbers.DataSource = new ObservableCollection<NumberItemVM>();
            // One item per count from 1 to MaxParticipantsNumber: a maximum of 4 gives "1" to "4",
            // and zero or less gives an empty list.
            for(int i = 1; i <= Frame.Line.LineData.MaxParticipantsNumber; i++)
            {
                Frame.Numbers.DataSource.Add(new NumberItemVM(i));
            }
        }

        private void OnLanguagesClick(LanguageItemVM item) => _selectedLanguage = item.Language;

        private void OnNumbersClick(NumberItemVM item)
        {
            // The count is parsed back from the item's text, then the form tries to advance at
            // once, so a click also acts as confirmation.
            _selectedVisitorsNumber = int.Parse(item.Number.Text);
            OnShowNextPageIfNeeded();
        }

        private void OnShowNextPageIfNeeded()
        {
            if((!Frame.Name.Text.IsNullOrEmpty()) && (!Frame.SurName.Text.IsNullOrEmpty()))
            {
                var name = Frame.Name.Text.Trim().CapitalizeFirstLetter();
                var surname = Frame.SurName.Text.Trim().CapitalizeFirstLetter();
                ShowNextScreen(name, surname);
                return;
            }

            // When a name is missing, focus moves to the name field instead of advancing.
            View?.RequestFocusForName();
        }

        private void ShowNextScreen(string name, string surname)
        {
            // Only Email, ScreenCall and Sms are considered; any other mode on the line is
            // ignored.
            var availibleJoinModes = Frame.Line.LineData.Modes?.Where(x => x == LineJoinMode.Email || x == LineJoinMode.ScreenCall
                || x == LineJoinMode.Sms);

            if(availibleJoinModes == null || !availibleJoinModes.Any())
            {
                Frame.ShowError("No available join modes");
                (new Exception("No available join modes")).ReportIfNeededAndContinue();
                return;
            }

            // With more than one usable mode the user picks one on the choice page, which receives
            // neither a mode nor service ids.
            if(availibleJoinModes.Count() > 1)
            {
                _view?.OpenJoinModeChoicePage(new JoinModeChoicePageVM(Frame.Line, name, surname, _selectedLanguage, _selectedVisitorsNumber));
                return;
            }

            var joinMode = availibleJoinModes.FirstOrDefault();

            // The service count matters only when exactly one mode is left: more than one service
            // opens the service choice, and zero or one falls through.
            if(Frame.Line.Services != null && Frame.Line.Services.Length > 1)
            {
                _view?.OpenServicesChoicePage(new ServicesChoicePageVM(Frame.Line, joinMode, name, surname, _selectedLanguage, _selectedVisitorsNumber));
                return;
            }

            ShowScreenByCertainJoinMode(name, surname, joinMode);
        }

        private void ShowScreenByCertainJoinMode(string name, string surname, LineJoinMode joinMode)
        {
            // Null when the line has no service list; otherwise these are the ids of all its
            // services, at most one here given the check before.
            var servicesIds = Frame.Line.Services?.Select(x => x.LineServiceData.Id).ToArray();

            // Lines supporting both "ASAP" and "Appointment today" first let the visitor choose
            // the timing, while "Appointment today" alone goes straight to slot selection. The
            // checks are ordered so that the combined case wins.
            if(Frame.Line.LineData.SupportedLineTypes.Contains("ASAP") && Frame.Line.LineData.SupportedLineTypes.Contains("Appointment today"))
            {
                View.OpenCheckoutTimePage(new CheckpoutTimePageVM(Frame.Line, joinMode, name, surname, _selectedLanguage, _selectedVisitorsNumber, servicesIds));
                return;
            }
            if(Frame.Line.LineData.SupportedLineTypes.Contains("Appointment today"))
            {
                _view?.OpenAvailableTimePage(new AvailableTimePageVM(Frame.Line, joinMode, name, surname, _selectedLanguage, _selectedVisitorsNumber, servicesIds));
                return;
            }

            // Without appointment types the join mode decides. When user comments are allowed,
            // every mode goes through the comments page first; otherwise Sms asks for a phone,
            // Email asks for an address, and ScreenCall joins at once.
            switch(joinMode)
            {
                case LineJoinMode.Sms:
                    if(Frame.Line.LineData.AppointmentAllowUserComment)
                    {
                        _view?.OpenCommentsPage(new CommentsPageVM(Frame.Line, joinMode, name, surname, _selectedLanguage, _selectedVisitorsNumber, servicesIds, default(long?)));
                    }
                    else
                    {
                        _view?.OpenEnterPhoneNumberPage(new EnterPhoneNumberPageVM(Frame.Line, name, surname, _selectedLanguage, _selectedVisitorsNumber, servicesIds, default(long?)));
                    }
                    break;

                case LineJoinMode.Email:
                    if(Frame.Line.LineData.AppointmentAllowUserComment)
                    {
                        _view?.OpenCommentsPage(new CommentsPageVM(Frame.Line, joinMode, name, surname, _selectedLanguage, _selectedVisitorsNumber, servicesIds, default(long?)));

                    }
                    else
                    {
                        _view?.OpenEnterEmailPage(new EnterEmailPageVM(Frame.Line, name, surname, _selectedLanguage, _selectedVisitorsNumber, servicesIds, default(long?)));
                    }
                    break;

                case LineJoinMode.ScreenCall:
                    if(Frame.Line.LineData.AppointmentAllowUserComment)
                    {
                        _view?.OpenCommentsPage(new CommentsPageVM(Frame.Line, joinMode, name, surname, _selectedLanguage, _selectedVisitorsNumber, servicesIds, default(long?)));
                    }
                    else
                    {
                        JoinLine(name, surname, servicesIds);
                    }
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// The method is async void, so every exception must be caught here. The button is disabled
        /// and a progress message is shown during the call, and finally undoes both.
        /// </summary>
        private async void JoinLine(string name, string surname, long[] servicesIds)
        {
            try
            {
                _view?.ShowInProgressMessage(LanguagePackExtentionMessage.Translate(
                    Language, TranslationKey.NightClubCheckpoint_JoiningInProgress));

                Frame.CreateNewVisitorButton.ShowButDisable();

                // The join mode is fixed to ScreenCall, the only mode that reaches this method.
                await Frame.Line.JoinLine(LineJoinMode.ScreenCall, _selectedVisitorsNumber, null, null,
                    _selectedLanguage, name, surname, servicesIds);

                _view?.Close();
            }
            catch(InvallidStateException ex)
            {
                // InvallidStateException carries an error code that is turned into a message; any
                // other exception is reported and shown as the generic unknown-error text.
                var errorMessage = ex.HandleErrorCodeException();
                Frame.ShowError(errorMessage);
            }
            catch(Exception ex)
            {
                ex.ReportIfNeededAndContinue(
                    continueAction: x => Frame.ShowError(LanguagePackExtentionMessage.Translate(
                        Language, TranslationKey.Monitoring_DataLoading_UnknownError)));
            }
            finally
            {
                _view?.HideInProgressMessage();
                Frame.CreateNewVisitorButton.ShowAndEnable();
            }

        }
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        #endregion

    }
}
