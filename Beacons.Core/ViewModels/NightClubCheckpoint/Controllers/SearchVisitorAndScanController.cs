/*
 * Handles visitor codes on the night-club checkpoint page, whether they are scanned or typed on
 * the enter-code page that the search button opens. A scan is debounced, cut down to a
 * four-character reservation code and matched against known positions on this line and checkpoint.
 * A match already in service is offered for finishing, and a match with a postponed call interval
 * is time-checked locally. Anything else goes to the server as a barcode or, for inputs of nine or
 * more characters, as a QR code. Each time check ends in a Late or Early check-in page or in
 * direct registration with the on-time sound and vibration, and LoadingIndicator, switched on when
 * a scan starts, is switched off by registration, the check-in pages' cancel callbacks and the
 * error paths.
 */
using EnCore.Presentation;
using System;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using System.Threading.Tasks;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Beacons.Core.ViewModels.CheckInPage;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Beacons.Core.ViewModels._common;
using Beacons.Core.Models;
using Beacons.Core.Extensions;
using ZalveLix.SyncApi.Management;
using ConnectionBase;
using Beacons.Core.Extentions;
using System.Threading;

namespace Beacons.Core.ViewModels.NightClubCheckpoint.Controllers
{
    public class SearchVisitorAndScanController : BindingController<INightClubCheckpointPageView, NightClubCheckpointPageVM>
    {
        INightClubCheckpointPageView _view;
        /// <summary>
        /// Time of the previous scan callback, used to ignore scans that arrive within four seconds
        /// of it.
        /// </summary>
        DateTime _lastBarcodeScanningTime;

        /// <summary>
        /// Both services are resolved again on each access rather than cached.
        /// </summary>
        ISignalizationService SignalizationService => Service<ISignalizationService>.GetInstance();
        ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        protected override void Bind()
        {
            _view = View;
            // Backdating by four seconds lets the first scan after binding pass the debounce.
            _lastBarcodeScanningTime = DateTime.Now.AddSeconds(-4);
            Frame.SearchVisitor.Execute = OnSearchVisitorClick;
            Frame.OnBarcodeScanned = OnScanCompleted;
        }

        void OnSearchVisitorClick()
        {
            var enterVisitorCodePageVM = new EnterVisitorCodePageVM(Frame.Line, Frame.Checkpoint, RegisterPosition, CheckPositionTime, OnScanCompleted);
            _view.OpenAddVisitorPage(enterVisitorCodePageVM);
        }

        void OnScanCompleted(string result)
        {
            // Only the time gap matters, so a repeated code and a different code within four
            // seconds are dropped alike. The timestamp below is updated even for dropped scans, so
            // a steady stream of scans closer than four seconds apart keeps being ignored.
            if ((DateTime.Now - _lastBarcodeScanningTime).TotalSeconds > 4)
            {
                Frame.LoadingIndicator.Exists = true;
                // The reservation code is the first four characters, or the whole input when it is
                // shorter: "AB12X" gives "AB12", and "7" gives "7".
                var reservationCode = result.Substring(0, Math.Min(4, result.Length));
                var lst = GetPositions().FindAll(x => x.PositionData.ReservationCode == reservationCode);
                if (lst.Count > 1)
                {
                    // An input under nine characters is treated as a barcode, otherwise as a QR
                    // code.
                    if (result.Length < 9)
                    {
                        // With several matches, the one with the latest postponed call start wins.
                        // The default comparer orders null first, so a position with an interval
                        // is preferred over those without one.
                        var position = lst.OrderBy(x => x.PositionData.PostponedCallIntervalBegin).LastOrDefault();
                        if (position.PositionData.PostponedCallIntervalBegin != null && position.PositionData.PostponedCallIntervalEnd != null)
                            CheckPositionTime(position);
                        else
                            HandleBarcodeScanResult(result).OnContinue(() => { });
                    }
                    else
                        HandleQrCodeScanResult(result, reservationCode).OnContinue(() => { });

                    // Duplicate codes are still processed above and are also reported with the
                    // code and the match count.
                    Extentions.AppCenterManager.ReportIfNeededAndContinue(new ManyPositionsPerCodeException(reservationCode, lst.Count), null, $"Reservation code: {reservationCode}; Positions number: {lst.Count}");
                }
                else
                {
                    // A matching position already in service takes priority: the scan is offered
                    // as finishing its service instead of registering it again.
                    var pos = lst.FirstOrDefault(x => x.PositionData.ReservationCode == reservationCode && x.PositionData.PositionState == PositionState.ServiceStarted);
                    if (pos != null)
                    {
                        AskForFinishServedPosition(pos);
                    }
                    else
                    {
                        var position = lst.FirstOrDefault();

                        // Local timing is only possible when both ends of the postponed interval
                        // are known, because CheckPositionTime(IPosition) reads both with .Value.
                        if (position != null && position.PositionData.PostponedCallIntervalBegin != null && position.PositionData.PostponedCallIntervalEnd != null)
                            CheckPositionTime(position);
                        else
                        {
                            if (result.Length < 9)
                                HandleBarcodeScanResult(result).OnContinue(() => { });
                            else
                                HandleQrCodeScanResult(result, reservationCode).OnContinue(() => { });
                        }
                    }
                }
            }

            _lastBarcodeScanningTime = DateTime.Now;
        }

