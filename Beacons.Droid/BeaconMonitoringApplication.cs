/*
 * Tracks whether the app is in the foreground or background and tells Core.Application to pause or
 * resume to match. In OnCreate the class registers itself as the activity lifecycle listener. It
 * keeps a list of live activities, with the topmost last, and records the name of the latest
 * lifecycle callback. Create, start, resume and destroy call MoveToForeground. The app goes to the
 * background on a trim-memory call after a Stop, or when the screen turns off, but not while
 * CheckpointBeaconDroidService is started. The static Background flag stops Pause or Resume from
 * being sent twice in a row.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.OS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Telephony;
using Beacons.Core;
using Beacons.Core.ViewModels;
using Beacons.Droid.Views;
using EnCore;
using EnCore.Legacy;
using EnCore.Network.Android;
using Org.Altbeacon.Beacon;
using Application = Android.App.Application;
using Xamarin.Essentials;

namespace Beacons.Droid
{
    [Application(Theme = "@style/Theme.BeaconMonitor.Main", 
				 Icon = "@mipmap/icon_app",
				 LargeHeap = true)]
    public class BeaconMonitoringApplication : Application,
        Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// Name of the most recent lifecycle callback from any activity; OnTrimMemory only compares
        /// it with "Stop".
        /// </summary>
        private static string _stateOfLifecycle;
        /// <summary>
        /// Activities in creation order, added on create and removed on destroy; public and static
        /// so other classes can find the current screen.
        /// </summary>
        public static List<Activity> ActivityStack = new List<Activity>();

        /// <summary>
        /// Null when the list is empty or when the last activity does not derive from BaseActivity.
        /// </summary>
        public static BaseActivity TopmostActivity => ActivityStack.LastOrDefault() as BaseActivity;
        /// <summary>
        /// Set by resume and cleared by pause, whichever activity fires them.
        /// </summary>
        public static bool ActivityVisible { get; private set; }

        public static bool Background { get; private set; }
        
        private readonly ScreenOffReceiver _screenOffReceiver = new ScreenOffReceiver();

        public BeaconMonitoringApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            AppSettings.FakesMode = false;
            base.OnCreate();

            // Runs before the callbacks and the receiver below are registered, so none of them can
            // fire before the modules are in place.
            Bootstrapper.Run(new AndroidBindingsModule(), new CoreModule(), new NetworkModule(), new ViewsModule(this));
            
            RegisterActivityLifecycleCallbacks(this);
            var screenFilter = new IntentFilter();
            // Only screen-off is watched; the return to the foreground comes from the activity
            // callbacks instead.
            screenFilter.AddAction("android.intent.action.SCREEN_OFF");
            RegisterReceiver(_screenOffReceiver, screenFilter);

            Xamarin.Essentials.Platform.Init(this);
        }
        
        /// <summary>
        /// async void because the lifecycle interface returns void; the delay inside
        /// MoveToForeground does not hold up the callback.
        /// </summary>
        public async void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            ActivityStack.Add(activity);
            _stateOfLifecycle = "Create";
            await MoveToForeground();
        }

        public async void OnActivityDestroyed(Activity activity)
        {
            // Destroy also calls MoveToForeground, which does nothing unless Background was set
            // earlier.
            ActivityStack.Remove(activity);
            _stateOfLifecycle = "Destroy";
            await MoveToForeground();
        }

        /// <summary>
        /// Pause and Stop only record state; moving to the background is left to OnTrimMemory and
        /// the screen-off receiver.
        /// </summary>
        public void OnActivityPaused(Activity activity)
        {
            ActivityVisible = false;
            _stateOfLifecycle = "Pause";
        }
        
        public async void OnActivityResumed(Activity activity)
        {
            ActivityVisible = true;
            _stateOfLifecycle = "Resume";
            await MoveToForeground();
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public async void OnActivityStarted(Activity activity)
        {
            _stateOfLifecycle = "Start";
            await MoveToForeground();
        }

        public void OnActivityStopped(Activity activity)
        {
            _stateOfLifecycle = "Stop";
        }

        /// <summary>
        /// Moves to the background only when the latest callback from any activity was Stop, with
        /// no start or resume after it.
        /// </summary>
        public override async void OnTrimMemory(TrimMemory level)
        {
            base.OnTrimMemory(level);
            if (_stateOfLifecycle == "Stop")
            {
                await MoveToBackground();
            }
        }

        /// <summary>
        /// Screen-off pauses the app unless the monitoring service is running; MoveToBackground
        /// repeats that check itself.
        /// </summary>
        private class ScreenOffReceiver : BroadcastReceiver
        {
            public override async void OnReceive(Context context, Intent intent)
            {
                if (!CheckpointBeaconDroidService.IsStarted)
                {
                    await MoveToBackground();
                }
            }
        }

        /// <summary>
        /// Background is set before Pause is awaited, so a second call during the await returns
        /// early.
        /// </summary>
        private static async Task MoveToBackground()
        {
            if (Background || CheckpointBeaconDroidService.IsStarted)
            {
                return;
            }
            Background = true;
            await Core.Application.Pause();
        }

        private static async Task MoveToForeground()
        {
            // The flag is read only after the 300 ms wait, so Resume is sent only if the app is
            // still marked as in the background at that point.
            await Task.Delay(300);
            if (!Background)
            {
                return;
            }
            Background = false;
            await Core.Application.Resume();
        }
    }
}
