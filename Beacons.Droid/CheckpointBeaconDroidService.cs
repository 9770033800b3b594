/*
 * Runs an Android started service that picks a shop, line or checkpoint to watch and keeps a
 * foreground notification for it. It then polls the monitoring positions every three seconds,
 * keeping only those of that target. Each poll is compared with the one before, looking for a
 * client newly called to the checkpoint. For such a client it posts a notification, shows a dialog
 * on the topmost activity and loops an alert sound until the dialog's callback stops it. State is
 * held in static members, so RestartDialogIfNeeded can reopen the dialog from outside, and
 * OnDestroy ends the polling and clears the saved choices.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using Beacons.Core;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using EnCore;
using EnCore.Utils;
using Beacons.Core.Models;
using Newtonsoft.Json;
using Org.Altbeacon.Beacon;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Droid.DroidServices;
using Servicies.Implementation;
using EnCore.Network.Core;
using Environment = System.Environment;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using Application = Android.App.Application;

namespace Beacons.Droid
{
    [Service]
    public class CheckpointBeaconDroidService : Service
    {
        /// <summary>
        /// Built from the application context on every access rather than stored.
        /// </summary>
        internal static NotificationManagerCompat NotificationManager => NotificationManagerCompat.From(Application.Context);

        public static bool IsStarted { get; private set; }
        public static CheckpointDTO Checkpoint { get; private set; }
        public static Models.ShopDTO Shop { get; private set; }
        public static LineDTO Line { get; private set; }
        internal static Notification Notification { get; set; }
        /// <summary>
        /// True from the moment a called-client alert is raised until StopNotificationMedia runs;
        /// while true, newly called positions are recorded but raise no second alert.
        /// </summary>
        internal static bool PushIsShown { get; set; }

        // We store previous positions to compare them with current and detect new
        private static Models.MonitoringPositionDTO[] PreviousPositions { get; set; }
        private static Models.MonitoringPositionDTO[] _positions;
        internal static Models.MonitoringPositionDTO[] Positions
        {
            get => _positions;
            set
            {
                // Snapshots the old array before replacing it; on the first assignment
                // PreviousPositions becomes empty, so every called position in the first poll
                // counts as new.
                PreviousPositions = _positions?.ToArray() ?? new Models.MonitoringPositionDTO[0];
                _positions = value;
            }
        }
        /// <summary>
        /// Kept so RestartDialogIfNeeded can reopen the dialog for the most recently detected call.
        /// </summary>
        private static Models.MonitoringPositionDTO _lastNewCalledPosition;
        /// <summary>
        /// Set by DataLoaded and cleared by OnDestroy; UpdatePositions checks it on each pass, so
        /// the poll loop ends at its next iteration after destruction.
        /// </summary>
        private bool _needUpdate;

        /// <summary>
        /// Reopens the dialog only while the looping alert still plays, an activity is on top and a
        /// called position has been recorded.
        /// </summary>
        public static void RestartDialogIfNeeded()
        {
            var activity = BeaconMonitoringApplication.TopmostActivity;

            if (Signalization.SignalIsPlaying
                && activity != null
                && _lastNewCalledPosition != null)
            {
                CustomerAlertDialogService.ReOpen(
                    activity,
                    _lastNewCalledPosition,
                    _lastNewCalledPosition.CheckoutId);
            }
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            IsStarted = true;
            var result = DeserializeCheckpoint(intent);
            // NotSticky means no target was found; RiseErrorBehaviour has already stopped the
            // service and no polling starts.
            if (result == StartCommandResult.NotSticky)
            {
                return result;
            }

            // DataLoaded is async void, so this call returns at its first await and the poll loop
            // keeps running in the background.
            DataLoaded();
            // The notification title is the target name, and the text is a translated perimeter
            // label followed by that name, with Shop taking precedence over Line and Line over
            // Checkpoint.
            if (Shop != null)
            {
                ShowNotificationService.ShowForegroundNotification(this, Shop.Name, CurrentLanguage.Translate(TranslationKey.PerimeterOfShop) + " " + Shop.Name);
            }
            else if (Line != null)
            {
                ShowNotificationService.ShowForegroundNotification(this, Line.Name, CurrentLanguage.Translate(TranslationKey.PerimeterOfLine) + " " + Line.Name);
            }
            else if (Checkpoint != null)
            {
                ShowNotificationService.ShowForegroundNotification(this, Checkpoint.Name, CurrentLanguage.Translate(TranslationKey.PerimeterOfCheckpoint) + " " + Checkpoint.Name);
            }

            return StartCommandResult.Sticky;
        }

        private ILanguagePack CurrentLanguage => Service<ILanguageService>.GetInstance().CurrentLanguage;
        private static ISignalizationService Signalization => Service<ISignalizationService>.GetInstance();

        /// <summary>
        /// Checks the extras in the order shop, line, checkpoint; the first non-empty one is
        /// deserialized and written back to its AppSettings slot. Only the checkpoint has a saved
        /// fallback, which also covers a null intent when Android restarts a sticky service. With
        /// no extras and no saved checkpoint, it stops the service and returns NotSticky.
        /// </summary>
        private StartCommandResult DeserializeCheckpoint(Intent intent)
        {
            var shopStr = intent?.GetStringExtra("shop");
            if (string.IsNullOrEmpty(shopStr))
            {
                Shop = null;
                var lineStr = intent?.GetStringExtra("line");
                if (string.IsNullOrEmpty(lineStr))
                {
                    Line = null;
                    var checkpointStr = intent?.GetStringExtra("checkpoint");
                    if (string.IsNullOrEmpty(checkpointStr))
                    {
                        if (!string.IsNullOrEmpty(AppSettings.ChoosedCheckpoint))
                        {
                            Checkpoint = Serializer.Deserialize<CheckpointDTO>(AppSettings.ChoosedCheckpoint);
                        }
                        else
                        {
                            RiseErrorBehaviour();
                            return StartCommandResult.NotSticky;
                        }
                    }
                    else
                    {
                        Checkpoint = Serializer.Deserialize<CheckpointDTO>(checkpointStr);
                        AppSettings.ChoosedCheckpoint = checkpointStr;
                    }
                }
                else
                {
                    Line = Serializer.Deserialize<LineDTO>(lineStr);
                    AppSettings.ChoosedSubscribedLine = lineStr;
                }
            }
            else
            {
                Shop = Serializer.Deserialize<Models.ShopDTO>(shopStr);
                AppSettings.ChoosedSubscribedShop = shopStr;
            }
            return StartCommandResult.Sticky;
        }

        private void RiseErrorBehaviour()
        {
            IsStarted = false;
            var text = CurrentLanguage.Translate(TranslationKey.SavingMonitoringQueueController_RecordIsNull);

            Android.Widget.Toast.MakeText(this, text, Android.Widget.ToastLength.Short).Show();

            StopSelf();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _needUpdate = false;
            IsStarted = false;
            Signalization.StopPlayLoopAlertSound();
            // Clearing the saved checkpoint means a later start without extras finds no fallback
            // and stops at once.
            AppSettings.ChoosedCheckpoint = null;
            AppSettings.ChoosedSubscribedLine = null;
            AppSettings.ChoosedSubscribedShop = null;
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        private JsonStringSerializer Serializer = new JsonStringSerializer();

        private async void DataLoaded()
        {
            _needUpdate = true;

            await UpdatePositions();
        }

        /// <summary>
        /// Each pass fetches positions for AppSettings.SubscribedMonitoringId, hands them to
        /// Core.Application.ForceRefreshPositions, filters them and checks for new calls, then
        /// waits 3000 ms and calls itself again.
        /// </summary>
        private async Task UpdatePositions()
        {
            if (!_needUpdate)
            {
                return;
            }
            try
            {
                var positions = await Api.Request<Models.MonitoringPositionDTO[]>((IMonitoringApi x) => x.GetPositions(AppSettings.SubscribedMonitoringId), CancellationToken.None);
                Core.Application.ForceRefreshPositions(positions, AppSettings.SubscribedMonitoringId, null);

                SelectNeedPositions(positions);

                // When the filtered set is empty, detection is skipped, but the setter has already
                // moved the old set into PreviousPositions.
                if (!Positions.IsNullOrEmpty())
                {
                    // A position is newly called when it is now CalledToCheckPoint or
                    // CalledToCheckPointAfterExtraTime and the previous poll either lacked it or
                    // had it InLine or InLineExtraTime. Example: previous {7: InLine}, current {7:
                    // CalledToCheckPoint} selects 7; if 7 was already called before, it is
                    // skipped. Only the first match is taken.
                    var newCalledPosition = Positions.FirstOrDefault(x => (x.PositionState == PositionState.CalledToCheckPoint
                    || x.PositionState == PositionState.CalledToCheckPointAfterExtraTime) && (PreviousPositions.Any(y => y.PositionId == x.PositionId && (y.PositionState == PositionState.InLine || y.PositionState== PositionState.InLineExtraTime))|| !PreviousPositions.Any(y=> y.PositionId == x.PositionId)));

                    if (newCalledPosition != null)
                    {
                        if (!PushIsShown)
                        {
                            ShowPushAndDialog(newCalledPosition);
                        }

                        _lastNewCalledPosition = newCalledPosition;
                    }
                    else if (Positions.Length > PreviousPositions.Length)
                    {
                        Signalization.PlayAlertSound();
                        Signalization.Vibrate(1);
                    }
                }

                await Task.Delay(3000);
                await UpdatePositions();
            }
            catch (Exception)
            {
                await Task.Delay(3000);
                await UpdatePositions();
            }
        }

        /// <summary>
        /// Sets PushIsShown before anything else so overlapping polls raise no second alert. The
        /// dialog receives StopNotificationMedia as its callback; when no activity is on top, only
        /// the notification and the looping sound are raised.
        /// </summary>
        private void ShowPushAndDialog(Models.MonitoringPositionDTO newCalledPosition)
        {
            PushIsShown = true;

            if (Shop != null)
            {
                Notification = ShowNotificationService.Notificate(Shop.Name, CurrentLanguage.Translate(TranslationKey.ShopClientCalled));
            }
            else if (Line != null)
            {
                Notification = ShowNotificationService.Notificate(Line.Name, CurrentLanguage.Translate(TranslationKey.LineClientCalled));
            }
            else if (Checkpoint != null)
            {
                Notification = ShowNotificationService.Notificate(Checkpoint.Name, CurrentLanguage.Translate(TranslationKey.CheckpointClientCalled));
            }

            var activity = BeaconMonitoringApplication.TopmostActivity;
            activity?.RunOnUiThread(() => 
                CustomerAlertDialogService.ShowDialog(activity, newCalledPosition, newCalledPosition.CheckoutId, StopNotificationMedia));

            Signalization.StartPlayLoopAlertSound();
        }

        /// <summary>
        /// Resetting PushIsShown lets the next newly called position alert again. CancelAll removes
        /// every notification the app has shown through the manager, not only the stored one.
        /// </summary>
        private void StopNotificationMedia()
        {
            Signalization.StopPlayLoopAlertSound();
            PushIsShown = false;

            if (Notification != null)
            {
                NotificationManager?.CancelAll();
                Notification?.Dispose();
                Notification = null;
            }
        }

        /// <summary>
        /// Assigning through the Positions setter shifts the current set into PreviousPositions on
        /// every poll. Shop and line match by string form, e.g. StoreId 12 becomes "12" and is
        /// compared with Shop.Id.
        /// </summary>
        private void SelectNeedPositions(Models.MonitoringPositionDTO[] positions)
        {
            if (Shop != null)
            {
                Positions = positions
                    .Where(p => p.StoreId.ToString() == Shop.Id)
                    .ToArray();
                return;
            }

            if (Line != null)
            {
                Positions = positions
                    .Where(p => p.LineId.ToString() == Line.Id)
                    .ToArray();
                return;
            }

            // When neither Shop nor Line is set, this relies on Checkpoint being set, which
            // DeserializeCheckpoint ensures before polling starts.
            Positions = positions.Where(x => x.CheckoutId == Checkpoint.Id).ToArray();
        }
    }
}