        async Task HandleBarcodeScanResult(string result)
        {
            // Keeps only the first run of digits, so "A12-3456" yields "12" and the later digits
            // are dropped.
            result = Regex.Match(result, @"\d+").Value;
            // At least two digits are needed because the last two are stripped below.
            if (result.Length < 2)
            {
                Extentions.AppCenterManager.ReportIfNeededAndContinue(new Exception(result + " code received from the scanner on MultiVisitorsCheckpointPage"));
                Frame.LoadingIndicator.Exists = false;
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_IncorrectCodeFromScanner));
                return;
            }

            // Drops the final two digits, and the rest must be exactly four digits to be looked
            // up. For example, "123456" gives "1234", while "12" gives an empty code and takes the
            // error path.
            var positionCode = result.Substring(0, result.Length - 2);
            if (positionCode.Length == 4)
                await RisePositionNotFoundBehavior(positionCode, CodeReceiptType.Scan);
            else
            {
                Extentions.AppCenterManager.ReportIfNeededAndContinue(new Exception(positionCode + " code received from the scanner on MultiVisitorsCheckpointPage"));
                Frame.LoadingIndicator.Exists = false;
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_IncorrectCodeFromScanner));
                // After the error, the enter-code page opens so the code can be typed in by hand.
                AddVisitor();
            }
        }

        void AddVisitor()
        {
            var enterVisitorCodePageVM = new EnterVisitorCodePageVM(Frame.Line, Frame.Checkpoint, CheckPositionTime, CheckPositionTime, OnScanCompleted);
            _view?.OpenAddVisitorPage(enterVisitorCodePageVM);
        }

        /// <summary>
        /// Checks the reservation code with the server first and uses the slot it returns; on any
        /// failure it falls back to the data carried in the QR string.
        /// </summary>
        async Task HandleQrCodeScanResult(string result, string reservationCode)
        {
            try
            {
                var qrDTO = await Api.Request(x => x.CheckReservationCode(new CheckReservationCodeRequest()
                {
                    Code = reservationCode,
                    MonitoringId = AppSettings.MonitoringId,
                    CheckpointId = Frame.Checkpoint.Id,
                    Source = CodeReceiptType.Scan.ToString()
                }), CancellationToken.None);

                CheckPositionTime(qrDTO.PositionId, qrDTO.TimeSlotStart, qrDTO.TimeSlotEnd, qrDTO.PositionCount, reservationCode);
            }
            catch (Exception ex)
            {
                Extentions.AppCenterManager.ReportIfNeededAndContinue(ex);

                var scannedPositionData = new ScannedPositionData();
                // Validate returns null when the string is not a recognised QR code. In that case
                // scannedPositionData keeps its defaults and is still sent, with the raw string,
                // in the error report below.
                var data = QrCodeValidatingExtension.Validate(result);
                if (data == null)
                    Frame.ShowError(Language.Translate(TranslationKey.Monitoring_Qr_Code_Not_Of_This_Type, reservationCode));
                else
                    scannedPositionData = QrCodeValidatingExtension.GetScannedPositionData(data, Frame.Line.TimeZoneOffset);

                // A failure to send the error report is only logged, so it does not stop the
                // handling of the original failure.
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
                    }), CancellationToken.None);
                }
                catch (Exception exception)
                {
                    Extentions.AppCenterManager.ReportIfNeededAndContinue(exception);
                }

                // A server rejection of the code takes priority over local QR data. Only for other
                // failures, such as no connection, is a fully parsed QR used to register by its
                // own time slot.
                if (ex is InvalidArgumentsException)
                {
                    var invalidArgumentsException = ex as InvalidArgumentsException;
                    RiseUnknownCodeBehavior(reservationCode);
                    var serverMessage = CommonExtensionMethods.HandleErrorCodeException(invalidArgumentsException, reservationCode);
                    ShowServerResponseOnErrorCode(serverMessage);
                }
                else if (data != null)
                    if (scannedPositionData.PositionId != null && scannedPositionData.VisitorsCount != null && scannedPositionData.TimeSlotStartTime != null && scannedPositionData.TimeSlotEndTime != null)
                        CheckPositionTime((long)scannedPositionData.PositionId, (DateTime)scannedPositionData.TimeSlotStartTime, (DateTime)scannedPositionData.TimeSlotEndTime, (int)scannedPositionData.VisitorsCount, reservationCode);
            }
        }

        /// <summary>
        /// Looks up a four-digit barcode code on the server and time-checks the slot it returns.
        /// </summary>
        async Task RisePositionNotFoundBehavior(string code, CodeReceiptType type)
        {
            try
            {
                var responseString = await Api.Request(x => x.CheckReservationCode(new CheckReservationCodeRequest()
                {
                    Code = code,
                    MonitoringId = AppSettings.MonitoringId,
                    CheckpointId = Frame.Checkpoint.Id,
                    Source = type.ToString()
                }), CancellationToken.None);

                CheckPositionTime(responseString.PositionId, responseString.TimeSlotStart, responseString.TimeSlotEnd, responseString.PositionCount, code);
            }
            catch (InvalidArgumentsException ex)
            {
                // A code rejected by the server plays the error sound, shows a notice with the
                // code, and shows the message built from the exception.
                RiseUnknownCodeBehavior(code);
                var serverMessage = CommonExtensionMethods.HandleErrorCodeException(ex, code);
                ShowServerResponseOnErrorCode(serverMessage);
            }
            catch (Exception e)
            {
                // Any other failure is treated as the server not responding, and it is also
                // reported.
                RiseUnknownCodeBehavior(code);
                var serverMessage = Language.Translate(TranslationKey.Monitoring_ServerIsNotResponding);
                ShowServerResponseOnErrorCode(serverMessage);
                Extentions.AppCenterManager.ReportIfNeededAndContinue(e);
            }
        }

        /// <summary>
        /// Confirming on the in-service page finishes the position's service at this checkpoint;
        /// cancelling only clears the loading indicator.
        /// </summary>
        void AskForFinishServedPosition(IPosition position)
        {
            SignalizationService.PlayInAdvanceSound();
            _view?.ShowCheckInPage(new CheckInPageVM(CheckInType.InService, () => Frame.LoadingIndicator.Exists = false, () => position.FinishService(Frame.Checkpoint.Id), position, Frame.Line));
        }

        void RiseUnknownCodeBehavior(string code)
        {
            SignalizationService.PlayErrorSound();
            var errorMessage = Language.Translate(TranslationKey.Monitoring_NewVisitor_ErrorCode, code);
            // An empty text is passed when the translation yields null.
            _view?.Notify(errorMessage ?? "");
        }

        void ShowServerResponseOnErrorCode(string serverMessage)
        {
            Frame.LoadingIndicator.Exists = false;
            _view?.ShowMessage(serverMessage ?? "");
        }

        void CheckPositionTime(long positionId, DateTime positionStartTime, DateTime positionStopTime, int visitorsCount, string code)
        {
            // Now is expressed on the line's local clock so it can be compared directly with the
            // slot times.
            DateTime serviceTime = DateTime.UtcNow.AddHours(Frame.Line.TimeZoneOffset);
            // Late means the slot ended more than three minutes ago. The minutes are rounded by
            // adding 0.4999 and truncating: 7.6 minutes late shows 8, and 7.5 shows 7.
            if (positionStopTime < serviceTime && serviceTime - positionStopTime > new TimeSpan(0, 3, 0))
            {
                _view?.ShowCheckInPage(new CheckInPageVM(CheckInType.Late,
                    () => Frame.LoadingIndicator.Exists = false,
                    () => RegisterPosition(positionId, code),
                    visitorsCount, positionStartTime.ToString("HH:mm") + " - " + positionStopTime.ToString("HH:mm"),
                    code, minutes: (int)((serviceTime - positionStopTime).TotalMinutes + 0.4999)));
                return;

            }
            // Early needs the slot to start more than three minutes ahead and also more than
            // MinTimeToFreePlaceAfterEarlyAcceptance seconds ahead. With 10 minutes to go and a
            // setting of 300, the Early page appears; with 900, the position is registered at
            // once.
            if (positionStartTime > serviceTime && positionStartTime - serviceTime > new TimeSpan(0, 3, 0))
            {
                if (positionStartTime - serviceTime > new TimeSpan(0, 0, Frame.Line.MinTimeToFreePlaceAfterEarlyAcceptance))
                {
                    _view?.ShowCheckInPage(new CheckInPageVM(CheckInType.Early,
                        () => Frame.LoadingIndicator.Exists = false,
                        () => RegisterPosition(positionId, code),
                        visitorsCount, positionStartTime.ToString("HH:mm") + " - " + positionStopTime.ToString("HH:mm"),
                        code, minutes: (int)((positionStartTime - serviceTime).TotalMinutes + 0.4999)));
                    return;
                }
            }
            // When the position is within tolerance, or early by less than the threshold, it is
            // registered immediately.
            RegisterPosition(positionId, code);
            SignalizationService.PlayOnTimeSound(1);
            SignalizationService.Vibrate(1);
        }

        /// <summary>
        /// Applies the same rules as the overload above to a known position's postponed call
        /// interval. Both ends of the interval must be non-null, and they are shifted by the line's
        /// offset onto the same clock as the current time.
        /// </summary>
        void CheckPositionTime(IPosition position)
        {
            DateTime serviceTime = DateTime.UtcNow.AddHours(Frame.Line.TimeZoneOffset);
            DateTime beginTime = position.PositionData.PostponedCallIntervalBegin.Value.AddHours(Frame.Line.TimeZoneOffset);
            DateTime endTime = position.PositionData.PostponedCallIntervalEnd.Value.AddHours(Frame.Line.TimeZoneOffset);
            if (endTime < serviceTime && serviceTime - endTime > new TimeSpan(0, 3, 0))
            {
                _view?.ShowCheckInPage(new CheckInPageVM(CheckInType.Late,
                    () => Frame.LoadingIndicator.Exists = false,
                    () => RegisterPosition(position),
                    position, Frame.Line, minutes: (int)((serviceTime - endTime).TotalMinutes + 0.4999)));
                return;
            }
                
            if (beginTime > serviceTime && beginTime - serviceTime > new TimeSpan(0, 3, 0))
            {
                if (beginTime - serviceTime > new TimeSpan(0, 0, Frame.Line.MinTimeToFreePlaceAfterEarlyAcceptance))
                {
                    _view?.ShowCheckInPage(new CheckInPageVM(CheckInType.Early,
                        () => Frame.LoadingIndicator.Exists = false,
                        () => RegisterPosition(position),
                        position, Frame.Line, minutes: (int)((beginTime - serviceTime).TotalMinutes + 0.4999)));
                    return;
                }
            }

            RegisterPosition(position);
            SignalizationService.PlayOnTimeSound(1);
            SignalizationService.Vibrate(1);
        }

        void RegisterPosition(IPosition position)
        {
            // Registers the position at this checkpoint and marks its reservation code as the last
            // added.
            position.RegisterPosition(Frame.Checkpoint.Id);
            Application.ChangeLastAddedPosition(position.PositionData.ReservationCode);
            Frame.LoadingIndicator.Exists = false;
        }

        void RegisterPosition(long positionId, string code)
        {
            // Line.Id is held as a string and parsed here; long.Parse throws if it is not a plain
            // integer.
            Application.RegisterPosition(positionId, code, Frame.Checkpoint.Id, long.Parse(Frame.Line.Id));
            Application.ChangeLastAddedPosition(code);
            Frame.LoadingIndicator.Exists = false;
        }

        /// <summary>
        /// Limits matching to positions on this line, with the line ids compared as strings, that
        /// are assigned to this checkpoint.
        /// </summary>
        List<IPosition> GetPositions() => Application.Positions.Where(x => x.PositionData.LineId.ToString() == Frame.Line.Id && x.PositionData.CheckoutId == Frame.Checkpoint.Id).ToList();
    }
}
