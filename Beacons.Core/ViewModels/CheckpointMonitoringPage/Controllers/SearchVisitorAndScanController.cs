/*
 * Turns a visitor code, whether scanned or returned from the manual code-entry page, into a
 * check-in decision on the checkpoint monitoring page. OnScanCompleted first matches the code
 * against positions already loaded in the frame. A known position goes through the IPosition
 * overload of CheckPositionTime. Otherwise the code is checked with the server, and the reply, or
 * the data parsed from a QR string, goes through the overload that takes the raw position fields.
 * Both overloads classify the visit as late, early or on time, register only on-time visits, and
 * then fill and show the new-visitor panel.
 */
namespace Beacons.Core.ViewModels.CheckpointMonitoringPage.Controllers
{
    using System;
    using Beacons.Core.ViewModels._common;
    using Beacons.Core.ViewModels.ChatPage;
    using Beacons.Core.ViewModels.EnterVisitorCodePage;
    using Models;
    using EnCore;
    using EnCore.Presentation;
    using System.Threading.Tasks;
    using Beacons.Core.Extentions;
    using Languages;
    using Servicies;
    using ZalveLix.SyncApi.Management;
    using System.Text.RegularExpressions;
    using Extensions;
    using System.Linq;
    using ConnectionBase;

    public class SearchVisitorAndScanController : BindingController<ICheckpointMonitoringPageView, CheckpointMonitoringPageVM>
    {
        /// <summary>
        /// Copy of View taken in Bind; the callbacks handed to other pages use it later.
        /// </summary>
        private ICheckpointMonitoringPageView _view;
        /// <summary>
        /// Time of the last scan seen, accepted or not, used to drop repeated scans.
        /// </summary>
        private DateTime _lastBarcodeScanningTime;

        private ISignalizationService SignalizationService => Service<ISignalizationService>.GetInstance();

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        protected override void Bind()
        {
            _view = View;
            // Places the previous scan four seconds in the past so the first scan after binding is
            // not held back by the window in OnScanCompleted.
            _lastBarcodeScanningTime = DateTime.Now.AddSeconds(-4);
            Frame.SearchVisitor.Execute = OnSearchVisitorClick;
            Frame.OnBarcodeScanned = OnScanCompleted;
        }

        private void OnSearchVisitorClick()
        {
            // The first callback receives a position the entry page already found and goes to the
            // IPosition overload. The second receives server-checked slot data. The third feeds a
            // typed code back through OnScanCompleted, like a scan.
            _view.ShowAddVisitorPage(new EnterVisitorCodePageVM(Frame.Line, Frame.CheckpointData, index => 
            {
                CheckPositionTime(index);
            }, (positionId, dateStart, dateEnd, visitorsCount, code) =>
            {
                CheckPositionTime(positionId, dateStart, dateEnd, visitorsCount, code);
            }, result => OnScanCompleted(result)));
        }

