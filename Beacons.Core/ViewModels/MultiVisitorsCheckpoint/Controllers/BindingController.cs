/*
 * Runs a monitoring page for one checkpoint that admits groups of visitors and shows who is
 * inside. It keeps the visitor list and the occupied, free and waiting counters in step with
 * application events. Visitors are admitted through an NFC read loop, barcode or QR scans, or a
 * manual entry page. Codes found among local positions are checked against their time slot
 * directly, and other codes are looked up on the server through CheckReservationCode. Both routes
 * end in a CheckPositionTime overload, which either registers the visitor at once or opens an
 * early or late check-in page whose continue action registers it. Bind subscribes to events and
 * seeds the page, and Unbind detaches the events and clears _view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Beacons.Core.Extentions;
using Beacons.Core.Extensions;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using Beacons.Core.ViewModels.CheckInPage;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Beacons.Core.ViewModels.VisitorInfoPage;
using EnCore.Presentation;
using Newtonsoft.Json;
using EnCore.Timer;
using ZalveLix.SyncApi.Management;
using ConnectionBase;
using MainTimer = EnCore.Timer.Main;

namespace Beacons.Core.ViewModels.MultiVisitorsCheckpoint.Controllers
{
    /// <summary>
    /// Frame is the page view model, and its Checkpoint and Line scope every position lookup, time
    /// comparison and registration below.
    /// </summary>
    public class BindingController : EnCore.Presentation.BindingController<IMultiVisitorsCheckpointPageView, MultiVisitorsCheckpointPageVM>
    {
        /// <summary>
        /// Copied from View in Bind and set to null in Unbind, so the NFC continuation stops and
        /// the ?. calls do nothing once the page is gone.
        /// </summary>
        private IMultiVisitorsCheckpointPageView _view;
        /// <summary>
        /// The same rule key disables the stop button in StopService and then re-enables it.
        /// </summary>
        private readonly string _rule = "REQUEST_IN_PROGRESS_RULE";
        CultureInfo provider = CultureInfo.InvariantCulture;
        /// <summary>
        /// Holds the time of the latest scan callback, which OnScanCompleted uses to drop scans
        /// that arrive within 4 seconds of the previous one.
        /// </summary>
        DateTime _lastBarcodeScanningTime;
        /// <summary>
        /// The application line whose LineData.Id matches the checkpoint's LineId, or null when no
        /// current line matches.
        /// </summary>
        private ILine _currentLine;

        protected override void Bind()
        {
            _view = View;
            // Starting 4 seconds back lets the first scan after binding pass the "more than 4
            // seconds" test in OnScanCompleted.
            _lastBarcodeScanningTime = DateTime.Now.AddSeconds(-4);

            // Unbind sets this back to false.
            Application.IgnoreNetworkState = true;
            Application.PositionsUpdated += OnPositionsUpdated;
            // Each handler is called once right after it is subscribed, so the page shows current
            // data before the first event arrives.
            OnPositionsUpdated();

            Application.CurrentShop.PositionChanged += CurrentShopPositionChanged;

            Application.CurrentCheckpointsUpdated += OnCheckpointsChanged;
            OnCheckpointsChanged();

            Frame.Visitors.GetItemCategory = GetItemCategory;
            Frame.Visitors.ItemClick = OnVisitorItemClick;
            SubscribeOnPropertyChanged(Application.CurrentShop, nameof(Application.CurrentShop.LastAddedCode), OnLastAddedCodeChanged);
            OnLastAddedCodeChanged();

            Frame.AddVisitorButton.Execute = AddVisitor;
            // Confirming runs StopService, and cancelling runs an empty action.
            Frame.StopServiceButton.Execute = () => _view.ShowConfirmation(new ConfirmationPageVM(TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion, new string[0], StopService, () => {
            }));

            Frame.OnBarcodeScanned = OnScanCompleted;
            // Starts the NFC loop, which restarts itself after every read until the page is
            // unbound.
            ScanNfcCard();
 
            _currentLine = Application.CurrentLines.FirstOrDefault(x => x.LineData.Id == Frame.Checkpoint.LineId);
            if (_currentLine != null)
            {
                // The property subscription is made only when a line was found, while
                // OnLineChanged still runs once and does nothing for a null line.
                SubscribeOnPropertyChanged(_currentLine, nameof(_currentLine.LineData), OnLineChanged);
            }
            OnLineChanged();
        }

        /// <summary>
        /// Shows the "line fully booked" error at most once per line per calendar day. The record
        /// is a JSON dictionary from line id to the last time the error was shown, kept in
        /// AppSettings.FullLineShownMessages. For example, if line "7" showed the error at 09:00
        /// today, a later call returns early, and tomorrow the entry is overwritten and the error
        /// shown again.
        /// </summary>
        private void OnLineChanged()
        {
            if (_currentLine != null && !_currentLine.LineData.HasFreeTimeSlots)
            {
                Dictionary<string, DateTime> shownFullLinesMessages; 
                var fullLineShownMessages = AppSettings.FullLineShownMessages;
                if (fullLineShownMessages != null)
                {
                    shownFullLinesMessages = JsonConvert.DeserializeObject<Dictionary<string, DateTime>>(AppSettings.FullLineShownMessages);
                    if (shownFullLinesMessages.ContainsKey(_currentLine.LineData.Id))
                    {
                        var shownTime = shownFullLinesMessages[_currentLine.LineData.Id];
                        if (shownTime.Date == DateTime.Now.Date)
                            return;
                    }
                    // The stored time is updated here and saved at the end, after the error is
                    // shown.
                    shownFullLinesMessages[_currentLine.LineData.Id] = DateTime.Now;
                }
                else
                {
                    shownFullLinesMessages = new Dictionary<string, DateTime>();
                    shownFullLinesMessages.Add(_currentLine.LineData.Id, DateTime.Now);
                }

                Frame.ShowError(Language.Translate(TranslationKey.LineIsFullyBooked));
                AppSettings.FullLineShownMessages = JsonConvert.SerializeObject(shownFullLinesMessages);
            }
        }

        private void ScanNfcCard()
        {
            // The continuation runs on the captured synchronization context so that it can touch
            // the page.
            _view.ScanNfcCard().ContinueWith(async (task) =>
            {
                if (_view == null)
                    return;
                // A cancelled or faulted read is not reported and simply restarts the wait for the
                // next tag.
                if (task.IsCanceled || task.IsFaulted)
                {
                    ScanNfcCard();
                    return;
                }
                var nfcTagId = task.Result;
                // Among positions carrying this tag, the one with the earliest interval begin is
                // chosen. A null begin sorts before any date, so such a position wins and then
                // falls through to the server lookup below.
                var position = GetPositions()
                    .FindAll(x => x.PositionData.NfcTagId == nfcTagId)
                    .OrderBy(x => x.PositionData.PostponedCallIntervalBegin)
                    .FirstOrDefault();
                if (position != null)
                {
                    // Only positions with both interval ends are handled locally. Unknown tags and
                    // positions without a full interval are sent to the server with the tag id as
                    // the code.
                    if (position.PositionData.PostponedCallIntervalBegin.HasValue &&
                    position.PositionData.PostponedCallIntervalEnd.HasValue)
                    {
                        if (position.PositionData.PositionState == PositionState.ServiceStarted)
                        {
                            RisePositionAlreadyInServiceBehavior();
                        }
                        else
                        {
                            CheckPositionTime(position);
                        }
                        // Returns after restarting so that the restart at the end is not run as
                        // well, giving exactly one new read per result.
                        ScanNfcCard();
                        return;
                    }
                }
                await RisePositionNotFoundBehavior(nfcTagId, CodeReceiptType.NFC);
                ScanNfcCard();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Applies a single position change to the visitor list and the occupied counter. A
        /// position that starts service and is not yet listed is added, and its persons are added
        /// to the count. A listed position that left service is removed, and its persons are
        /// subtracted. A listed position still in service leads to a recount over the whole list.
        /// For example, a count of "5" plus a 3-person group starting service becomes "8". If the
        /// displayed text is not a number, the catch leaves the text as it is.
        /// </summary>
        void CurrentShopPositionChanged(IPosition position)
        {
            // Matches by PositionId over a copy of the current data source.
            var visitor = new ObservableCollection<VisitorItemVM>(Frame.Visitors.DataSource).FirstOrDefault(x => x.Position.PositionData.PositionId == position.PositionData.PositionId);
            
            if(visitor == null && position.PositionData.PositionState == PositionState.ServiceStarted)
            {
                Frame.Visitors.DataSource.Add(new VisitorItemVM(position, Frame.Line));

                try
                {
                    var occupied = Convert.ToInt32(Frame.OccupiedPlacesNumber.Text);
                    occupied += position.PositionData.RegisteredPersonsQuantity;

                    // The new total is computed now and captured, and only the text assignment is
                    // deferred through MainTimer.
                    MainTimer.SheduleAction(() =>
                    {
                        Frame.OccupiedPlacesNumber.Text = occupied.ToString();
                    });
                }
                catch(Exception)
                {
                }
            }

            if (visitor != null && position.PositionData.PositionState != PositionState.ServiceStarted)
            {
                Frame.Visitors.DataSource.Remove(visitor);      
                
                try
                {
                    var occupied = Convert.ToInt32(Frame.OccupiedPlacesNumber.Text);
                    occupied -= position.PositionData.RegisteredPersonsQuantity;

                    MainTimer.SheduleAction(() =>
                    {
                        Frame.OccupiedPlacesNumber.Text = occupied.ToString();
                    });
                }
                catch(Exception)
                {
                }
            }
            else if(visitor != null)
            {
                // Recounting the whole list covers a change in RegisteredPersonsQuantity of a
                // position that is already listed.
                var occupied = 0;
                foreach (var item in Frame.Visitors.DataSource)
                {
                    occupied += item.Position.PositionData.RegisteredPersonsQuantity;
                }

                MainTimer.SheduleAction(() =>
                {
                    Frame.OccupiedPlacesNumber.Text = occupied.ToString();
                });
            }
        }

        private string GetItemCategory(VisitorItemVM item)
        {
            // The visitor whose reservation code equals the shop's LastAddedCode gets its own
            // section header, and all others share the generic one.
            if (item.Position.PositionData.ReservationCode == Application.CurrentShop.LastAddedCode)
                return Language.Translate(TranslationKey.Monitoring_MultiVisitorsCheckpoint_LastAddedVisitor);
            return Language.Translate(TranslationKey.Monitoring_MultiVisitorsCheckpoint_Visitors);
        }

        /// <summary>
        /// Rebuilds the list, which already puts the last-added position first. It then flags that
        /// item with IsLastAdded and moves it to index 0.
        /// </summary>
        void OnLastAddedCodeChanged()
        {            
            OnPositionsUpdated();
            var lastAddedVisitor = Frame.Visitors.DataSource.FirstOrDefault(x => x.Position.PositionData.ReservationCode == Application.CurrentShop.LastAddedCode);
            if (lastAddedVisitor != null)
            {
                lastAddedVisitor.IsLastAdded.Exists = true;

                Frame.Visitors.DataSource.Remove(lastAddedVisitor);
                Frame.Visitors.DataSource.Insert(0, lastAddedVisitor);
            }
        }

        /// <summary>
        /// Replaces Frame.Checkpoint with the fresh copy that has the same id. When a time slot is
        /// running, the status text shows LastEndServiceTime if set, otherwise
        /// CurrentTimeSlotStartTime, as HH:mm. For example, a slot start of 10:00 and a last end of
        /// 10:45 give "10:45".
        /// </summary>
        void OnCheckpointsChanged()
        {
            if (Application.CurrentCheckpoints == null)
                return;
            var checkpoint = Application.CurrentCheckpoints.FirstOrDefault(x => x.CheckpointData.Id == Frame.Checkpoint.Id);

            if (checkpoint != null)
            {
                Frame.Checkpoint = checkpoint.CheckpointData;

                if (Frame.Checkpoint.CurrentTimeSlotStartTime != null)
                {
                    var startSlotTime = 
                        ((Frame.Checkpoint.LastEndServiceTime == null)
                        ? Frame.Checkpoint.CurrentTimeSlotStartTime
                        : Frame.Checkpoint.LastEndServiceTime).Value;
                    Frame.StatusText.Parameter = startSlotTime.ToString("HH:mm");
                }
            }
        }

        void OnVisitorItemClick(VisitorItemVM itemVM)
        {
            _view?.OpenVisitorInfoPage(new VisitorInfoPageVM(Frame.Checkpoint, Frame.Line, itemVM.Position));
        }

        /// <summary>
        /// Replaces the whole visitor data source with in-service positions of this line and
        /// checkpoint. The last-added position goes first, and the rest follow in their original
        /// order, with the last-added one skipped by PositionId so it is not listed twice.
        /// </summary>
        void OnPositionsUpdated()
        {
            var positions = GetPositions();
            if (positions == null)
                return;
            // The counters are refreshed from the full position list, including positions not in
            // service, before the list is filtered.
            UpdateOccupiedAndFree (positions);

            var positionsInService =
                new List<IPosition>(positions)
                .Where(x => x.PositionData.PositionState == PositionState.ServiceStarted)
                .ToList();

            var dataSource = new ObservableCollection<VisitorItemVM>();

            var lastAddedPosition = positionsInService.FirstOrDefault(x => x.PositionData.ReservationCode == Application.CurrentShop.LastAddedCode);
            if (lastAddedPosition != null)
            {
                dataSource.Add(new VisitorItemVM(lastAddedPosition, Frame.Line));
            }

            positionsInService.ForEach(x =>
            {
                if (lastAddedPosition == null || (lastAddedPosition!=null && x.PositionData.PositionId!=lastAddedPosition.PositionData.PositionId))
                    dataSource.Add(new VisitorItemVM(x, Frame.Line));
            });

            Frame.Visitors.DataSource = dataSource;
        }

        /// <summary>
        /// Occupied is the person count of positions in service. Waiting counts persons of other
        /// positions whose interval end lies within 10 minutes before or after now. Free is
        /// capacity minus both, floored at 0, so capacity 20 with 12 occupied and 10 waiting shows
        /// 0 free. An end exactly equal to now, or a missing end, adds nothing to waiting.
        /// </summary>
        void UpdateOccupiedAndFree(List<IPosition> positions)
        {
            var inServicePositions = positions.Where(x => x.PositionData.PositionState == PositionState.ServiceStarted);
            var waitingPositions = positions.Where(x => x.PositionData.PositionState != PositionState.ServiceStarted);
            
            var occupied = 0;
            foreach (var position in inServicePositions)
            {
                occupied += position.PositionData.RegisteredPersonsQuantity;
            }

            var waiting = 0;
            // UTC plus the line's TimeZoneOffset hours gives line time, and interval ends are
            // shifted by the same offset so both sides compare in line time.
            var currentTime = DateTime.UtcNow.AddHours(Frame.Line.TimeZoneOffset);
            foreach (var position in waitingPositions)
            {
                DateTime? endTime = position.PositionData.PostponedCallIntervalEnd?.AddHours(Frame.Line.TimeZoneOffset);
                if (endTime != null && endTime.HasValue)
                    if (currentTime - endTime.Value > TimeSpan.FromSeconds(0) && currentTime - endTime.Value <= TimeSpan.FromMinutes(10) ||
                    endTime.Value - currentTime > TimeSpan.FromSeconds(0) && endTime.Value - currentTime <= TimeSpan.FromMinutes(10))
                    {
                        waiting += position.PositionData.RegisteredPersonsQuantity;
                    }
            }

            var free = Math.Max(0, Frame.Checkpoint.Capacity - occupied - waiting);

            MainTimer.SheduleAction(() =>
            {
                Frame.OccupiedPlacesNumber.Text = occupied.ToString();
                Frame.FreePlacesNumber.Text = free.ToString();
                Frame.WaitingPlacesNumber.Text = waiting.ToString();
            });
        }

        void AddVisitor()
        {
            // Gives the entry page this controller's CheckPositionTime and OnScanCompleted as
            // callbacks, so entered codes go through the same checks as scanned ones.
            _view?.OpenAddVisitorPage(new EnterVisitorCodePageVM(Frame.Line, Frame.Checkpoint, CheckPositionTime, CheckPositionTime, OnScanCompleted));
        }

        /// <summary>
        /// Disables the stop button and shows the loader while FinishService runs. An exception
        /// from it is caught, so the button, the loader and the too-long-interval indicator are
        /// still reset.
        /// </summary>
        void StopService()
        {
            Frame.StopServiceLoadingIndicator.Exists = true;
            Frame.StopServiceButton.ShowButDisable(_rule);

            try
            {
                Application.FinishService(Frame.Checkpoint.Id);
            }
            catch(Exception )
            {
            }

            Frame.StopServiceButton.ShowAndEnable(_rule);
            Frame.StopServiceLoadingIndicator.Exists = false;
            Frame.TooLongIntervalIndicator.Exists = false;
        }

        /// <summary>
        /// Any scan within 4 seconds of the previous callback is ignored. Because the timestamp is
        /// refreshed even for ignored scans, repeated scans keep being dropped until a 4-second
        /// gap. The reservation code is the first four characters. For example, "12345678" gives
        /// code "1234", and being shorter than 9 it is treated as a barcode, while results of 9 or
        /// more characters are treated as QR strings.
        /// </summary>
        void OnScanCompleted(string result)
        {
            if ((DateTime.Now - _lastBarcodeScanningTime).TotalSeconds > 4)
            {
                // The loader is shown here and hidden by whichever admission, message or cancel
                // path follows.
                Frame.LoadingIndicator.Exists = true;
                var reservationCode = result.Length < 4 ? result : result.Substring(0, 4);
                var orders = GetPositions().FindAll(x => x.PositionData.ReservationCode == reservationCode);
                // When several local positions share the code, a barcode picks the one with the
                // latest interval begin, and a QR string is resolved by the server. The duplicate
                // is reported in both cases.
                if (orders.Count > 1)
                {
                    if (result.Length < 9)
                    {
                        var lastOrderToBefinished = orders.OrderBy(x => x.PositionData.PostponedCallIntervalBegin).LastOrDefault();
                        if (lastOrderToBefinished.PositionData.PostponedCallIntervalBegin.HasValue && lastOrderToBefinished.PositionData.PostponedCallIntervalEnd.HasValue)
                            CheckPositionTime(lastOrderToBefinished);
                        else
                            HandleBarcodeScanResult(result).OnContinue(() => { });
                    }
                    else
                    {
                        HandleQrCodeScanResult(result, reservationCode).OnContinue(() => { });
                    }
                    AppCenterManager.ReportIfNeededAndContinue(new ManyPositionsPerCodeException(reservationCode, orders.Count), details: $"Reservation code: {reservationCode}; Positions number: {orders.Count}");
                }
                else if (orders.FirstOrDefault(x => x.PositionData.ReservationCode == reservationCode && x.PositionData.PositionState == PositionState.ServiceStarted) != null)
                {
                    RisePositionAlreadyInServiceBehavior();
                }
                else
                {
                    // A single match with a full interval is checked locally. No match, or a match
                    // without an interval, is decoded from the raw scan instead.
                    var position = orders.FirstOrDefault();
                    if (position != null && position.PositionData.PostponedCallIntervalBegin.HasValue && position.PositionData.PostponedCallIntervalEnd.HasValue)
                    {
                        CheckPositionTime(position);
                    }
                    else
                    {
                        if (result.Length < 9)
                        {
                            HandleBarcodeScanResult(result).OnContinue(() => { });
                        }
                        else
                        {
                            HandleQrCodeScanResult(result, reservationCode).OnContinue(() => { });
                        }
                    }
                }
            }
            _lastBarcodeScanningTime = DateTime.Now;
        }

        async Task HandleBarcodeScanResult(string result)
        {
            // Keeps only the first run of digits. The last two digits are dropped, and the
            // remaining four digits form the code. For example, "ab123456" becomes "123456" and
            // then "1234", which is looked up. A result without digits becomes empty and fails the
            // length check.
            result = Regex.Match(result, @"\d+").Value;
            if (result.Length < 2)
            {
                AppCenterManager.ReportIfNeededAndContinue(
                    new Exception($"{result} code received from the scanner on MultiVisitorsCheckpointPage")
                    );
                Frame.LoadingIndicator.Exists = false;
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_IncorrectCodeFromScanner));
                return;
            }
            var code = result.Substring(0, result.Length - 2);
            // A remainder that is not 4 digits long, such as "123" from "12345", is reported and
            // shows an error, then the manual entry page opens.
            if (code.Length == 4)
            {
                await RisePositionNotFoundBehavior(code, CodeReceiptType.Scan);
            }
            else
            {
                AppCenterManager.ReportIfNeededAndContinue(
                    new Exception($"{code} code received from the scanner on MultiVisitorsCheckpointPage")
                    );
                Frame.LoadingIndicator.Exists = false;
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_IncorrectCodeFromScanner));
                AddVisitor();
            }
        }

        /// <summary>
        /// Asks the server about the reservation code and, on success, checks the slot it returns.
        /// On any failure it reports the error and tries to parse the QR string locally. It sends
        /// the raw string and any parsed fields to SendErrorQrString, whose own failure is only
        /// reported. It then either shows the server's message for an InvalidArgumentsException,
        /// stops if the string could not be parsed, or admits the visitor from the QR's own data
        /// when all four fields are present.
        /// </summary>
        async Task HandleQrCodeScanResult(string result, string reservationCode)
        {
            try
            {
                var data = await Api.Request(x => x.CheckReservationCode(new CheckReservationCodeRequest
                {
                    Code = reservationCode,
                    MonitoringId = AppSettings.MonitoringId,
                    CheckpointId = Frame.Checkpoint.Id,
                    Source = CodeReceiptType.Scan.ToString()
                }));

                CheckPositionTime(data.PositionId, data.TimeSlotStart, data.TimeSlotEnd, data.PositionCount, reservationCode);
            }
            catch (Exception exception)
            {
                AppCenterManager.ReportIfNeededAndContinue(exception);

                // An empty ScannedPositionData is used when parsing fails, so the error request is
                // still sent with its fields left at their defaults.
                var scannedPositionData = new ScannedPositionData();
                var data = result.Validate();
                if (data == null)
                {
                    Frame.ShowError(Language.Translate(TranslationKey.Monitoring_ComplexReservationCode_InvalidQrCodeFormat, reservationCode));
                }
                else
                    scannedPositionData = data.GetScannedPositionData(Frame.Line.TimeZoneOffset);
                try
                {
                    await Api.Request(x => x.SendErrorQrString(new QrCodeErrorRequest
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
                    AppCenterManager.ReportIfNeededAndContinue(ex);
                }
                if (exception is ConnectionBase.InvalidArgumentsException)
                {
                    var ex = exception as ConnectionBase.InvalidArgumentsException;
                    RiseUnknownCodeBehavior(reservationCode);
                    string serverMessage = ex.HandleErrorCodeException(reservationCode);
                    ShowServerResponseOnErrorCode(serverMessage);
                    return;
                }
                else if (data == null)
                {
                    return;
                }
                else
                {
                    if (scannedPositionData.PositionId.HasValue && scannedPositionData.VisitorsCount.HasValue && scannedPositionData.TimeSlotStartTime.HasValue && scannedPositionData.TimeSlotEndTime.HasValue)
                    {
                        CheckPositionTime(scannedPositionData.PositionId.Value, scannedPositionData.TimeSlotStartTime.Value, scannedPositionData.TimeSlotEndTime.Value, scannedPositionData.VisitorsCount.Value, reservationCode);
                    }
                }
            }
        }

        /// <summary>
        /// Server lookup for a code not found locally, with Source naming how the code was
        /// received. An InvalidArgumentsException yields a message built from it by
        /// HandleErrorCodeException. Any other exception shows a "server not responding" message
        /// and is reported. Both failure paths play the error sound and notify with the code.
        /// </summary>
        async Task RisePositionNotFoundBehavior(string code, CodeReceiptType type)
        {
            try
            {
                var data = await Api.Request(x => x.CheckReservationCode(new CheckReservationCodeRequest
                {
                    Code = code,
                    MonitoringId = AppSettings.MonitoringId,
                    CheckpointId = Frame.Checkpoint.Id,
                    Source = type.ToString()
                }));

                CheckPositionTime(data.PositionId, data.TimeSlotStart, data.TimeSlotEnd, data.PositionCount, code);
                return;
            }
            catch (InvalidArgumentsException e)
            {
                RiseUnknownCodeBehavior(code);
                string serverMessage = e.HandleErrorCodeException(code);
                ShowServerResponseOnErrorCode(serverMessage);
            }
            catch (System.Exception e) //if server not available
            {
                RiseUnknownCodeBehavior(code);
                string serverMessage = Language.Translate(TranslationKey.Monitoring_ServerIsNotResponding);
                ShowServerResponseOnErrorCode(serverMessage);
                AppCenterManager.ReportIfNeededAndContinue(e);
            }
        }

        /// <summary>
        /// Plays the advance sound, hides the loader and shows a message, and no registration
        /// happens.
        /// </summary>
        void RisePositionAlreadyInServiceBehavior()
        {
            SignalizationService.PlayInAdvanceSound();
            Frame.LoadingIndicator.Exists = false;
            var message = Language.Translate(TranslationKey.Monitoring_NewVisitor_AlreadyInService);
            _view?.ShowMessage(message);
        }

        void RiseUnknownCodeBehavior(string code)
        {
            SignalizationService.PlayErrorSound();
            var message = Language.Translate(TranslationKey.Monitoring_NewVisitor_ErrorCode, code);
            // An empty string is shown when the translation is null.
            _view?.Notify(message ?? "");
        }

        /// <summary>
        /// Hides the loader before showing the message, because this ends the admission attempt.
        /// </summary>
        void ShowServerResponseOnErrorCode(string serverMessage)
        {
            Frame.LoadingIndicator.Exists = false;
            _view?.ShowMessage(serverMessage ?? "");
        }

        /// <summary>
        /// Uses times as given, with no offset added, unlike the IPosition overload. If the slot
        /// ended more than 3 minutes ago, a Late page opens. If it starts more than 3 minutes ahead
        /// and more than MinTimeToFreePlaceAfterEarlyAcceptance seconds ahead, an Early page opens.
        /// Otherwise the visitor is registered at once with the on-time sound and vibration. For
        /// example, at 10:20 a slot of 09:00-10:10 opens the Late page with "09:00 - 10:10" and 10
        /// minutes.
        /// </summary>
        void CheckPositionTime(long positionId, DateTime positionStartTime, DateTime positionStopTime, int visitorsCount, string code)
        {
            var currentTime = DateTime.UtcNow.AddHours(Frame.Line.TimeZoneOffset);
            if (positionStopTime < currentTime && currentTime - positionStopTime > new TimeSpan(0, 3, 0))
            {
                _view?.ShowCheckInPage(new CheckInPageVM(
                    CheckInType.Late,
                    onCancel: () => Frame.LoadingIndicator.Exists = false,
                    onContinue: () => RegisterPosition(positionId, code),
                    visitorsCount,
                    $"{positionStartTime.ToString("HH:mm")} - {positionStopTime.ToString("HH:mm")}",
                    code: code,
                    minutes: (int) ( (currentTime - positionStopTime).TotalMinutes + 0.4999 )
                    ));
                return;
            }
            else if (positionStartTime > currentTime && positionStartTime - currentTime > new TimeSpan(0, 3, 0)
                && positionStartTime - currentTime > new TimeSpan(0, 0, Frame.Line.MinTimeToFreePlaceAfterEarlyAcceptance))
            {
                _view?.ShowCheckInPage(new CheckInPageVM(
                    CheckInType.Early,
                    onCancel: () => Frame.LoadingIndicator.Exists = false,
                    onContinue: () => RegisterPosition(positionId, code),
                    visitorsCount,
                    $"{positionStartTime.ToString("HH:mm")} - {positionStopTime.ToString("HH:mm")}",
                    code: code,
                    minutes: (int) ( (positionStartTime - currentTime).TotalMinutes + 0.4999 ) ));
                return;
            }
            RegisterPosition(positionId, code);
            SignalizationService.PlayOnTimeSound(1);
            SignalizationService.Vibrate(1);
        }

        /// <summary>
        /// Same early, late and on-time rules as the overload above, with the interval shifted into
        /// line time. Both interval values must be present, since .Value is read without a check,
        /// and callers in this controller test HasValue first.
        /// </summary>
        void CheckPositionTime(IPosition position)
        {
            var currentTime = DateTime.UtcNow.AddHours(Frame.Line.TimeZoneOffset);
            DateTime timeSlotStart = position.PositionData.PostponedCallIntervalBegin.Value.AddHours(Frame.Line.TimeZoneOffset);
            DateTime timeSlotEnd = position.PositionData.PostponedCallIntervalEnd.Value.AddHours(Frame.Line.TimeZoneOffset);
            if (timeSlotEnd < currentTime && currentTime - timeSlotEnd > new TimeSpan(0, 3, 0))
            {
                _view?.ShowCheckInPage(new CheckInPageVM(
                    CheckInType.Late,
                    onCancel: () => Frame.LoadingIndicator.Exists = false,
                    onContinue: () => RegisterPosition(position),
                    position,
                    Frame.Line,
                    minutes: (int) ( (currentTime - timeSlotEnd).TotalMinutes + 0.4999 )
                    ));
                return;
            }
            else if (timeSlotStart > currentTime && timeSlotStart - currentTime > new TimeSpan(0, 3, 0)
                && timeSlotStart - currentTime > new TimeSpan(0, 0, Frame.Line.MinTimeToFreePlaceAfterEarlyAcceptance))
            {
                _view?.ShowCheckInPage(new CheckInPageVM(
                    CheckInType.Early,
                    onCancel: () => Frame.LoadingIndicator.Exists = false,
                    onContinue: () => RegisterPosition(position),
                    position,
                    Frame.Line,
                    minutes: (int) ( (timeSlotStart - currentTime).TotalMinutes + 0.4999 ) ));
                return;
            }
            RegisterPosition(position);
            SignalizationService.PlayOnTimeSound(1);
            SignalizationService.Vibrate(1);
        }

        /// <summary>
        /// Registers the local position at this checkpoint and marks its code as last added, then
        /// hides the loader.
        /// </summary>
        void RegisterPosition(IPosition position)
        {
            position.RegisterPosition(Frame.Checkpoint.Id);
            Application.ChangeLastAddedPosition(position.PositionData.ReservationCode);

            Frame.LoadingIndicator.Exists = false;
        }

        /// <summary>
        /// Registers by id and code for positions known only from the server. long.Parse throws if
        /// Frame.Line.Id is not numeric.
        /// </summary>
        void RegisterPosition(long positionId, string code)
        {
            Application.RegisterPosition(positionId, code, Frame.Checkpoint.Id, long.Parse(Frame.Line.Id));
            Application.ChangeLastAddedPosition(code);

            Frame.LoadingIndicator.Exists = false;
        }

        List<IPosition> GetPositions()
        {
            // Returns a new list of the positions for this line, compared as strings, and this
            // checkpoint on every call.
            return Application.Positions.Where(x => x.PositionData.LineId.ToString() == Frame.Line.Id && x.PositionData.CheckoutId == Frame.Checkpoint.Id).ToList();
        }

        /// <summary>
        /// Detaches the three event handlers attached in Bind, restores IgnoreNetworkState, and
        /// nulls _view so the pending NFC continuation stops restarting.
        /// </summary>
        protected override void Unbind()
        {
            Application.CurrentShop.PositionChanged -= CurrentShopPositionChanged;
            Application.PositionsUpdated -= OnPositionsUpdated;
            Application.CurrentCheckpointsUpdated -= OnCheckpointsChanged;
            Application.IgnoreNetworkState = false;
            _view = null;

            base.Unbind();
        }

        /// <summary>
        /// Resolved on every access, so the language currently selected is always used.
        /// </summary>
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
        private ISignalizationService SignalizationService => Service<ISignalizationService>.GetInstance();
    }
}
