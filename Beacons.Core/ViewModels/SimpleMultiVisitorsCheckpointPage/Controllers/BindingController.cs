/*
 * Drives a checkpoint screen where visitors are checked in by laser or camera barcode, QR code,
 * NFC tag or manual code entry. Each scan is matched against the locally held positions for this
 * line and checkpoint, or sent to the server with a reservation-code check when no usable local
 * match exists. The result is classed as early, on time or late against the visitor's time slot,
 * which sets the sounds, the visitor panel and whether registration waits for staff to accept.
 * Every result or error screen arms one shared timer that later returns the view to the empty
 * "nobody coming" state, and a new screen cancels the previous timer. NFC reading re-arms itself
 * after every read for as long as the controller is bound.
 */
using Beacons.Core.Extentions;
using Beacons.Core.Extensions;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Beacons.Core.ViewModels.ChatPage;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Beacons.Core.ViewModels._common;
using ConnectionBase;
using EnCore;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using ZalveLix.SyncApi.Management;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using InvalidRequestArgumentsReason = ZalveLix.MobileApi.V2.InvalidRequestArgumentsReason;

namespace Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage.Controllers
{
    public class BindingController : EnCore.Presentation.BindingController<ISimpleMultiVisitorsCheckpointPageView, SimpleMultiVisitorsCheckpointPageVM>
    {
        /// <summary>
        /// Cached copy of the bound view, used from continuations and button callbacks.
        /// </summary>
        private ISimpleMultiVisitorsCheckpointPageView _view;

        /// <summary>
        /// Time of the last accepted barcode scan, used to drop repeat scans that arrive within
        /// four seconds.
        /// </summary>
        private DateTime _lastBarcodeScanningTime;

        private ISignalizationService SignalizationService => Service<ISignalizationService>.GetInstance();

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        /// <summary>
        /// The one pending timer that returns the screen to the empty state; it is disposed and
        /// replaced whenever a new panel is shown, so an older timer cannot clear a newer result
        /// early.
        /// </summary>
        private ITimer _showEmptyScreenTimer;

        private CultureInfo provider = CultureInfo.InvariantCulture;

        protected override void Bind()
        {
            // Starting four seconds in the past means the first scan after binding already passes
            // the "more than 4 seconds" check in OnScanCompleted.
            _lastBarcodeScanningTime = DateTime.Now.AddSeconds(-4);

            _view = View;

            // Network state is ignored only while this screen is bound; Unbind sets it back to
            // false.
            Application.IgnoreNetworkState = true;

            Frame.SearchVisitorButton.Execute = ShowAddVisitorPage;
            Frame.StopServiceButton.Execute = ShowStopServiceDialog;

            Frame.OnBarcodeScannedByCamera = OnBarcodeScannedByCamera;
            Frame.OnBarcodeScannedByLaser = OnBarcodeScannedByLaser;
            Frame.ClickOutside = OnClickOutside;

            // Starts the self-repeating NFC read loop.
            ScanNfcCard();
        }

        private void OnBarcodeScannedByLaser(string obj)
        {
            // Records which scanner produced the code and whether continuous scanning is on, then
            // runs the same handling as camera scans.
            Analytics.TrackEvent(nameof(OnBarcodeScannedByLaser), new Dictionary<string, string>()
            {
                { "ContiniousScan", Frame.ContiniousScanIsEnabled.Exists.ToString()}
            });

            OnScanCompleted(obj);
        }

        private void OnBarcodeScannedByCamera(string obj)
        {
            Analytics.TrackEvent(nameof(OnBarcodeScannedByCamera), new Dictionary<string, string>()
            {
                { "ContiniousScan", Frame.ContiniousScanIsEnabled.Exists.ToString()}
            });

            OnScanCompleted(obj);
        }

        private void OnClickOutside()
        {
            ShowEmptyScreen();
        }

