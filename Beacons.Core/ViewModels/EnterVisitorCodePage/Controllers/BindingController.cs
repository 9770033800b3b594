/*
 * Resolves a visitor at a checkpoint from a code typed into four text frames, a tapped suggestion
 * or an NFC tag. Positions from Application are filtered to the current line and checkpoint. As
 * digits are typed, up to three matching reservation codes are offered as tips, and the tips are
 * rebuilt whenever positions update or a frame changes. Every route leads to a local lookup, and
 * if that finds nothing the code is checked with the server. Success registers the position or
 * code on the page model and closes the page; failure marks the code wrong, plays an error sound
 * and shows a message.
 */
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using ConnectionBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Beacons.Core.Extentions;
using EnCore.Presentation;
using EnCore.Presentation.Controllers;
using ZalveLix.SyncApi.Management;

namespace Beacons.Core.ViewModels.EnterVisitorCodePage.Controllers
{
    public class BindingController : BindingController<IEnterCodeVisitorPageView, EnterVisitorCodePageVM>
    {
        private IEnterCodeVisitorPageView _view;

        protected override void Bind()
        {
            _view = View;

            // Application.PositionsUpdated is not owned by this controller, so Unbind removes the
            // handler again.
            Application.PositionsUpdated += UpdatePossibleCodes;
            UpdatePossibleCodes();

            SubscribeOnPropertyChanged(Frame.FirstTextFrame, nameof(Frame.FirstTextFrame.Text), UpdatePossibleCodes);
            SubscribeOnPropertyChanged(Frame.SecondTextFrame, nameof(Frame.SecondTextFrame.Text), UpdatePossibleCodes);
            SubscribeOnPropertyChanged(Frame.ThirdTextFrame, nameof(Frame.ThirdTextFrame.Text), UpdatePossibleCodes);
            // The fourth frame has its own handler because filling it completes the code and
            // starts a lookup without pressing done.
            SubscribeOnPropertyChanged(Frame.FourthTextFrame, nameof(Frame.FourthTextFrame.Text), OnFourthTextFrameChanged);
            OnFourthTextFrameChanged();

            Frame.NumericFrameWithTips.NumericFrame.DoneButton.Execute = OnDoneButtonClick;

            // NFC scanning starts only when the line is not in night-club monitoring mode.
            var lineMode = Frame.Line.MonitoringMode.ToLineMonitoringMode();
            if (lineMode != LineMonitoringMode.NightClub)
                ScanNfcCard();
        }

        /// <summary>
        /// The line id is converted with ToString() to compare against Frame.Line.Id; a position
        /// must also belong to this checkpoint.
        /// </summary>
        private List<IPosition> GetPositions()
            => Application.Positions
                .Where(x => x.PositionData.LineId.ToString() == Frame.Line.Id &&
                            x.PositionData.CheckoutId == Frame.Checkpoint.Id)
                .ToList();
        
        private void OnFourthTextFrameChanged()
        {
            // Any change to the fourth frame clears the wrong-code message left by an earlier
            // attempt.
            Frame.WrongCode.Hide();

            if (Frame.FourthTextFrame.Text.IsNullOrEmpty())
                Frame.NumericFrameWithTips.NumericFrame.DoneButton.ShowButDisable();
            else
            {
                Frame.NumericFrameWithTips.NumericFrame.DoneButton.ShowAndEnable();
                CompleteAction(Frame.GetCode(), CodeReceiptType.EntryCode);
            }
        }
        
        private void OnDoneButtonClick()
        {
            // Done only acts when GetCode returns more than 3 characters.
            if (Frame.GetCode().Length > 3)
                CompleteAction(Frame.GetCode(), CodeReceiptType.EntryCode);
        }

        private void OnSelectCodeButton(string code)
            => CompleteAction(code, CodeReceiptType.ClickOnCode);


