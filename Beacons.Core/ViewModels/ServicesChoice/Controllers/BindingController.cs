/*
 * Drives the service selection page. BindingController builds one item per line service. A click
 * either toggles selection, when the line allows several services and Confirm then submits them,
 * or proceeds at once with the clicked service. NextJoinAction routes the chosen ids to the next
 * page by join mode and the line's supported types, or joins the line directly. SearchController
 * keeps a copy of the full item list and swaps the list's data source for a filtered one as the
 * search text changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using ConnectionBase;
using ConnectionBase.Entities;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.ServicesChoice.Controllers
{
    public class BindingController : EnCore.Presentation.BindingController<IServicesChoicePageView, ServicesChoicePageVM>
    {
        /// <summary>
        /// Captured at bind time and used by most later calls instead of reading View again.
        /// </summary>
        private IServicesChoicePageView _view;

        protected override void Bind()
        {
            _view = View;
            CreateServicesItems();
            Frame.Services.ItemClick = OnServiceItemClick;
            Frame.Confirm.Execute = OnConfirm;
        }

        private void OnConfirm()
        {
            // With nothing selected, Confirm does nothing.
            if (Frame.Services.DataSource.Where(x => x.IsSelected.Exists).IsNullOrEmpty())
                return;
            // Ids are passed in list order, for example [4, 9] when the first and third of three
            // items are selected.
            NextJoinAction(Frame.Services.DataSource.Where(x => x.IsSelected.Exists)?.Select(x => x.Service.LineServiceData.Id).ToArray());
        }

        private void OnServiceItemClick(ServiceItemVM obj)
        {
            // In multi-selection mode, a click only toggles the item, and navigation waits for
            // Confirm. Otherwise the single clicked service is used at once.
            if (Frame.Line.LineData.MutipleServicesSelection)
            {
                obj.IsSelected.Exists = !obj.IsSelected.Exists;
                return;
            }
            NextJoinAction(new[] { obj.Service.LineServiceData.Id });
        }

        private void NextJoinAction(long[] servicesIds)
        {
            // Checks run in a fixed order. Appointment mode wins regardless of line types. Next, a
            // line supporting both "ASAP" and "Appointment today" goes to the checkout time page.
            // Then "Appointment today" alone goes to the available time page. For example, an Sms
            // join on a line with both types reaches the checkout time page, not phone entry.
            if (Frame.JoinMode == LineJoinMode.Appointment)
            {
                View?.ShowSelectAppoinmentDateTimePage(new SelectAppointmentDateTimePage.SelectAppointmentDateTimePageVM(Frame.Line, Frame.Date, servicesIds));
                return;
            }
            if (Frame.Line.LineData.SupportedLineTypes.Contains("ASAP") && Frame.Line.LineData.SupportedLineTypes.Contains("Appointment today"))
            {
                _view.OpenCheckoutTimePage(new CheckoutTime.CheckpoutTimePageVM(Frame.Line, Frame.JoinMode, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, servicesIds));
                return;
            }
            if (Frame.Line.LineData.SupportedLineTypes.Contains("Appointment today"))
            {
                _view.OpenAvailableTimePage(new AvailableTime.AvailableTimePageVM(Frame.Line, Frame.JoinMode, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, servicesIds));
                return;
            }
            // For Sms, Email and ScreenCall, a line that allows user comments sends the user to
            // the comments page first. Otherwise Sms asks for a phone number, Email asks for an
            // address, and ScreenCall joins directly. NfcCard, PaperTicket and any unlisted mode
            // do nothing.
            switch (Frame.JoinMode)
            {
                case LineJoinMode.Sms:
                    if (Frame.Line.LineData.AppointmentAllowUserComment)
                    {
                        _view?.OpenCommentsPage(new Comments.CommentsPageVM(Frame.Line, Frame.JoinMode, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, servicesIds));
                        break;
                    }
                    _view?.OpenEnterPhoneNumberPage(new EnterPhoneNumber.EnterPhoneNumberPageVM(Frame.Line, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, servicesIds));
                    break;
                case LineJoinMode.Email:
                    if (Frame.Line.LineData.AppointmentAllowUserComment)
                    {
                        _view?.OpenCommentsPage(new Comments.CommentsPageVM(Frame.Line, Frame.JoinMode, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, servicesIds));
                        break;
                    }
                    _view?.OpenEnterEmailPage(new EnterEmailPage.EnterEmailPageVM(Frame.Line, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, servicesIds));
                    break;
                case LineJoinMode.ScreenCall:
                    if (Frame.Line.LineData.AppointmentAllowUserComment)
                    {
                        _view?.OpenCommentsPage(new Comments.CommentsPageVM(Frame.Line, Frame.JoinMode, Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors, servicesIds));
                        break;
                    }
                    JoinLine(servicesIds);
                    break;
                case LineJoinMode.NfcCard:
                case LineJoinMode.PaperTicket:
                    break;
            }
        }

        private void CreateServicesItems()
        {
            // A new collection replaces any previous one. Each item's Selectable flag mirrors
            // whether the line allows several services.
            Frame.Services.DataSource = new ObservableCollection<ServiceItemVM>();
            foreach (var service in Frame.Line.Services)
                Frame.Services.DataSource.Add(new ServiceItemVM(service, Frame.Line.LineData.MutipleServicesSelection));
        }

        /// <summary>
        /// Resolved on every access, so messages use the language current at that moment.
        /// </summary>
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        /// <summary>
        /// An async void method, so every failure must be handled here. The list is disabled while
        /// joining, and the view closes on success. An InvallidStateException is turned into a
        /// message by HandleErrorCodeException. Any other exception goes to
        /// ReportIfNeededAndContinue, whose callback shows a generic error. The finally block
        /// restores the list and hides the progress message on every path.
        /// </summary>
        private async void JoinLine(long[] servicesIds)
        {
            try
            {
                _view.ShowInProgressMessage(Language.Translate(TranslationKey.NightClubCheckpoint_JoiningInProgress));
                Frame.Services.ShowButDisable();
                // The join mode is fixed to ScreenCall here, since only that case calls this
                // method.
                await Frame.Line.JoinLine(LineJoinMode.ScreenCall, Frame.Visitors, null, null, Frame.Language, Frame.Name, Frame.Surname, servicesIds);
                _view?.Close();
            }
            catch (InvallidStateException ex)
            {
                string message = ex.HandleErrorCodeException();
                Frame.ShowError(message);
            }
            catch (System.Exception ex)
            {
                Extentions.AppCenterManager.ReportIfNeededAndContinue(ex, x =>
                {
                    Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
                });
            }
            finally
            {
                _view.HideInProgressMessage();
                Frame.Services.ShowAndEnable();
            }
        }
    }



    /// <summary>
    /// Shows the search box only when there are more than ten services, and filters the service
    /// list by the search text.
    /// </summary>
    public class SearchController : FrameController<ServicesChoicePageVM>
    {
        private ObservableCollection<ServiceItemVM> _tmpItems;

        protected override void Bind()
        {
            UpdateItems();
            SubscribeOnValueChanged(Frame.Services, UpdateItems);
            OnSearchTextChanged();
            SubscribeOnPropertyChanged(Frame.Search, nameof(Frame.Search.Text), OnSearchTextChanged);
        }

        private void UpdateItems()
        {
            // A new collection holding the same item objects, used as the unfiltered source for
            // every search.
            _tmpItems = Frame.Services.DataSource?.ToObservableCollection();
            // Ten or fewer items hide the search box, so 10 items hide it and 11 show it.
            if (_tmpItems.Count <= 10)
                Frame.Search.Hide();
            else
                Frame.Search.ShowAndEnable();
        }

        private void OnSearchTextChanged()
        {
            if (Frame.Search.Text.IsNullOrEmpty())
            {
                // An empty search restores the full snapshot.
                Frame.Services.DataSource = _tmpItems;
                return;
            }
            // Both sides are decomposed to FormD, stripped of every character at or above 128, and
            // lower-cased. Accents therefore split off and drop away: "Café" becomes "cafe" and
            // matches a search for "CAFE". Text with no ASCII letters reduces to an empty string.
            var search = new string(Frame.Search.Text.Normalize(System.Text.NormalizationForm.FormD).Where(c => c < 128).ToArray()).ToLower();
            Frame.Services.DataSource = _tmpItems.Where(x => new string(x.Name.Text.Normalize(System.Text.NormalizationForm.FormD).Where(c => c < 128).ToArray()).ToLower().Contains(search)).ToObservableCollection();
        }
    }
}
