/*
 * Drives the checkpoint monitoring page. It narrows the application's positions to this
 * checkpoint's line and checkout and rebuilds the customer list, sorted by waiting time. It also
 * runs two scan loops, NFC and ticket, that re-arm themselves; each looks up a scanned code among
 * those positions or asks the server about an unknown code. A code the server accepts becomes a
 * row, and its id is kept in _nfcAddedPositionId so UpdatePositions keeps that row until a real
 * position with the same reservation code arrives. Bind wires the events and starts the loops, and
 * Unbind clears _needScan, which stops both loops at their next step.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.CreateNewVisitor;
using Beacons.Core.ViewModels.PositionActions;
using Beacons.Core.ViewModels.PositionInfo;
using Beacons.Core.ViewModels.SelectCheckpoint;
using Beacons.Core.Extentions;
using EnCore.Presentation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Threading.Tasks;
using Beacons.Core.Models;
using static Beacons.Core.ViewModels.CheckpointMonitoringPage.CheckpointMonitoringPageVM;
using ConnectionBase;
using ZalveLix.SyncApi.Management;
using System.Threading;

namespace Beacons.Core.ViewModels.CheckpointMonitoringPage.Controllers
{
    public partial class BindingController : BindingController<ICheckpointMonitoringPageView, CheckpointMonitoringPageVM>
    {
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        private ISignalizationService SignalizationService => Service<ISignalizationService>.GetInstance();

        /// <summary>
        /// Shared stop flag for both scan loops; each loop checks it before re-arming, so once
        /// Unbind sets it false no new scan starts.
        /// </summary>
        private bool _needScan = true;
        private ICheckpointMonitoringPageView _view;
        /// <summary>
        /// Id of the position last accepted by the server in RisePositionNotFoundBehavior;
        /// UpdatePositions carries its row across rebuilds and clears this once the row is no
        /// longer needed.
        /// </summary>
        private long? _nfcAddedPositionId;
        private ILine _currentLine;
        /// <summary>
        /// Counts ticket scans of accepted length in pairs: a scan at 0 opens the info page, a scan
        /// at 1 registers the position, and at 2 the count restarts from 0.
        /// </summary>
        private int _currentScanCount;
        /// <summary>
        /// Info page opened by the first scan of a pair and closed by the second; dropped when the
        /// counter restarts.
        /// </summary>
        private PositionInfoPageVM _positionInfoViewModel;
        private IBeaconsService BeaconsService => Service<IBeaconsService>.GetInstance();

        protected override void Bind()
        {
            _view = View;
            _needScan = true;

            Application.PositionsUpdated += OnPositionsUpdated;
            OnPositionsUpdated();
            SubscribeOnPropertyChanged(Frame.MonitoringCheckBox, nameof(Frame.MonitoringCheckBox.Checked), UpdatePositions);
            SubscribeOnPropertyChanged(Frame.Positions, nameof(Frame.Positions.Value), UpdatePositions);
            // OnPositionsUpdated already ran above, before these subscriptions existed, so the
            // first list is built here directly.
            UpdatePositions();

            // The line is matched by id; if this checkpoint's line is not among the current lines,
            // no change subscription is made and OnLineChanged does nothing.
            _currentLine = Application.CurrentLines.FirstOrDefault(x => x.LineData.Id == Frame.CheckpointData.LineId);
            if (_currentLine != null)
                SubscribeOnPropertyChanged(_currentLine, nameof(_currentLine.LineData), OnLineChanged);
            OnLineChanged();

            ScanNfcCard();
            // The ticket loop starts only when the beacons service is initialized, Bluetooth is
            // on, authorized and enabled, and a scanner is found; the NFC loop starts in every
            // case.
            if (BeaconsService.IsInitialized && BeaconsService.BluetoothOn && BeaconsService.BluetoothAuthorized && BeaconsService.BluetoothEnabled && BeaconsService.CanFindTheBluetoothScanner())
            {
                ScanTicket();
            }

            Frame.Items.ItemClick = OnCustomerItemClick;
            Frame.CreateVisitor.Execute = OnCreateVisitorClick;
        }

        private void OnCreateVisitorClick()
        {
            // Creation is refused when the line is finishing, overcharged or inactive, or when it
            // lists join modes but none of Sms, Email or ScreenCall; a null Modes list does not
            // block.
            if (Frame.Line != null && (Frame.Line.Finishing || Frame.Line.Overcharged || Frame.Line.NotActive || (Frame.Line.Modes != null && !Frame.Line.Modes.Any(x => x == LineJoinMode.Sms || x == LineJoinMode.Email || x == LineJoinMode.ScreenCall))))
            {
                Frame.ShowError(Language.Translate(TranslationKey.LineIsClosedOrOvercharged));
                return;
            }
            _view?.ShowCreateNewVisitorPage(new CreateNewVisitorPageVM(_currentLine));
        }

        private void OnCustomerItemClick(CustomerItemVM obj)
        {
            if (Frame.CheckpointData.Status == CheckpointStatus.Started)
                _view?.ShowPositionActionsPage(new PositionActionsPageVM(obj.Position, Frame.Line, Servicies.LineMonitoringMode.OneByOne));
        }

        private void OnLineChanged()
        {
            if (_currentLine != null && !_currentLine.LineData.HasFreeTimeSlots)
            {
                Dictionary<string, DateTime> dict;
                if (AppSettings.FullLineShownMessages != null)
                {
                    dict = JsonConvert.DeserializeObject<Dictionary<string, DateTime>>(AppSettings.FullLineShownMessages);

                    if (dict.ContainsKey(_currentLine.LineData.Id))
                        if (dict[_currentLine.LineData.Id].Date == DateTime.Now.Date)
                            return;

                    dict[_currentLine.LineData.Id] = DateTime.Now;
                }
                else
                    dict = new Dictionary<string, DateTime>
                    {
                        { _currentLine.LineData.Id, DateTime.Now }
                    };

                Frame.ShowError(Language.Translate(TranslationKey.LineIsFullyBooked));
                AppSettings.FullLineShownMessages = JsonConvert.SerializeObject(dict);
            }
        }

        private void ScanNfcCard()
        {
            if (!_needScan)
                return;
            // Each finished scan re-arms by calling ScanNfcCard again, and the continuation runs
            // on the captured synchronization context so it can update Frame.
            _view.ScanNfcCard()
                 .ContinueWith(async task =>
                 {
                     if (!_needScan)
                         return;
                     // A cancelled or failed scan is restarted without reading its result.
                     if (task.IsCanceled || task.IsFaulted)
                     {
                         ScanNfcCard();
                         return;
                     }

                     var nfcTagId = task.Result;

                     // Positions are refreshed first so the tag is matched against current data; a
                     // known tag adds its row directly, and an unknown one goes to the server.
                     OnPositionsUpdated();
                     var position = Frame.Positions.Value.FirstOrDefault(x => x.PositionData.NfcTagId == nfcTagId);
                     if (position != null)
                         Frame.Items.DataSource.Add(CreateCustomer(position));
                     else
                         await RisePositionNotFoundBehavior(nfcTagId, Servicies.CodeReceiptType.NFC);

                     ScanNfcCard();
                 }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ScanTicket()
        {
            if (!_needScan)
                return;
            _view?.ScanTicket()
                  .ContinueWith(async task =>
                  {
                      if (!task.IsCanceled && !task.IsFaulted)
                      {
                          var scannedBytes = task.Result;
                          // Only scans of 20 to 24 bytes are handled; other lengths just re-arm
                          // the loop and leave the counter unchanged.
                          if (scannedBytes.Length >= 20 && scannedBytes.Length < 25)
                          {
                              // A count of 2 means a pair has finished, so this scan starts a new
                              // pair as its first scan.
                              if (_currentScanCount > 1)
                              {
                                  _currentScanCount = 0;
                                  _positionInfoViewModel = null;
                              }

                              // The reservation code is the first four bytes taken as characters;
                              // e.g. bytes 65, 66, 67, 68 give "ABCD".
                              string code = string.Empty;
                              for (int i = 0; i < 4; ++i)
                                  code += Convert.ToChar(scannedBytes[i]).ToString();

                              var position = Frame.Positions.Value.FirstOrDefault(x => x.PositionData.ReservationCode == code);
                              if (position != null)
                              {
                                  if (position.PositionData.PositionState == PositionState.ServiceStarted)
                                      RisePositionAlreadyInServiceBehavior();
                                  else
                                  {
                                      if (_currentScanCount == 0)
                                      {
                                          _positionInfoViewModel = new PositionInfoPageVM(position, Frame.Line, Servicies.LineMonitoringMode.OneByOne);
                                          _view.ShowPositionInfoPage(_positionInfoViewModel);
                                      }
                                      else
                                      {
                                          // Second scan of a pair: registers whichever position
                                          // this scan matched at this checkpoint, signals with
                                          // sound and vibration, and closes the info page from the
                                          // first scan.
                                          position.RegisterPosition(Frame.CheckpointData.Id);
                                          SignalizationService.PlayOnTimeSound(1);
                                          SignalizationService.Vibrate(1);
                                          _positionInfoViewModel?.Close?.Invoke();
                                      }
                                  }
                              }
                              else
                                  await RisePositionNotFoundBehavior(code, Servicies.CodeReceiptType.Scan);

                              // Incremented for every scan of accepted length, including the
                              // not-found and already-in-service cases.
                              _currentScanCount++;
                          }
                      }
                      // Re-arms whatever the outcome; ScanTicket itself returns without scanning
                      // once _needScan is false.
                      ScanTicket();
                  }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private async Task RisePositionNotFoundBehavior(string code, CodeReceiptType type)
        {
            Frame.LoadingIndicator.Exists = true;

            try
            {
                // Asks the server to resolve the code for this monitoring session and checkpoint,
                // with the source given as NFC or Scan. On success the position is registered in
                // the application, with the line id parsed as long, and a row is built from the
                // response.
                var response = await Api.Request(x => x.CheckReservationCode(new CheckReservationCodeRequest { Code = code, MonitoringId = AppSettings.MonitoringId, CheckpointId = Frame.CheckpointData.Id, Source = type.ToString() }), CancellationToken.None);
                Application.RegisterPosition(response.PositionId, code, Frame.CheckpointData.Id, long.Parse(Frame.Line.Id));
                _nfcAddedPositionId = response.PositionId;
                SignalizationService.PlayOnTimeSound(1);
                SignalizationService.Vibrate(1);

                Frame.Items.DataSource.Add(CreateCustomer(response.PositionId, response.PositionCount, response.TimeSlotStart, response.TimeSlotEnd, code));
            }
            catch (InvalidArgumentsException ex)
            {
                var msg = ex.HandleErrorCodeException(code);
                RiseErrorBehaviors(code, msg);
            }
            catch (Exception ex)
            {
                ex.ReportIfNeededAndContinue();
                var msg = Language.Translate(TranslationKey.Monitoring_ServerIsNotResponding);
                RiseErrorBehaviors(code, msg);
            }
            finally
            {
                Frame.LoadingIndicator.Exists = false;
            }
        }

        private void OnPositionsUpdated()
        {
            // Keeps positions on this checkpoint's line, compared as strings, that are also
            // assigned to this checkpoint's checkout; the subscription made in Bind on this
            // property rebuilds the list.
            Frame.Positions.Value = Application.Positions.Where(x => x.PositionData.LineId.ToString() == Frame.CheckpointData.LineId && x.PositionData.CheckoutId == Frame.CheckpointData.Id).ToList();
        }

        private void UpdatePositions()
        {
            var positions = Frame.Positions.Value;
            if (positions == null)
                return;

            var items = new ObservableCollection<CustomerItemVM>();

            CustomerItemVM manuallyAddedItem = null;
            // Looked up in the current list before that list is replaced at the end of this
            // method.
            if (_nfcAddedPositionId.HasValue)
                manuallyAddedItem = Frame.Items.DataSource.FirstOrDefault(x => x.PositionId == (_nfcAddedPositionId.Value));

            foreach (var item in positions)
                items.Add(CreateCustomer(item));

            // The server-added row is carried over only while no rebuilt item has the same
            // non-empty reservation code; once such a position appears, or the row is gone, the id
            // is forgotten.
            if (manuallyAddedItem != null && !manuallyAddedItem.Position.PositionData.ReservationCode.IsNullOrEmpty() &&
                !items.Any(x => !x.Position.PositionData.ReservationCode.IsNullOrEmpty() && x.Position.PositionData.ReservationCode.ToString() == manuallyAddedItem.Position.PositionData.ReservationCode.ToString()))
                items.Add(manuallyAddedItem);
            else
                _nfcAddedPositionId = null;

            // Sorted by WaitingTimeToCall ascending; the new-visitor row is inserted after
            // sorting, so it stays first while shown.
            items = items.OrderBy(x => x.Position.PositionData.WaitingTimeToCall).ToObservableCollection();

            if (Frame.NewVisitor.State == FrameState.Shown)
                items.Insert(0, new CustomerItemVM(Frame.NewVisitor));

            Frame.Items.DataSource = items;
        }

        private CustomerItemVM CreateCustomer(IPosition position)
        {
            // Rows for known positions carry this checkpoint, the line's time zone offset and a
            // callback that opens the checkpoint picker.
            return new CustomerItemVM(position, Frame.CheckpointData, Frame.Line.TimeZoneOffset, OpenSelectCheckpoint);
        }

        private void OpenSelectCheckpoint(Action<long> obj)
        {
            _view?.ShowSelectCheckpointPage(new SelectCheckpointPageVM(obj));
        }

        private CustomerItemVM CreateCustomer(long positionId, int visitorsCount, DateTime startTime, DateTime endTime, string code)
        {
            return new CustomerItemVM(positionId, visitorsCount, startTime, endTime, code);

        }

        protected override void Unbind()
        {
            // Stops both scan loops at their next step and detaches from application updates
            // before the base cleanup runs.
            _needScan = false;
            Application.PositionsUpdated -= OnPositionsUpdated;
            base.Unbind();
        }

    }
}