        private void ScanNfcCard()
        {
            // The continuation runs on the captured synchronization context, keeping frame and
            // view updates on the scanning thread. A new scan is issued after a canceled or
            // faulted read and again after each tag is handled.
            _view.ScanNfcCard().ContinueWith(async (task) =>
            {
                if (task.IsCanceled || task.IsFaulted)
                {
                    ScanNfcCard();
                    return;
                }

                var nfcTagId = task.Result;
                var position = GetPositions().FirstOrDefault(x => x.PositionData.NfcTagId == nfcTagId);

                // A local match counts only when both postponed-call interval bounds are set;
                // otherwise, including when no position has this tag, the tag goes to the server
                // check.
                if (position?.PositionData.PostponedCallIntervalBegin != null &&
                    position.PositionData.PostponedCallIntervalEnd != null)
                {
                    Frame.OnRegisterPosition(position);
                    _view?.Close();
                }
                else await RisePositionNotFoundBehavior(nfcTagId, CodeReceiptType.NFC);

                ScanNfcCard();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void UpdatePossibleCodes()
        {
            var currentText = Frame.GetCode();
            var codeItemVMs = new List<CodeItemVM>();
            var positions = GetPositions();
            if (positions == null)
                return;
            foreach (var position in positions)
            {
                // Tips need a non-empty first frame, and only the first three matches in list
                // order are kept before being sorted by button text.
                if (position.PositionData.ReservationCode.StartsWith(currentText))
                    if (codeItemVMs.Count < 3 && !Frame.FirstTextFrame.Text.IsNullOrEmpty())
                        codeItemVMs.Add(new CodeItemVM(position.PositionData, OnSelectCodeButton));
            }

            positions.Sort((x, y) => x.PositionData.ReservationCode.CompareTo(y.PositionData.ReservationCode));
            codeItemVMs.Sort((x, y) => x.SelectCodeButton.Text.CompareTo(y.SelectCodeButton.Text));
            
            // A new collection is assigned on every call, replacing the previous tips.
            var items = new System.Collections.ObjectModel.ObservableCollection<CodeItemVM>(codeItemVMs);
            Frame.NumericFrameWithTips.TipsItems.DataSource = items;
        }

        private async void CompleteAction(string code, CodeReceiptType type)
        {
            // The keypad is disabled during the lookup so the code cannot change mid-request, and
            // it is re-enabled once the lookup and any server check finish.
            Frame.NumericFrameWithTips.NumericFrame.DisableButtons();

            var current = GetPositions().FindAll((x) => x.PositionData.ReservationCode == code);
            IPosition position = null;
            // When several positions share a code, the one with the latest
            // PostponedCallIntervalBegin is taken (ascending order, then last). The duplicate is
            // reported with the code and count.
            if (current.Count > 1)
            {
                position = current.OrderBy((x) => x.PositionData.PostponedCallIntervalBegin).LastOrDefault();
                AppCenterManager.ReportIfNeededAndContinue(new ManyPositionsPerCodeException(code, current.Count), null, $"Reservation code: {code}; Positions number: {current.Count}");
            }
            else
                position = current.FirstOrDefault();

            if (position != null)
            {
                Frame.OnRegisterPosition(position);
                _view?.Close();
            }
            else
                await RisePositionNotFoundBehavior(code, type);

            Frame.NumericFrameWithTips.NumericFrame.EnableButtons();
        }

        private async Task RisePositionNotFoundBehavior(string code, CodeReceiptType type)
        {
            Frame.LoadingIndicator.Exists = true;
            try
            {
                // The server check sends the monitoring id from AppSettings, this checkpoint and
                // the receipt type name as Source (EntryCode, ClickOnCode or NFC).
                var result = await Api.Request(x => x.CheckReservationCode(new CheckReservationCodeRequest
                {
                    Code = code,
                    MonitoringId = AppSettings.MonitoringId,
                    CheckpointId = Frame.Checkpoint.Id,
                    Source = type.ToString()
                }), CancellationToken.None);

                // The server's answer registers the code with its position id, time slot and
                // position count.
                Frame.OnRegisterCode(result.PositionId, result.TimeSlotStart, result.TimeSlotEnd, result.PositionCount, code);
                _view?.Close();
            }
            catch (InvalidArgumentsException ex)
            {
                // The code was rejected; the message comes from HandleErrorCodeException with the
                // code.
                RiseErrorBehaviors(code);
                
                var invalidCode = ex.HandleErrorCodeException(code);
                _view?.ShowAlreadyInService(invalidCode, () => { });
            }
            catch (Exception)
            {
                // Any other failure is shown as the server not responding.
                RiseErrorBehaviors(code);
                
                var serverIsNotResponding = Language.Translate(TranslationKey.Monitoring_ServerIsNotResponding);
                _view?.ShowAlreadyInService(serverIsNotResponding, () => { });
            }
            finally
            {
                // Cleared in finally so the indicator hides after success and after both error
                // paths.
                Frame.LoadingIndicator.Exists = false;
            }
        }

        private void RiseErrorBehaviors(string code)
        {
            // WasWrongCode makes NumericFrameController clear the code on the next digit, so
            // typing starts a fresh code.
            Frame.WasWrongCode = true;
            Frame.WrongCode.Parameter = code;
            Frame.WrongCode.ShowAndEnable();
            SignalizationService.PlayErrorSound();
        }

        protected override void Unbind()
        {
            Application.PositionsUpdated -= UpdatePossibleCodes;
            base.Unbind();
        }

        private ISignalizationService SignalizationService => Service<ISignalizationService>.GetInstance();
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