        private void OnScanCompleted(string result)
        {
            // Debounce: a scan less than four seconds after the previous one is ignored. Because
            // the timestamp below is updated for ignored scans too, repeats keep extending the
            // window. Example: scans at 0 s, 3 s and 6 s accept only the first, since each later
            // gap is 3 s.
            if ((DateTime.Now - _lastBarcodeScanningTime).TotalSeconds > 4)
            {
                Frame.LoadingIndicator.Exists = true;
                // The first four characters are the reservation code; a shorter input is used
                // whole, so "12" is matched as "12".
                var reservationCode = result.Substring(0, Math.Min(4, result.Length));
                var positionsByCode = Frame.Positions.Value.FindAll(x => x.PositionData.ReservationCode == reservationCode);

                if (positionsByCode.Count > 1)
                {
                    // Inputs shorter than nine characters are treated as barcodes. Among the
                    // duplicates, the one with the latest PostponedCallIntervalBegin is chosen;
                    // null values sort first, so a position with an interval wins over one
                    // without.
                    if (result.Length < 9)
                    {
                        var position = positionsByCode.OrderBy(x => x.PositionData.PostponedCallIntervalBegin).LastOrDefault();
                        CheckPositionTime(position);
                    }
                    else
                    {
                        // Nine or more characters are treated as a QR code, which is resolved
                        // through the server rather than by choosing among the duplicates.
                        HandleQrCodeScanResult(result, reservationCode).OnContinue(() => { });
                    }

                    // The duplicate code is reported with its match count after the scan has been
                    // handled, so reporting does not delay the check-in.
                    AppCenterManager.ReportIfNeededAndContinue(new ManyPositionsPerCodeException(reservationCode, positionsByCode.Count), null, $"Reservation code: {reservationCode}; Positions number: {positionsByCode.Count}");
                }
                else
                {
                    // With at most one match, a position already in service leads to the finish
                    // prompt instead of a new check-in. An empty match list yields null here.
                    var planedPosition = positionsByCode.FirstOrDefault(x => x.PositionData.PositionState == PositionState.ServiceStarted);
                    if (planedPosition != null)
                    {
                        AskForFinishServedPosition(planedPosition);
                    }
                    else
                    {
                        var planedPosition2 = positionsByCode.FirstOrDefault();

                        // Only a match that has a full postponed call interval is judged locally.
                        // A match without one, or no match at all, falls through to a server
                        // lookup chosen by input length.
                        if (planedPosition2 != null && planedPosition2.PositionData.PostponedCallIntervalBegin.HasValue && planedPosition2.PositionData.PostponedCallIntervalEnd.HasValue)
                        {
                            CheckPositionTime(planedPosition2);
                        }
                        else if (result.Length < 9)
                        {
                            HandleBarcodeScanResult(result).OnContinue(() => { });
                        }
                        else // Qr code
                        {
                            HandleQrCodeScanResult(result, reservationCode).OnContinue(() => { });
                        }
                    }
                }
            }

            // Runs whether or not the scan was accepted; see the debounce above.
            _lastBarcodeScanningTime = DateTime.Now;
        }

        /// <summary>
        /// Keeps the first run of digits and drops its last two; what remains must be a four-digit
        /// reservation code. Example: "A123456" gives "123456" and then "1234", which is sent to
        /// the server. "12345" gives "123", which is rejected. Input with no digits yields an empty
        /// match and fails the first check.
        /// </summary>
        private async Task HandleBarcodeScanResult(string result)
        {
            result = Regex.Match(result, @"\d+").Value;
            if (result.Length < 2)
            {
                AppCenterManager.ReportIfNeededAndContinue(new System.Exception(result + " code received from the scanner on MultiVisitorsCheckpointPage"), null, null);
                Frame.LoadingIndicator.Exists = false;
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_IncorrectCodeFromScanner));
                return;
            }

            var receivedCode = result.Substring(0, result.Length - 2);

