/*
 * Drives the page where a visitor chooses how to join a line. Bind caches the view, fills the list
 * with one item per allowed mode and routes clicks to OnItemClick. OnItemClick picks the next page
 * through checks in a fixed order: several services first, then lines with both ASAP and same-day
 * appointments, then same-day appointments alone, and finally the chosen join mode. Each next page
 * receives the line and the visitor's name, surname, language and count from the page model. Modes
 * that need no further page join the line at once through JoinLine, which shows any failure on the
 * page.
 */
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.AvailableTime;
using Beacons.Core.ViewModels.CheckoutTime;
using Beacons.Core.ViewModels.Comments;
using Beacons.Core.ViewModels.EnterEmailPage;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using Beacons.Core.ViewModels.ServicesChoice;
using ConnectionBase.Entities;
using EnCore.Presentation;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Beacons.Core.ViewModels.JoinModeChoice.Controllers
{
    public class BindingController : BindingController<IJoinModeChoicePageView, JoinModeChoicePageVM>
    {
        private IJoinModeChoicePageView _view;
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        /// <summary>
        /// Items are created before ItemClick is attached. The view is cached in _view so that
        /// later steps, including the async join, use the view present at bind time.
        /// </summary>
        protected override void Bind()
        {
            _view = View;
            CreateItems();
            Frame.JoinModes.ItemClick = OnItemClick;
        }

        private void OnItemClick(JoinModeItemVM obj)
        {
            var joinMode = obj.JoinMode;

            // More than one service means the visitor must pick services first, so every other
            // check is skipped. A null array or a single service falls through to the checks
            // below.
            if(Frame.Line.Services != null && Frame.Line.Services.Length > 1)
            {
                _view?.OpenServicesChoicePage(new ServicesChoicePageVM(Frame.Line,
                                                                       joinMode,
                                                                       Frame.Name,
                                                                       Frame.Surname,
                                                                       Frame.Language,
                                                                       Frame.Visitors));
                return;
            }

            // Null when the line has no services array; otherwise it holds the ids of all
            // services, which is one id in the single-service case. It is passed unchanged to
            // every next page.
            long[] servicesIds = Frame.Line.Services?.Select(x => x.LineServiceData.Id)?.ToArray();

            // This check must come before the "Appointment today"-only check, so that a line
            // supporting both types goes to the checkout-time page rather than the available-time
            // page. A null SupportedLineTypes makes each comparison false.
            if(Frame.Line.LineData.SupportedLineTypes?.Contains("ASAP") == true
               && Frame.Line.LineData.SupportedLineTypes?.Contains("Appointment today") == true)
            {
                _view.OpenCheckoutTimePage(new CheckpoutTimePageVM(Frame.Line,
                                                                     joinMode,
                                                                     Frame.Name,
                                                                     Frame.Surname,
                                                                     Frame.Language,
                                                                     Frame.Visitors,
                                                                     servicesIds));
                return;
            }

            if (Frame.Line.LineData.SupportedLineTypes?.Contains("Appointment today") == true)
            {
                _view.OpenAvailableTimePage(new AvailableTimePageVM(Frame.Line,
                                                                     joinMode,
                                                                     Frame.Name,
                                                                     Frame.Surname,
                                                                     Frame.Language,
                                                                     Frame.Visitors,
                                                                     servicesIds));
                return;
            }

            // Only reached for lines with at most one service and without same-day appointments.
            // Modes not listed here do nothing on click.
            switch (joinMode)
            {
                case LineJoinMode.Sms:
                    // When the line allows a user comment, the comments page comes first and is
                    // given the join mode. Otherwise the phone-number page opens directly.
                    if (Frame.Line.LineData.AppointmentAllowUserComment)
                        _view?.OpenCommentsPage(new CommentsPageVM(Frame.Line,
                                                                   joinMode,
                                                                   Frame.Name,
                                                                   Frame.Surname,
                                                                   Frame.Language,
                                                                   Frame.Visitors,
                                                                   servicesIds));
                    else
                        _view?.OpenEnterPhoneNumberPage(new EnterPhoneNumberPageVM(Frame.Line,
                                                                                   Frame.Name,
                                                                                   Frame.Surname,
                                                                                   Frame.Language,
                                                                                   Frame.Visitors,
                                                                                   servicesIds));
                    break;
                case LineJoinMode.Email:
                    if (Frame.Line.LineData.AppointmentAllowUserComment)
                        _view?.OpenCommentsPage(new CommentsPageVM(Frame.Line,
                                                                   joinMode,
                                                                   Frame.Name,
                                                                   Frame.Surname,
                                                                   Frame.Language,
                                                                   Frame.Visitors,
                                                                   servicesIds));
                    else
                        _view?.OpenEnterEmailPage(new EnterEmailPageVM(Frame.Line,
                                                                       Frame.Name,
                                                                       Frame.Surname,
                                                                       Frame.Language,
                                                                       Frame.Visitors,
                                                                       servicesIds));
                    break;
                // These modes have no contact step, so without comments the line is joined right
                // away.
                case LineJoinMode.ScreenCall:
                case LineJoinMode.NfcCard:
                case LineJoinMode.PaperTicket:
                    if (Frame.Line.LineData.AppointmentAllowUserComment)
                        _view?.OpenCommentsPage(new CommentsPageVM(Frame.Line,
                                                                   joinMode,
                                                                   Frame.Name,
                                                                   Frame.Surname,
                                                                   Frame.Language,
                                                                   Frame.Visitors,
                                                                   servicesIds));
                    else
                        JoinLine(servicesIds);
                    break;
            }
        }

        /// <summary>
        /// Declared async void, so no caller can observe its failures. Every exception is therefore
        /// caught here and shown on the page.
        /// </summary>
        private async void JoinLine(long[] servicesIds)
        {
            try
            {
                // The list is disabled while the request runs, so no further item click can start
                // a second join.
                _view.ShowInProgressMessage(Language.Translate(TranslationKey.NightClubCheckpoint_JoiningInProgress));
                Frame.JoinModes.ShowButDisable();

                // Joins in ScreenCall mode with no phone or email, whichever of the screen, card
                // or ticket items was clicked.
                await Frame.Line.JoinLine(LineJoinMode.ScreenCall,
                    Frame.Visitors,
                    phone: null,
                    email: null,
                    language: Frame.Language,
                    name: Frame.Name,
                    surname: Frame.Surname,
                    servicesIds: servicesIds);
                // The page closes only after a successful join. On failure it stays open and shows
                // the error.
                _view?.Close();
            }
            catch (InvallidStateException ex)
            {
                // An InvallidStateException is turned into a message by HandleErrorCodeException,
                // and that message is shown on the page.
                var errorMessage = ex.HandleErrorCodeException();
                Frame.ShowError(errorMessage);
            }
            catch (Exception ex)
            {
                // Any other exception goes to AppCenterManager.ReportIfNeededAndContinue, together
                // with a callback that shows the generic unknown-error text.
                AppCenterManager.ReportIfNeededAndContinue(ex, x => Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError)));
            }
            finally
            {
                // Runs on success and on failure alike. The progress message is removed and the
                // list re-enabled even after the view has closed.
                _view.HideInProgressMessage();
                Frame.JoinModes.ShowAndEnable();
            }
        }

        /// <summary>
        /// Replaces the list's collection with a new one, then adds items in the order of
        /// LineData.Modes, keeping only Email, Sms and ScreenCall. A mode listed twice gives two
        /// items.
        /// </summary>
        private void CreateItems()
        {
            Frame.JoinModes.DataSource = new ObservableCollection<JoinModeItemVM>();
            foreach (var mode in Frame.Line.LineData.Modes)
            {
                if (mode == LineJoinMode.Email ||
                    mode == LineJoinMode.Sms ||
                    mode == LineJoinMode.ScreenCall)
                    Frame.JoinModes.DataSource.Add(new JoinModeItemVM(mode));
            }
        }
    }
}