        /// <summary>
        /// Waits for one NFC read, handles it on the captured synchronization context, and calls
        /// itself again on every path (cancel, fault, match or no match), so reading continues
        /// without an outer loop.
        /// </summary>
        private void ScanNfcCard()
        {
            _view.ScanNfcCard().ContinueWith(async (task) =>
            {
                // A cancelled or failed read yields no tag id, so reading simply restarts.
                if (task.IsCanceled || task.IsFaulted)
                {
                    ScanNfcCard();
                    return;
                }

                string nfcTagId = task.Result;

                // Among local positions with this tag, the one with the earliest interval begin is
                // taken; positions with no begin sort before any dated one.
                var position = GetPositions()
                    .FindAll(x => x.PositionData.NfcTagId == nfcTagId)
                    .OrderBy(x => x.PositionData.PostponedCallIntervalBegin)
                    .FirstOrDefault();

                if (position != null)
                {
                    // Only positions with both interval bounds are handled locally; anything else
                    // falls through to the server check below.
                    if (position.PositionData.PostponedCallIntervalBegin != null && position.PositionData.PostponedCallIntervalEnd != null)
                    {
                        if (position.PositionData.PositionState == PositionState.ServiceStarted)
                        {
                            // The service start time is shifted by the line's time zone offset for
                            // display; with no start time the message gets an empty time.
                            var timeStr = position.PositionData.ServiceStartedTime == null ? string.Empty : position.PositionData.ServiceStartedTime.Value.AddHours(Frame.Line.TimeZoneOffset).ToString("HH:mm:ss");

                            // Passing true shows the "already scanned" variant of the error panel.
                            ShowErrorScreen(nfcTagId, Language.Translate(TranslationKey.Monitoring_PositionWasServiced, position.PositionData.ReservationCode, timeStr), true);

                            ScanNfcCard();

                            return;
                        }

                        OnPositionAdded(position);

                        ScanNfcCard();

                        return;
                    }
                }

                // No usable local match, so the tag id is checked with the server as an
                // NFC-sourced code.
                await RisePositionNotFoundBehavior(nfcTagId, CodeReceiptType.NFC);

                ScanNfcCard();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ShowAddVisitorPage()
        {
            // The manual entry page receives both OnPositionAdded overloads (chosen by delegate
            // type) and OnScanCompleted, so its results flow back through the same paths as scans.
            _view?.OpenAddVisitorPage(new EnterVisitorCodePageVM(Frame.Line, Frame.Checkpoint, OnPositionAdded, OnPositionAdded, OnScanCompleted));
        }

        private void ShowStopServiceDialog()
        {
            var title = TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion;
            // On accept, finishing service for the checkpoint is attempted and any exception is
            // swallowed, so the screen is cleared to empty either way.
            Action acceptAction = () =>
            {
                try
                {
                    Application.FinishService(Frame.Checkpoint.Id);
                }
                catch (Exception)
                {
                }

                ShowEmptyScreen();
            };
            Action declineAction = () => { };
            // The confirmation gets no extra text lines and a decline action that does nothing.
            _view.ShowConfirmation(new ConfirmationPageVM(title, new string[0], acceptAction, declineAction));
        }

        /// <summary>
        /// Shared entry for laser, camera and manual codes: debounces, then decides between local
        /// lookup, barcode server check and QR decoding.
        /// </summary>
        private void OnScanCompleted(string result)
        {
            // Scans closer than four seconds apart are dropped without updating the timestamp;
            // e.g. scans at 0 s, 3 s and 5 s: the 3 s one is ignored and the 5 s one is accepted.
            if ((DateTime.Now - _lastBarcodeScanningTime).TotalSeconds > 4)
            {
                _lastBarcodeScanningTime = DateTime.Now;
            }
            else
            {
                Analytics.TrackEvent("OnScanCompleted Seconds < 4");

                return;
            }

            try
            {
                // Turned off later by whichever panel or error screen ends the flow, or by the
                // catch block below.
                Frame.LoadingIndicator.Exists = true;

                // The first four characters are the reservation code; a result shorter than four
                // characters throws here and ends in the catch block.
                var reservationCode = result.Substring(0, 4);

                var positions = GetPositions().FindAll(x => x.PositionData.ReservationCode == reservationCode);

                // Several local positions share this reservation code.
                if (positions.Count > 1)
                {
                    // Codes shorter than nine characters are treated as barcodes, longer ones as
                    // QR strings.
                    if (result.Length < 9)
                    {
                        // Picks the position with the latest interval begin; positions without a
                        // begin sort first, so a dated one wins if any exists.
                        var position = positions.OrderBy(x => x.PositionData.PostponedCallIntervalBegin).LastOrDefault();

                        HandleFindLocallyPosition(position);
                    }
                    else
                    {
                        // The QR handling task is started but not awaited; OnContinue is given an
                        // empty continuation.
                        HandleQrCodeScanResult(result, reservationCode).OnContinue(() => { });
                    }

                    // The duplicate-code situation is reported with the code and count while
                    // processing continues.
                    new ManyPositionsPerCodeException(reservationCode, positions.Count).ReportIfNeededAndContinue(details: $"Reservation code: {reservationCode}; Positions number: {positions.Count}");
                }
                else
                {
                    var position = positions.FirstOrDefault();

                    // A single local match is used directly when the line does not support the
                    // "Appointment today" type, or when the position has both interval bounds;
                    // otherwise the code goes to the server.
                    if (position != null && (
                        !Frame.Line.SupportedLineTypes.Contains("Appointment today") ||
                        (position.PositionData.PostponedCallIntervalBegin != null && position.PositionData.PostponedCallIntervalEnd != null)
                        ))
                    {
                        // Found locally, so no barcode or QR handling follows.
                        HandleFindLocallyPosition(position);

                        return;
                    }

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
            catch (Exception ex)
            {
                ex.ReportIfNeededAndContinue();

                Frame.LoadingIndicator.Exists = false;
            }
        }

        /// <summary>
        /// A position whose service already started gets the "already scanned" error with its start
        /// time; any other position goes on to time classification.
        /// </summary>
        private void HandleFindLocallyPosition(IPosition position)
        {
            if (position.PositionData.PositionState == PositionState.ServiceStarted)
            {
                // Unlike the NFC path, the start time is formatted without the line's time zone
                // offset.
                var timeStr = position.PositionData.ServiceStartedTime == null ? string.Empty : position.PositionData.ServiceStartedTime.Value.ToString("HH:mm:ss");

                ShowErrorScreen(position.PositionData.ReservationCode, Language.Translate(TranslationKey.Monitoring_PositionWasServiced, position.PositionData.ReservationCode, timeStr), true);

                return;
            }

            OnPositionAdded(position);
        }

        /// <summary>
        /// Extracts the first run of digits and drops its last two before asking the server; e.g.
        /// "123456" becomes "1234". Match.Value is empty, not null, when there are no digits.
        /// </summary>
        private async Task HandleBarcodeScanResult(string result)
        {
            result = Regex.Match(result, @"\d+").Value;

            if (result != null && result.Length > 1)
            {
                var reservationCode = result.Substring(0, result.Length - 2);

                // A code left empty by a two-digit result still goes to the server check.
                await RisePositionNotFoundBehavior(reservationCode, CodeReceiptType.Scan);
            }
            else
            {
                // With fewer than two digits the scan is reported and an incorrect-code message is
                // shown instead of a server check.
                new Exception(result + " code received from the scanner on SimpleMultiVisitorsCheckpointPage").ReportIfNeededAndContinue();
                Frame.LoadingIndicator.Exists = false;
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_IncorrectCodeFromScanner));
            }
        }

        private async Task HandleQrCodeScanResult(string result, string reservationCode)
        {
            // Decodes the QR string, sends it to the server together with the decoded fields, then
            // checks the visitor in from the decoded data.
            ScannedPositionData scannedPositionData = null;

            new Exception("test").ReportIfNeededAndContinue(details: $"QrString={result}");

            scannedPositionData = new ScannedPositionData();

            // Validate returns the decoded bytes, or null for a string that fails validation.
            var byteData = result.Validate();

            if (byteData == null)
            {
                // On failed validation the error screen is shown, but the request below still
                // runs, carrying the fields of an empty ScannedPositionData.
                ShowErrorScreen(reservationCode);
            }
            else
            {
                // Decoded time slot values are adjusted by the line's time zone offset inside
                // GetScannedPositionData.
                scannedPositionData = byteData.GetScannedPositionData(Frame.Line.TimeZoneOffset);
            }

            try
            {
                // This request is sent for each QR string handled here, valid or not; failures are
                // reported and do not stop the check-in.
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
                ex.ReportIfNeededAndContinue();
            }

            // Nothing more to do after a failed validation; the error screen is already up.
            if (byteData == null)
            {
                return;
            }

            // Without a position id or visitor count nothing is shown and the loading indicator
            // stays as it was.
            if (scannedPositionData.PositionId != null && scannedPositionData.VisitorsCount != null)
            {
                // A position with no complete time slot is registered at once, without early or
                // late classification.
                if (scannedPositionData.TimeSlotStartTime == null || scannedPositionData.TimeSlotEndTime == null)
                {
                    OnPostitionWithoutTimeSlotAdded(scannedPositionData.PositionId.Value, scannedPositionData.VisitorsCount.Value, reservationCode);

                    return;
                }

                OnPositionAdded(scannedPositionData.PositionId.Value, scannedPositionData.TimeSlotStartTime.Value, scannedPositionData.TimeSlotEndTime.Value, scannedPositionData.VisitorsCount.Value, reservationCode);
            }
        }

        /// <summary>
        /// Asks the server to resolve a code that had no usable local match, tagging the request
        /// with its source (scan or NFC) and this monitoring and checkpoint.
        /// </summary>
        private async Task RisePositionNotFoundBehavior(string code, CodeReceiptType type)
        {
            var monitoringId = AppSettings.MonitoringId;
            var checkpointId = Frame.Checkpoint.Id;

            var request = new CheckReservationCodeRequest
            {
                Code = code,
                MonitoringId = monitoringId,
                CheckpointId = checkpointId,
                Source = type.ToString()
            };

            try
            {
                var response = await Api.Request(x => x.CheckReservationCode(request));

                // Server time slot values are passed on as they come and compared with line-local
                // time in OnPositionAdded.
                OnPositionAdded(response.PositionId, response.TimeSlotStart, response.TimeSlotEnd,
                                response.PositionCount, code);
            }
            catch (InvalidArgumentsException ex)
            {
                // Argument errors become a translated message; already-served or service-started
                // reasons switch the panel to its "already scanned" form.
                var message = ex.HandleErrorCodeException(code);
                ShowErrorScreen(code, message,
                                ex.Reason == InvalidRequestArgumentsReason.PositionAlreadyServed ||
                                ex.Reason == InvalidRequestArgumentsReason.PositionServiceStarted);
            }
            catch (Exception ex)
            {
                // Any other failure is reported and shown as the server not responding.
                ex.ReportIfNeededAndContinue();

                var message = Language.Translate(TranslationKey.Monitoring_ServerIsNotResponding);
                ShowErrorScreen(code, message);
            }
        }

        /// <summary>
        /// Registers the position immediately and shows the panel without a time slot, always in
        /// the on-time state.
        /// </summary>
        private void OnPostitionWithoutTimeSlotAdded(long positionId, int visitorsCount, string code)
        {
            Application.RegisterPosition(
                        positionId,
                        code,
                        Frame.Checkpoint.Id,
                        long.Parse(Frame.Line.Id));

            if (Frame.PlaySoundOnEachScan)
                SignalizationService.PlayOnTimeSound();
            SignalizationService.Vibrate(1);

            // The panel is always on-time here, so these buttons stay hidden; the handlers are
            // reset so no callbacks from an earlier visitor remain attached.
            Frame.NewVisitor.AcceptButton.Execute = () =>
            {
                Frame.NewVisitor.AcceptButton.Hide();
                Frame.NewVisitor.DeclineButton.Hide();
                Application.RegisterPosition(
                            positionId,
                            code,
                            Frame.Checkpoint.Id,
                            long.Parse(Frame.Line.Id));
            };
            Frame.NewVisitor.DeclineButton.Execute = () =>
            {
                Frame.NewVisitor.Hide();
                Frame.NobodyComingText.ShowAndEnable();
            };

            UpdateVisitorPanel(code, visitorsCount);

            ShowVisitorPanelScreen();
        }

        /// <summary>
        /// Classifies a server- or QR-supplied time slot against the line's current local time.
        /// Late: more than 3 minutes past the end. Early: start more than 3 minutes away and more
        /// than MinTimeToFreePlaceAfterEarlyAcceptance seconds away. Otherwise on time and
        /// registered immediately.
        /// </summary>
        private void OnPositionAdded(long positionId, DateTime positionStartTime, DateTime positionStopTime, int visitorsCount, string code)
        {
            int? minutes = null;
            var type = CheckInType.OnTime;

            // Current UTC time shifted by the line offset, so it is comparable with slot times in
            // line-local time.
            var currentTime = DateTime.UtcNow.AddHours(Frame.Line.TimeZoneOffset);

            if (positionStopTime < currentTime && currentTime - positionStopTime > new TimeSpan(0, 3, 0))
            {
                // Rounds to the nearest minute with halves rounded down; e.g. 7.6 minutes late
                // gives (int)8.0999 = 8, and exactly 4.5 gives (int)4.9999 = 4.
                minutes = (int)((currentTime - positionStopTime).TotalMinutes + 0.4999);
                type = CheckInType.Late;

                if (Frame.PlaySoundOnEachScan)
                    SignalizationService.PlayLateSound();
                SignalizationService.Vibrate(3);
            }
            else if (positionStartTime > currentTime && positionStartTime - currentTime > new TimeSpan(0, 3, 0) &&
                positionStartTime - currentTime >
                    new TimeSpan(0, 0, Frame.Line
                                           .MinTimeToFreePlaceAfterEarlyAcceptance))
            {
                minutes = (int)((positionStartTime - currentTime).TotalMinutes + 0.4999);
                type = CheckInType.Early;

                if (Frame.PlaySoundOnEachScan)
                    SignalizationService.PlayInAdvanceSound();
                SignalizationService.Vibrate(3);
            }
            else
            {
                type = CheckInType.OnTime;

                // Only on-time visitors are registered here; early and late ones wait for the
                // Accept button.
                Application.RegisterPosition(
                    positionId,
                    code,
                    Frame.Checkpoint.Id,
                    long.Parse(Frame.Line.Id));

                if (Frame.PlaySoundOnEachScan)
                    SignalizationService.PlayOnTimeSound();
                SignalizationService.Vibrate(1);
            }


            // Accept registers the position and hides both buttons; Decline hides the panel and
            // shows the empty-state text without registering.
            Frame.NewVisitor.AcceptButton.Execute = () =>
            {
                Frame.NewVisitor.AcceptButton.Hide();
                Frame.NewVisitor.DeclineButton.Hide();
                Application.RegisterPosition(
                            positionId,
                            code,
                            Frame.Checkpoint.Id,
                            long.Parse(Frame.Line.Id));
            };
            Frame.NewVisitor.DeclineButton.Execute = () =>
            {
                Frame.NewVisitor.Hide();
                Frame.NobodyComingText.ShowAndEnable();
            };

            // The panel must be filled before ShowVisitorPanelScreen, because its timer length
            // depends on whether Accept was enabled.
            UpdateVisitorPanel(positionStartTime, positionStopTime, code, visitorsCount, type, minutes);

            ShowVisitorPanelScreen();
        }

        /// <summary>
        /// Same early, on-time and late rules for a locally held position, using its postponed call
        /// interval (UTC, shifted by the line offset). Without an interval, a positive
        /// WaitingTimeToCall makes it early by that many minutes.
        /// </summary>
        private void OnPositionAdded(IPosition position)
        {
            // A null position (for example from a failed local pick) only clears the loading
            // indicator.
            if (position == null)
            {
                Frame.LoadingIndicator.Exists = false;

                return;
            }

            int? minutes = null;
            var type = CheckInType.OnTime;

            if (position.PositionData.PostponedCallIntervalBegin != null && position.PositionData.PostponedCallIntervalEnd != null)
            {
                var positionStartTime = position.PositionData.PostponedCallIntervalBegin.Value.AddHours(Frame.Line.TimeZoneOffset);
                var positionStopTime = position.PositionData.PostponedCallIntervalEnd.Value.AddHours(Frame.Line.TimeZoneOffset);

                var currentTime = DateTime.UtcNow.AddHours(Frame.Line.TimeZoneOffset);

                if (positionStopTime < currentTime && currentTime - positionStopTime > new TimeSpan(0, 3, 0))
                {
                    minutes = (int)((currentTime - positionStopTime).TotalMinutes + 0.4999);
                    type = CheckInType.Late;

                    if (Frame.PlaySoundOnEachScan)
                        SignalizationService.PlayLateSound();
                    SignalizationService.Vibrate(3);
                }
                else if (positionStartTime > currentTime && positionStartTime - currentTime > new TimeSpan(0, 3, 0) &&
                    positionStartTime - currentTime >
                        new TimeSpan(0, 0, Frame.Line
                                               .MinTimeToFreePlaceAfterEarlyAcceptance))
                {
                    minutes = (int)((positionStartTime - currentTime).TotalMinutes + 0.4999);
                    type = CheckInType.Early;

                    if (Frame.PlaySoundOnEachScan)
                        SignalizationService.PlayInAdvanceSound();
                    SignalizationService.Vibrate(3);
                }
                else
                {
                    type = CheckInType.OnTime;

                    position.RegisterPosition(Frame.Checkpoint.Id);

                    if (Frame.PlaySoundOnEachScan)
                        SignalizationService.PlayOnTimeSound();
                    SignalizationService.Vibrate(1);
                }
            }
            else if (position.PositionData.WaitingTimeToCall > 0)
            {
                minutes = position.PositionData.WaitingTimeToCall;
                type = CheckInType.Early;

                // In the two branches without an interval, sounds play whether or not
                // PlaySoundOnEachScan is set.
                SignalizationService.PlayInAdvanceSound();
                SignalizationService.Vibrate(3);
            }
            else
            {
                type = CheckInType.OnTime;

                position.RegisterPosition(Frame.Checkpoint.Id);

                SignalizationService.PlayOnTimeSound();
                SignalizationService.Vibrate(1);
            }

            Frame.NewVisitor.AcceptButton.Execute = () =>
            {
                Frame.NewVisitor.AcceptButton.Hide();
                Frame.NewVisitor.DeclineButton.Hide();
                position.RegisterPosition(Frame.Checkpoint.Id);
            };
            Frame.NewVisitor.DeclineButton.Execute = () =>
            {
                Frame.NewVisitor.Hide();
                Frame.NobodyComingText.ShowAndEnable();
            };
            // Only locally held positions get a chat action, opened for that position.
            Frame.NewVisitor.ChatButton.Execute = () =>
            {
                _view.ShowChat(new ChatPageVM(position));
            };

            UpdateVisitorPanel(position, type, minutes);

            ShowVisitorPanelScreen();
        }

        /// <summary>
        /// Panel for a visitor without a time slot: count and code shown, time slot and name
        /// hidden, on-time state.
        /// </summary>
        private void UpdateVisitorPanel(string code, int visitorsCount)
        {
            Frame.NewVisitor.PersonsCount.Text = visitorsCount.ToString();
            Frame.NewVisitor.ReservedTimeSlot.Hide();
            Frame.NewVisitor.Code.Text = code;
            Frame.NewVisitor.Name.Hide();

            UpdateVisitorPanelButtons(CheckInType.OnTime);
        }

        /// <summary>
        /// Shows the slot as "HH:mm - HH:mm" in the times given, which callers pass in line-local
        /// time.
        /// </summary>
        private void UpdateVisitorPanel(DateTime positionStartTime, DateTime positionStopTime, string code, int visitorsCount, CheckInType type, int? minutes = null)
        {
            Frame.NewVisitor.PersonsCount.Text = visitorsCount.ToString();
            Frame.NewVisitor.ReservedTimeSlot.Text = positionStartTime.ToString("HH:mm") + " - " + positionStopTime.ToString("HH:mm");
            Frame.NewVisitor.ReservedTimeSlot.ShowAndEnable();
            Frame.NewVisitor.Code.Text = code;
            Frame.NewVisitor.Name.Hide();

            UpdateVisitorPanelButtons(type, minutes);
        }

        private void UpdateVisitorPanel(IPosition position, CheckInType type, int? minutes = null)
        {
            Frame.NewVisitor.UpdateVisitorData(position);

            UpdateVisitorPanelButtons(type, minutes);
        }

        /// <summary>
        /// Sets the indicator, message and buttons for one check-in type. Early and Late read
        /// minutes.Value, so callers must supply minutes for those types, as the OnPositionAdded
        /// branches do.
        /// </summary>
        private void UpdateVisitorPanelButtons(CheckInType type, int? minutes = null)
        {
            switch (type)
            {
                case CheckInType.Early:
                    Frame.NewVisitor.TooLateIconIndicator.Exists = false;
                    Frame.NewVisitor.TooEarlyIndicator.Exists = true;
                    Frame.NewVisitor.OnTimeIndicator.Exists = false;
                    Frame.NewVisitor.TimeMessage.Key = TranslationKey.Monitoring_CheckInPage_MessageToEarly;
                    Frame.NewVisitor.TimeMessage.Parameter = minutes.Value.WaitingTimeDisplayText();

                    Frame.NewVisitor.AcceptButton.ShowAndEnable();
                    Frame.NewVisitor.DeclineButton.ShowAndEnable();

                    break;
                case CheckInType.OnTime:
                    Frame.NewVisitor.TooLateIconIndicator.Exists = false;
                    Frame.NewVisitor.TooEarlyIndicator.Exists = false;
                    Frame.NewVisitor.OnTimeIndicator.Exists = true;
                    Frame.NewVisitor.TimeMessage.Key = TranslationKey.Monitoring_CheckInPage_MessageOnTime;

                    // On-time visitors are already registered, so no accept or decline is offered.
                    Frame.NewVisitor.AcceptButton.Hide();
                    Frame.NewVisitor.DeclineButton.Hide();

                    break;
                case CheckInType.Late:
                    Frame.NewVisitor.TooLateIconIndicator.Exists = true;
                    Frame.NewVisitor.TooEarlyIndicator.Exists = false;
                    Frame.NewVisitor.OnTimeIndicator.Exists = false;
                    Frame.NewVisitor.TimeMessage.Key = TranslationKey.Monitoring_CheckInPage_MessageTooLate;
                    Frame.NewVisitor.TimeMessage.Parameter = minutes.Value.WaitingTimeDisplayText();

                    Frame.NewVisitor.AcceptButton.ShowAndEnable();
                    Frame.NewVisitor.DeclineButton.ShowAndEnable();

                    break;
            }
        }

        /// <summary>
        /// Returns to the idle state; it is also the timer callback, and any exception while hiding
        /// panels is swallowed.
        /// </summary>
        private void ShowEmptyScreen()
        {
            try
            {
                Frame.NewVisitor.Hide();
                Frame.ErrorPanel.Hide();
                Frame.NobodyComingText.ShowAndEnable();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the error panel with the code and an optional server message, then clears to empty
        /// after 15 seconds.
        /// </summary>
        private void ShowErrorScreen(string code, string serverMessage = "", bool inService = false)
        {
            // The previous auto-clear timer is cancelled first so it cannot hide this new error
            // early.
            _showEmptyScreenTimer?.Dispose();

            _showEmptyScreenTimer = null;

            Frame.NewVisitor.Hide();
            Frame.NobodyComingText.Hide();

            if (inService)
            {
                if (Frame.PlaySoundOnEachScan)
                    SignalizationService.PlayInAdvanceSound();
                Frame.ErrorPanel.ErrorTitle.Key = TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_AlreadyScanned;
                Frame.ErrorPanel.ErrorText.Hide();
            }
            else
            {
                if (Frame.PlaySoundOnEachScan)
                    SignalizationService.PlayErrorSound();
                Frame.ErrorPanel.ErrorTitle.Key = TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Error;
                Frame.ErrorPanel.ErrorText.ShowAndEnable();
            }

            // The code is set as the error text parameter even when the text itself is hidden.
            Frame.ErrorPanel.ErrorText.Parameter = code;
            Frame.ErrorPanel.ServerErrorText.Text = serverMessage;
            Frame.ErrorPanel.ShowAndEnable();

            _showEmptyScreenTimer = Timer.Main.SheduleAction(ShowEmptyScreen, 15000);

            Frame.LoadingIndicator.Exists = false;
        }

        /// <summary>
        /// Shows the visitor panel and schedules the return to empty: 15 seconds when Accept is
        /// enabled (early or late awaiting a decision), otherwise DisplayDelayForValidPosition
        /// seconds.
        /// </summary>
        private void ShowVisitorPanelScreen()
        {
            _showEmptyScreenTimer?.Dispose();

            _showEmptyScreenTimer = null;

            Frame.NobodyComingText.Hide();
            Frame.ErrorPanel.Hide();
            Frame.NewVisitor.ShowAndEnable();
            _showEmptyScreenTimer = Timer.Main.SheduleAction(ShowEmptyScreen,
                                                            Frame.NewVisitor.AcceptButton.State == FrameState.Enable
                                                                ? 15000
                                                                : Frame.DisplayDelayForValidPosition * 1000);

            Frame.LoadingIndicator.Exists = false;
        }

        /// <summary>
        /// Local positions for this line and checkpoint only; the line id is compared as a string
        /// because Frame.Line.Id is a string.
        /// </summary>
        private List<IPosition> GetPositions()
        {
            return Application.Positions.Where(x => x.PositionData.LineId.ToString() == Frame.Line.Id &&
                                                    x.PositionData.CheckoutId == Frame.Checkpoint.Id)
                .ToList();
        }

        protected override void Unbind()
        {
            Application.IgnoreNetworkState = false;

            base.Unbind();
        }
    }
}
