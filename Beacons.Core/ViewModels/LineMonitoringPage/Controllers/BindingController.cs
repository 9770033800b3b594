/*
 * Keeps a line-monitoring list in step with live application data: checkpoint items at the top,
 * customer (position) items below, and placeholder items when either group is empty. Bind wires
 * the list callbacks, subscribes to line, position and checkpoint updates, and runs each handler
 * once so the list starts filled; Unbind detaches the same handlers. OnCheckPointsUpdated always
 * ends by calling OnPositionsUpdated, and OnPositionsUpdated does nothing until at least one
 * checkpoint item exists, so customers appear only after checkpoints. Clicks and buttons open
 * pages through the view, with the page chosen by the line's monitoring mode.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.CheckpointManagement;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Beacons.Core.ViewModels.ChatPage;
using Beacons.Core.ViewModels.CreateNewVisitor;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Beacons.Core.ViewModels.MultiVisitorsCheckpoint;
using Beacons.Core.ViewModels.NightClubCheckpoint;
using Beacons.Core.ViewModels.PositionActions;
using Beacons.Core.ViewModels.PositionInfo;
using Beacons.Core.ViewModels.SelectCheckpoint;
using Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage;
using EnCore;
using EnCore.Presentation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Beacons.Core.ViewModels.LineMonitoringPage.Controllers
{
    public class BindingController : BindingController<ILineMonitoringPageView, LineMonitoringPageVM>
    {
        /// <summary>
        /// Copy of View taken in Bind, used by every navigation handler.
        /// </summary>
        private ILineMonitoringPageView _view;

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        /// <summary>
        /// Live line matching Frame.LineData.Id, refreshed by OnLinesUpdated; null until a match is
        /// found, and the visitor handlers rely on it.
        /// </summary>
        private ILine _currentLine;

        protected override void Bind()
        {
            // Fallback that hides the loading indicator if no checkpoint update arrives in time;
            // OnCheckPointsUpdated hides it as soon as data comes.
            Timer.Main.SheduleAction(StopLoadingIndicator, 12000);
            _view = View;
            // A fresh empty list each bind, so the update handlers below always start from no
            // items.
            Frame.Items.DataSource = new ObservableCollection<ItemVM>();
            Frame.Items.GetItemStyleType = GetItemStyleType;
            Frame.Items.GetItemCategory = GetItemCategory;
            Frame.Items.ItemClick = ItemClick;

            // Lines are refreshed first so Frame.LineData holds the current line before positions
            // and checkpoints are matched against its Id.
            Application.CurrentLinesUpdated += OnLinesUpdated;
            OnLinesUpdated();

            Application.PositionsUpdated += OnPositionsUpdated;
            OnPositionsUpdated();

            // Runs only when checkpoints are already cached; otherwise the list waits for the
            // first CurrentCheckpointsUpdated event.
            if(Application.CurrentCheckpoints != null && Application.CurrentCheckpoints.Count > 0)
                OnCheckPointsUpdated();
            Application.CurrentCheckpointsUpdated += OnCheckPointsUpdated;
            Application.SubscribeOnCheckpointsChanged(Frame.LineData.Id);

            Frame.RetryButton.Execute = OnRetryButton;
            Frame.SearchVisitor.Execute = OnSearchVisitorClick;
            Frame.CreateVisitor.Execute = OnCreateVisitorClick;
        }

        private void OnCreateVisitorClick()
        {
            if(Frame.LineData != null)
            {
                // Creation is refused when the line is finishing, overcharged or inactive, or when
                // Modes is set but allows none of Sms, Email or ScreenCall; a null Modes list, or
                // a null LineData, lets creation through.
                if(Frame.LineData.Finishing || Frame.LineData.Overcharged 
                    || Frame.LineData.NotActive 
                    || (Frame.LineData.Modes != null && !Frame.LineData.Modes.Any(x => x == LineJoinMode.Sms || x == LineJoinMode.Email || x == LineJoinMode.ScreenCall)))
                {
                    Frame.ShowError(Language.Translate(TranslationKey.LineIsClosedOrOvercharged));

                    return;
                }
            }
            _view.ShowCreateNewVisitorPage(new CreateNewVisitorPageVM(_currentLine));
        }

        private void OnSearchVisitorClick()
        {
            // Visitor lookup needs a checkpoint in Started status on the current line; with none,
            // or with no current line, the closed-line error is shown instead.
            var checkpoint = _currentLine?.Checkpoints?.FirstOrDefault(x => x.CheckpointData.Status == Models.CheckpointStatus.Started);
            if (checkpoint != null && _currentLine != null)
            {
                // RegisterPosition and RegisterCode are the two outcomes the entered code can lead
                // to; the last callback ignores its argument.
                _view.ShowAddVisitorPage(new EnterVisitorCodePageVM(_currentLine.LineData, checkpoint.CheckpointData, RegisterPosition, RegisterCode, _ => { }));
            }
            else
                Frame.ShowError(Language.Translate(TranslationKey.LineIsClosedOrOvercharged));
        }

        private void OnRetryButton()
        {
            Frame.LoadingIndicator.Exists = true;
            // Retry only shows the indicator again and restarts the same timed fallback; it
            // requests no data itself.
            Timer.Main.SheduleAction(StopLoadingIndicator, 12000);
        }

        private void RegisterPosition(IPosition position)
        {
            var checkpoint = _currentLine.Checkpoints.FirstOrDefault(x => x.CheckpointData.Status == Models.CheckpointStatus.Started);
            _view.ShowPositionInfoPage(new PositionInfoPageVM(position, Frame.LineData, LineMonitoringMode.OneByOne));
        }

        /// <summary>
        /// Requires a current line whose Id parses as a long and a Started checkpoint on it,
        /// because both feed CreatePosition; the result opens in NightClub mode.
        /// </summary>
        private void RegisterCode(long positionId, DateTime positionStartTime, DateTime positionStopTime, int visitorsCount, string code)
        {
            var checkpoint = _currentLine.Checkpoints.FirstOrDefault(x => x.CheckpointData.Status == Models.CheckpointStatus.Started);
            var position = Application.CreatePosition(long.Parse(_currentLine.LineData.Id), checkpoint.CheckpointData.Id, positionId,
                    positionStartTime, positionStopTime, visitorsCount, code);
            _view.ShowPositionInfoPage(new PositionInfoPageVM(position, Frame.LineData, LineMonitoringMode.NightClub));
        }

        private void StopLoadingIndicator()
        {
            Frame.LoadingIndicator.Exists = false;
        }

        /// <summary>
        /// Maps item classes to view style keys; any item that is not a checkpoint, customer or
        /// nobody-customer, which in practice is NullCheckpointItemVM, gets "nullCheckpoint".
        /// </summary>
        private string GetItemStyleType(ItemVM item)
        {
            if (item is CheckpointItemVM)
                return "checkpoint";
            if (item is CustomerItemVM)
                return "customer";
            if (item is NobodyCustomerItemVM)
                return "nullCustomer";
            return "nullCheckpoint";
        }

        /// <summary>
        /// Checkpoint items and their placeholder have no category header; all other items are
        /// grouped under the translated customers heading.
        /// </summary>
        private string GetItemCategory(ItemVM item)
        {
            if(item is CheckpointItemVM || item is NullCheckpointItemVM)
                return string.Empty;
            return Language.Translate(TranslationKey.Monitoring_LineMonitoringPage_Customers);
        }

        private void OnLinesUpdated()
        {
            // When no line matches, the previous _currentLine value is replaced by null and
            // Frame.LineData is left as it was.
            _currentLine = Application.CurrentLines.FirstOrDefault(x => x.LineData.Id == Frame.LineData.Id);

            if(_currentLine != null)
            {
                Frame.LineData = _currentLine.LineData;
            }
        }

        private void OnCheckPointsUpdated()
        {
            Frame.LoadingIndicator.Exists = false;
            var currentCheckpoints = Application.CurrentCheckpoints;
            // Snapshot of the checkpoint items before any change, so the stale-item pass below
            // sees only items that existed before this update.
            var checkpointItems = new ObservableCollection<ItemVM>(Frame.Items.DataSource.Where(x => x is CheckpointItemVM));

            if(currentCheckpoints != null && currentCheckpoints.Count > 0)
            {
                var nullCheckpointItem = Frame.Items.DataSource.FirstOrDefault(x => x is NullCheckpointItemVM);
                if (nullCheckpointItem != null)
                {
                    Frame.Items.DataSource.Remove(nullCheckpointItem);
                }
                // Each checkpoint's old item is replaced by a new one inserted at index 0, so the
                // list shows checkpoints in reverse order; for example A, B arrives and the top
                // reads B, A.
                foreach (var checkpoint in currentCheckpoints)
                {
                    var checkpointItemVm = Frame.Items.DataSource.FirstOrDefault(x => x is CheckpointItemVM && (x as CheckpointItemVM).Checkpoint.Id == checkpoint.CheckpointData.Id);
                    if (checkpointItemVm != null)
                    {
                        Frame.Items.DataSource.Remove(checkpointItemVm);
                    }
                    // Each closure captures its own loop variable, so each item opens management
                    // for its own checkpoint.
                    checkpointItemVm = new CheckpointItemVM(checkpoint.CheckpointData, () => ShowCheckpointManagementPage(checkpoint));
                    Frame.Items.DataSource.Insert(0, checkpointItemVm);
                    
                }
                // Snapshot items already replaced above are no longer in the list, so removing
                // them again does nothing; only items for checkpoints that have disappeared are
                // actually dropped.
                foreach (var checkpointItem in checkpointItems)
                {
                    if (currentCheckpoints.FirstOrDefault(x => x.CheckpointData.Id == (checkpointItem as CheckpointItemVM).Checkpoint.Id) == null)
                    {
                        Frame.Items.DataSource.Remove(checkpointItem);
                    }
                }
            }
            else
            {
                foreach (var checkpointItem in checkpointItems)
                {
                    Frame.Items.DataSource.Remove(checkpointItem);
                }
                
                // The checkpoint placeholder is added only once, even if empty updates repeat.
                if (Frame.Items.DataSource.FirstOrDefault(x => x is NullCheckpointItemVM) == null)
                    Frame.Items.DataSource.Add(new NullCheckpointItemVM());
            }

            // Customers are refreshed after every checkpoint change, because OnPositionsUpdated
            // skips its work while no checkpoint items exist.
            OnPositionsUpdated();
        }

        private void OnPositionsUpdated()
        {
            // Line Ids are compared as strings, so the numeric position LineId is converted before
            // matching Frame.LineData.Id.
            var list = Application.Positions.Where(x => x.PositionData.LineId.ToString() == Frame.LineData.Id).ToList();
            if (!Frame.Items.DataSource.Where(x => x is CheckpointItemVM).Any())
                return;
            var lineMonitoringMode = Frame.LineData.MonitoringMode.ToLineMonitoringMode();
            // In ControlLastVisitor and GroupManagement modes only positions with a chat are
            // shown, and no empty-customers placeholder is shown.
            bool showAllPositionsWithChat = lineMonitoringMode == LineMonitoringMode.ControlLastVisitor || lineMonitoringMode == LineMonitoringMode.GroupManagement;
            var customerItems = new ObservableCollection<ItemVM>(Frame.Items.DataSource.Where(x => x is CustomerItemVM));
            if (!list.IsNullOrEmpty())
            {
                var nullCustomerItem = Frame.Items.DataSource.FirstOrDefault(x => x is NobodyCustomerItemVM);
                if (nullCustomerItem != null)
                {
                    Frame.Items.DataSource.Remove(nullCustomerItem);
                }
                foreach (var position in list)
                {
                    // Positions filtered out here are neither added nor refreshed, although any
                    // existing item for them survives the stale pass below, which checks against
                    // the unfiltered list.
                    if (!showAllPositionsWithChat || position.HasChat)
                    {
                        var customerItemVm = Frame.Items.DataSource.FirstOrDefault(x => x is CustomerItemVM && ((CustomerItemVM)x).Position.PositionData.PositionId == position.PositionData.PositionId) as CustomerItemVM;
                        if (customerItemVm == null)
                        {
                            customerItemVm = new CustomerItemVM(position, Frame.LineData, OpenChat, OpenSelectCheckpoint);
                            Frame.Items.DataSource.Add(customerItemVm);
                        }
                        else
                        {
                            // An existing item is removed and rebuilt rather than updated, so the
                            // new item carries the latest position data.
                            Frame.Items.DataSource.Remove(customerItemVm);
                            
                            var newCustomerItmVm = new CustomerItemVM(position, Frame.LineData, OpenChat, OpenSelectCheckpoint);
                            Frame.Items.DataSource.Add(newCustomerItmVm);
                            
                        }
                        // The whole list is re-sorted by waiting time; non-customer items get a
                        // null key, which sorts before any value, and the stable sort keeps their
                        // relative order, so checkpoints stay on top. Because DataSource is
                        // replaced here, later Remove calls act on the new collection.
                        Frame.Items.DataSource = Frame.Items.DataSource.OrderBy(x => (x as CustomerItemVM)?.Position.PositionData.WaitingTimeToCall).ToObservableCollection<ItemVM>();

                    }
                }
                foreach (var customerItem in customerItems)
                {
                    // Customer items whose position is no longer among this line's positions are
                    // removed.
                    if (list.FirstOrDefault(x => x.PositionData.PositionId == (customerItem as CustomerItemVM).Position.PositionData.PositionId) == null)
                    {
                        Frame.Items.DataSource.Remove(customerItem);
                    }
                }
            }
            else
            {
                foreach (var customerItem in customerItems)
                {
                    Frame.Items.DataSource.Remove(customerItem);
                }
                var nullCustomer = Frame.Items.DataSource.FirstOrDefault(x => x is NobodyCustomerItemVM);
                // The nobody placeholder is shown only in modes that list every position, and is
                // removed when the mode lists only chat positions.
                if (!showAllPositionsWithChat && nullCustomer == null)
                {
                    var nullVisitorItem = new NobodyCustomerItemVM();
                    nullVisitorItem.NobodyText.ShowAndEnable();
                    nullVisitorItem.LoadBar.Hide();
                    nullVisitorItem.LoadBar.Exists = false;
                    Frame.Items.DataSource.Add(nullVisitorItem);
                }
                else if (showAllPositionsWithChat && nullCustomer != null)
                    Frame.Items.DataSource.Remove(nullCustomer);
            }

        }

        private void OpenSelectCheckpoint(Action<long> obj)
        {
            _view.ShowSelectCheckpointPage(new SelectCheckpointPageVM(obj));
        }

        private void OpenChat(IPosition position)
        {
            _view?.ShowChat(new ChatPageVM(position));
        }

        /// <summary>
        /// Checkpoint clicks open a page that depends on the monitoring mode, with unknown modes
        /// falling back to the OneByOne page. Customer clicks open position actions only outside
        /// ControlLastVisitor and GroupManagement, and only while some cached checkpoint is
        /// Started.
        /// </summary>
        private void ItemClick(ItemVM itemVM)
        {
            if (itemVM is CheckpointItemVM)
            {
                var checkpointItem = itemVM as CheckpointItemVM;
                switch (Frame.LineData.MonitoringMode.ToLineMonitoringMode())
                {
                    case LineMonitoringMode.OneByOne:
                        {
                            _view.ShowCheckpointMonitoringPage(new CheckpointMonitoringPageVM(Frame.LineData, checkpointItem.Checkpoint));
                            break;
                        }
                    case LineMonitoringMode.GroupManagement:
                        {
                            _view.ShowMultiVisitorsCheckpointPage(new MultiVisitorsCheckpointPageVM(Frame.LineData, checkpointItem.Checkpoint));
                            break;
                        }
                    case LineMonitoringMode.ControlLastVisitor:
                        {
                            _view.ShowSimpleMultiVisitorsCheckpointPage(new SimpleMultiVisitorsCheckpointPageVM(Frame.LineData, checkpointItem.Checkpoint));
                            break;
                        }
                    case LineMonitoringMode.NightClub:
                        {
                            _view.ShowNightClubCheckpointPage(new NightClubCheckpointPageVM(Frame.LineData, checkpointItem.Checkpoint));
                            break;
                        }
                    default:
                        {
                            _view.ShowCheckpointMonitoringPage(new CheckpointMonitoringPageVM(Frame.LineData, checkpointItem.Checkpoint));
                            break;
                        }
                }
                return;
            }
            if (itemVM is CustomerItemVM)
            {
                var lineMonitoringMode = Frame.LineData.MonitoringMode.ToLineMonitoringMode();
                if((lineMonitoringMode != LineMonitoringMode.ControlLastVisitor && lineMonitoringMode != LineMonitoringMode.GroupManagement && Application.CurrentCheckpoints
                            .Any(x => x.CheckpointData.Status == Models.CheckpointStatus.Started)))
                    _view?.ShowPositionActionsPage(new PositionActionsPageVM((itemVM as CustomerItemVM).Position, Frame.LineData, LineMonitoringMode.OneByOne));
            }
        }

        private void ShowCheckpointManagementPage(ICheckpoint checkpoint)
        {
            // The checkpoint is looked up again in the current cache, so the page gets the latest
            // data, or null if it has disappeared.
            var item = Application.CurrentCheckpoints.FirstOrDefault(x => x.CheckpointData.Id == checkpoint.CheckpointData.Id);

            View?.ShowCheckpointManagementPage(new CheckpointManagementPageVM(item, Frame.LineData.TimeZoneOffset));
        }

        /// <summary>
        /// Releases every handler and the checkpoint subscription made in Bind before the base
        /// class unbinds.
        /// </summary>
        protected override void Unbind()
        {
            Application.CurrentLinesUpdated -= OnLinesUpdated;
            Application.PositionsUpdated -= OnPositionsUpdated;
            Application.CurrentCheckpointsUpdated -= OnCheckPointsUpdated;
            Application.UnSubscribeOnCheckpoints();
            base.Unbind();
        }
    }
}