            if (receivedCode.Length == 4)
            {
                await RisePositionNotFoundBehavior(receivedCode, CodeReceiptType.Scan);
            }
            else
            {
                AppCenterManager.ReportIfNeededAndContinue(new System.Exception(receivedCode + " code received from the scanner on MultiVisitorsCheckpointPage"), null, null);
                Frame.LoadingIndicator.Exists = false;
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_IncorrectCodeFromScanner));
                // After a wrong-length code, the manual entry page is opened so the code can be
                // typed instead.
                AddVisitor();
            }
        }

        /// <summary>
        /// Opens the same code-entry page with the same three callbacks as OnSearchVisitorClick,
        /// but tolerates a null view.
        /// </summary>
        private void AddVisitor() => _view?.ShowAddVisitorPage(new EnterVisitorCodePageVM(Frame.Line, Frame.CheckpointData, index =>
        {
            CheckPositionTime(index);
        },
            (positionId, dateStart, dateEnd, visitorsCount, code) =>
            {
                CheckPositionTime(positionId, dateStart, dateEnd, visitorsCount, code);
            }, result => OnScanCompleted(result)));

        /// <summary>
        /// Asks the server about only the four-character reservation code; on success, the server's
        /// slot data decides the check-in. On failure, it falls back to the QR string itself.
        /// </summary>
        private async Task HandleQrCodeScanResult(string result, string reservationCode)
        {
            try
            {
                var checkResponse = await Api.Request(x => x.CheckReservationCode(new CheckReservationCodeRequest
                {
                    Code = reservationCode,
                    MonitoringId = AppSettings.MonitoringId,
                    CheckpointId = Frame.CheckpointData.Id,
                    Source = CodeReceiptType.Scan.ToString()
                }));
                CheckPositionTime(checkResponse.PositionId, checkResponse.TimeSlotStart, checkResponse.TimeSlotEnd, checkResponse.PositionCount, reservationCode);
            }
            catch (Exception exception)
            {
                AppCenterManager.ReportIfNeededAndContinue(exception, null, null);
                var data = result.Validate();
                ScannedPositionData scannedPositionData = new ScannedPositionData();

                if (data == null)
                {
                    // For an unreadable QR after a non-rejection failure, the unknown-code
                    // notification below is also shown, so the user sees both messages.
                    Frame.ShowError(Language.Translate(TranslationKey.Monitoring_NewVisitor_InvalidQr, reservationCode));
                }
                else
                {
                    scannedPositionData = data.GetScannedPositionData(Frame.Line.TimeZoneOffset);
                }

                // The raw QR string and any parsed fields are sent to the server. A failure here
                // is only reported, so it cannot stop the handling that follows.
                try
                {
                    await Api.Request(x => x.SendErrorQrString(new QrCodeErrorRequest()
                    {
                        PositionId = scannedPositionData.PositionId,
                        TimeSlotStartTime = scannedPositionData.TimeSlotStartTime,
                        TimeSlotEndTime = scannedPositionData.TimeSlotEndTime,
                        VisitorsCount = scannedPositionData.VisitorsCount,
                        ReservationCode = reservationCode,
                        QrString = result
                    }));
                }
                catch (Exception ex)
                {
                    AppCenterManager.ReportIfNeededAndContinue(ex, null, null);
                }

                // A rejection by the server, signalled by InvalidArgumentsException, shows the
                // error notification and then the server's message. The QR contents are not used
                // in this case.
                if (exception is InvalidArgumentsException)
                {
                    var modelState = exception as InvalidArgumentsException;
                    RiseUnknownCodeBehavior(reservationCode);
                    var serverResponse = modelState.HandleErrorCodeException(reservationCode);
                    ShowServerResponseOnErrorCode(serverResponse);
                }
                else
                {
                    // For any other failure, check-in continues from the QR's own data, but only
                    // if all four fields were parsed; otherwise the error sound plays and a
                    // notification is shown.
                    if (data != null && 
                        scannedPositionData.PositionId != null && 
                        scannedPositionData.VisitorsCount != null && 
                        scannedPositionData.TimeSlotStartTime != null && 
                        scannedPositionData.TimeSlotEndTime != null)
                    {
                        CheckPositionTime((long)scannedPositionData.PositionId, (DateTime)scannedPositionData.TimeSlotStartTime, (DateTime)scannedPositionData.TimeSlotEndTime, (int)scannedPositionData.VisitorsCount, reservationCode);
                    }
                    else
                    {
                        Frame.LoadingIndicator.Exists = false;
                        SignalizationService.PlayErrorSound();
                        var message = Language.Translate(TranslationKey.Monitoring_NewVisitor_ErrorCode, result);
                        _view?.Notify(message ?? "");
                    }
                }
            }
        }

        /// <summary>
        /// Server lookup for a code that is not among the loaded positions. A rejection shows the
        /// server's explanation; any other failure shows a not-responding message and is reported.
        /// </summary>
        private async Task RisePositionNotFoundBehavior(string code, CodeReceiptType type)
        {
            try
            {
                var checkResponse = await Api.Request(x => x.CheckReservationCode(new CheckReservationCodeRequest
                {
                    Code = code,
                    MonitoringId = AppSettings.MonitoringId,
                    CheckpointId = Frame.CheckpointData.Id,
                    Source = type.ToString()
                }));
                CheckPositionTime(checkResponse.PositionId, checkResponse.TimeSlotStart, checkResponse.TimeSlotEnd, checkResponse.PositionCount, code);
            }
            catch(InvalidArgumentsException e)
            {
                RiseUnknownCodeBehavior(code);
                var message = e.HandleErrorCodeException(code);
                ShowServerResponseOnErrorCode(message);
            }
            catch(Exception e)
            {
                RiseUnknownCodeBehavior(code);
                var message = Language.Translate(TranslationKey.Monitoring_ServerIsNotResponding);
                ShowServerResponseOnErrorCode(message);
                AppCenterManager.ReportIfNeededAndContinue(e, null, null);
            }

        }

        /// <summary>
        /// Used for a position whose service has already started. It shows the panel in the
        /// InService state and binds the chat button, but registers nothing.
        /// </summary>
        private void AskForFinishServedPosition(IPosition position)
        {
            Frame.LoadingIndicator.Exists = false;
            SignalizationService.PlayOnTimeSound(1);
            Frame.NewVisitor.ChatButton.Execute = () => _view.ShowChat(new ChatPageVM(position));
            Frame.NewVisitor.UpdateVisitorPanel(position, CheckInType.InService, Frame.CheckpointData.Id);
            ShowVisitorPanelScreen();
        }

        /// <summary>
        /// Hides the loader, plays the error sound and shows a notification containing the code. A
        /// null translation becomes an empty string.
        /// </summary>
        private void RiseUnknownCodeBehavior(string code)
        {
            Frame.LoadingIndicator.Exists = false;
            SignalizationService.PlayErrorSound();
            var message = Language.Translate(TranslationKey.Monitoring_NewVisitor_ErrorCode, code);
            _view?.Notify(message ?? "");
        }

        /// <summary>
        /// Shows the message text, or an empty string when it is null, after hiding the loader.
        /// </summary>
        private void ShowServerResponseOnErrorCode(string serverMessage)
        {
            Frame.LoadingIndicator.Exists = false;
            _view?.ShowMessage(serverMessage ?? "");
        }    

        /// <summary>
        /// Compares the given slot times directly with the line-local current time, so they are
        /// taken as already being line-local. The IPosition overload instead shifts the stored
        /// times by the offset first.
        /// </summary>
        private void CheckPositionTime(long positionId, DateTime positionStartTime, DateTime positionStopTime, int visitorsCount, string code)
        {
            Frame.LoadingIndicator.Exists = false;
            int? delay = null;
            CheckInType checkInType = CheckInType.OnTime;

            var now = DateTime.UtcNow.AddHours(Frame.Line.TimeZoneOffset);
            // The visit is late only when the slot ended more than three minutes ago; within those
            // three minutes it still counts as on time.
            if (positionStopTime < now && (now - positionStopTime) > new TimeSpan(0, 3, 00))
            {
                // Adding 0.4999 and truncating rounds the minutes, with exact halves going down.
                // Example: 7.5 minutes gives 7, and 7.51 gives 8.
                delay = (int)((now - positionStopTime).TotalMinutes + 0.4999);
                checkInType = CheckInType.Late;
            }
            else if (positionStartTime > now
                     && (positionStartTime - now) > new TimeSpan(0, 3, 00)
                     && (positionStartTime - now) > new TimeSpan(0, 0, Frame.Line.MinTimeToFreePlaceAfterEarlyAcceptance))
            {
                delay = (int)((positionStartTime - now).TotalMinutes + 0.4999);
                checkInType = CheckInType.Early;
            }
            else
            {
                // On time is the only outcome that registers the visit; late and early visits only
                // show the panel with their delay in minutes.
                checkInType = CheckInType.OnTime;
                RegisterPosition(positionId, code);
                SignalizationService.PlayOnTimeSound(1);
                SignalizationService.Vibrate(1);
            }
            // The panel is filled and shown in all three cases, with a null delay for an on-time
            // visit.
            Frame.NewVisitor.UpdateVisitorPanel(positionId, positionStartTime, positionStopTime, code, visitorsCount, checkInType, Frame.CheckpointData.Id, delay);
            ShowVisitorPanelScreen();
        }

        /// <summary>
        /// Decides the check-in for a position already loaded on the page, using its postponed call
        /// interval or, if it has none, its waiting time.
        /// </summary>
        private void CheckPositionTime(IPosition position)
        {
            Frame.LoadingIndicator.Exists = false;
            if (position.PositionData.PositionState == PositionState.ServiceStarted)
            {
                AskForFinishServedPosition(position);
                return;
            }

            var now = DateTime.UtcNow.AddHours(Frame.Line.TimeZoneOffset);
            int? delay = null;
            CheckInType checkInType = CheckInType.OnTime;
            // The same late, early and on-time rules as the raw-field overload apply, after
            // shifting the stored interval by the line's offset.
            if (position.PositionData.PostponedCallIntervalBegin.HasValue && position.PositionData.PostponedCallIntervalEnd.HasValue)
            {
                var time1 = position.PositionData.PostponedCallIntervalBegin.Value.AddHours(Frame.Line.TimeZoneOffset);
                var time2 = position.PositionData.PostponedCallIntervalEnd.Value.AddHours(Frame.Line.TimeZoneOffset);
                if (time2 < now && (now - time2) > new TimeSpan(0, 3, 00))
                {
                    delay = (int)((now - time2).TotalMinutes + 0.4999);
                    checkInType = CheckInType.Late;
                }
                else if (time1 > now
                         && (time1 - now) > new TimeSpan(0, 3, 00)
                         && (time1 - now) > new TimeSpan(0, 0, Frame.Line.MinTimeToFreePlaceAfterEarlyAcceptance))
                {
                    delay = (int)((time1 - now).TotalMinutes + 0.4999);
                    checkInType = CheckInType.Early;
                }
                else
                {
                    checkInType = CheckInType.OnTime;
                    RegisterPosition(position);
                    SignalizationService.PlayOnTimeSound(1);
                    SignalizationService.Vibrate(1);
                }
            }
            else if (position.PositionData.WaitingTimeToCall > 0)
            {
                delay = position.PositionData.WaitingTimeToCall;
                checkInType = CheckInType.Early;
                SignalizationService.PlayInAdvanceSound();
                SignalizationService.Vibrate(3);
            }
            else
            {
                checkInType = CheckInType.OnTime;
                position.RegisterPosition(Frame.CheckpointData.Id);
                SignalizationService.PlayOnTimeSound(1);
                SignalizationService.Vibrate(1);
            }
            // The chat button is rebound to this position each time, so it never opens the chat of
            // a previously shown visitor.
            Frame.NewVisitor.ChatButton.Execute = () => _view.ShowChat(new ChatPageVM(position));
            Frame.NewVisitor.UpdateVisitorPanel(position, checkInType, Frame.CheckpointData.Id, delay);
            ShowVisitorPanelScreen();
        }

        private void ShowVisitorPanelScreen()
        {
            Frame.NewVisitor.ShowAndEnable();
        }

        /// <summary>
        /// Registers a loaded position at this checkpoint and records its code as the last added
        /// position.
        /// </summary>
        private void RegisterPosition(IPosition position)
        {
            position.RegisterPosition(Frame.CheckpointData.Id);
            Application.ChangeLastAddedPosition(position.PositionData.ReservationCode);
            Frame.LoadingIndicator.Exists = false;
        }

        /// <summary>
        /// Registration by id for positions known only from the server or a QR code. Frame.Line.Id
        /// must parse as a long; otherwise long.Parse throws.
        /// </summary>
        private void RegisterPosition(long positionId, string code)
        {
            Application.RegisterPosition(positionId, code, Frame.CheckpointData.Id, long.Parse(Frame.Line.Id));
            Application.ChangeLastAddedPosition(code);
            Frame.LoadingIndicator.Exists = false;
        }
    }
    
}
