// Stand-in for Android.App (Application, Activity with its back stack, Service, Dialog, AlertDialog, pickers) of Mono.Android.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }
    public enum StartCommandResult { NotSticky = 2, Sticky = 1, RedeliverIntent = 3 }
    [Flags] public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Icon { get; set; }
        public bool LargeHeap { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public Views.SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public IntentFilterAttribute(string[] actions, string[] categories) : this(actions) { Categories = categories; }
        public string[] Actions { get; }
        public string[] Categories { get; }
        public int Priority { get; set; }
    }

    public class Application : ContextWrapper
    {
        readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() { Register(); }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Register(); }

        void Register()
        {
            Context = this;
            AppResources.Use(GetType().Assembly);
        }

        // The running application.
        public static Context Context { get; private set; }
        public override Context ApplicationContext => this;

        public virtual void OnCreate() { }
        public virtual void OnTrimMemory(TrimMemory level) { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);

        internal static void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            if (Context is Application app) app.callbacks.ToList().ForEach(call);
        }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public class Activity : Views.ContextThemeWrapper
    {
        static readonly List<Activity> stack = new List<Activity>();
        Window window;
        bool creating, started, resumed;
        Activity caller;
        int requestCode = -1;
        Result resultCode = Result.Canceled;
        Intent resultData;

        public Activity() { AppResources.Use(GetType().Assembly); }

        // The back stack, bottom first; its last entry is on screen.
        public static IReadOnlyList<Activity> Stack { get { lock (stack) return stack.ToList(); } }
        public static Activity Top { get { lock (stack) return stack.LastOrDefault(); } }

        public Intent Intent { get; set; }
        public Application Application => (Application)App.Application.Context;
        public Window Window => window ??= new Window(this);
        public string Title { get; set; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; private set; }
        public bool IsResumed => resumed;
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);

        // The options menu made by OnCreateOptionsMenu once the activity is resumed.
        public IMenu OptionsMenu { get; private set; }

        public View ContentView => ((ViewGroup)Window.DecorView).GetChildAt(0);

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

        public virtual void SetContentView(View view)
        {
            var decor = (ViewGroup)Window.DecorView;
            decor.RemoveAllViews();
            decor.AddView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            decor.Attach(true);
        }

        public void AddContentView(View view, ViewGroup.LayoutParams layoutParams)
        {
            var decor = (ViewGroup)Window.DecorView;
            decor.AddView(view, layoutParams);
            decor.Attach(true);
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void RunOnUiThread(Action action) => Looper.MainLooper.Run(action);

        protected virtual void OnCreate(Bundle savedInstanceState) => Application.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        protected virtual void OnStart() => Application.Dispatch(c => c.OnActivityStarted(this));
        protected virtual void OnResume() => Application.Dispatch(c => c.OnActivityResumed(this));
        protected virtual void OnPause() => Application.Dispatch(c => c.OnActivityPaused(this));
        protected virtual void OnStop() => Application.Dispatch(c => c.OnActivityStopped(this));
        protected virtual void OnDestroy() => Application.Dispatch(c => c.OnActivityDestroyed(this));
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        protected virtual void OnSaveInstanceState(Bundle outState) => Application.Dispatch(c => c.OnActivitySaveInstanceState(this, outState));
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // In this stub, Back runs OnBackPressed on key down. Android's Activity only starts
            // tracking the key on key down and calls OnBackPressed on key up.
            if (keyCode != Keycode.Back) return false;
            OnBackPressed();
            return true;
        }

        // Picks an options item by id (Android.Resource.Id.Home is the toolbar's up button).
        public bool SelectOptionsItem(int itemId)
        {
            var item = Enumerable.Range(0, OptionsMenu?.Size() ?? 0).Select(i => OptionsMenu.GetItem(i)).FirstOrDefault(i => i.ItemId == itemId)
                ?? new Menu().Add(itemId, null);
            return OnOptionsItemSelected(item);
        }

        public override void StartActivity(Intent intent) => Launch(this, intent, -1);
        public void StartActivityForResult(Intent intent, int requestCode) => Launch(this, intent, requestCode);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data)
        {
            this.resultCode = resultCode;
            resultData = data;
        }

        // Finishing is done on the main loop, as on a device.
        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            if (!creating) Looper.MainLooper.Post(Remove, 0);
        }

        static (Activity Activity, int RequestCode)? picker;

        // The host picks a document in the open picker (null cancels it); false when none is open.
        public static bool PickDocument(Net.Uri uri)
        {
            if (picker is not var (activity, code)) return false;
            picker = null;
            Looper.MainLooper.Post(() => activity.OnActivityResult(code, uri == null ? Result.Canceled : Result.Ok, uri == null ? null : new Intent { Data = uri }), 0);
            return true;
        }

        static LaunchMode ModeOf(Type type) => type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode ?? LaunchMode.Multiple;

        internal static void Launch(Context from, Intent intent, int requestCode)
        {
            var type = intent.ComponentType;
            // In this stub a dial intent is only printed; on a device it opens the phone app.
            if (type == null && intent.Action == Intent.ActionDial)
            {
                Console.WriteLine($"[dial {intent.Data}]");
                return;
            }
            // The device's browser takes a web address.
            if (type == null && intent.Action == Intent.ActionView && intent.Data?.Scheme is "http" or "https")
            {
                Console.WriteLine($"[browser {intent.Data}]");
                return;
            }
            if (type == null && intent.Action == Intent.ActionOpenDocument && from is Activity picking)
            {
                Console.WriteLine($"[document picker {intent.Type}]");
                picker = (picking, requestCode);
                return;
            }
            // Implicit intents other than the three cases above throw in this stub, while Android
            // resolves them against the installed apps.
            if (type == null || !typeof(Activity).IsAssignableFrom(type)) throw new ActivityNotFoundException("No Activity found to handle " + intent);
            // As on Android, the new activity comes up after the caller's handler returns.
            Looper.MainLooper.Post(() =>
            {
                var mode = ModeOf(type);
                Activity existing;
                lock (stack) existing = stack.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
                var top = Top;
                // In this stub's single back stack, SingleInstance is treated like SingleTask and
                // clears the activities above the existing one. On Android a SingleInstance
                // activity lives alone in its own task.
                bool reuse = existing != null && (existing == top && (mode == LaunchMode.SingleTop || intent.Flags.HasFlag(ActivityFlags.SingleTop))
                    || mode == LaunchMode.SingleTask || mode == LaunchMode.SingleInstance
                    || intent.Flags.HasFlag(ActivityFlags.ClearTop) && intent.Flags.HasFlag(ActivityFlags.SingleTop));
                if (existing != null && (reuse || intent.Flags.HasFlag(ActivityFlags.ClearTop)))
                {
                    foreach (var above in Stack.SkipWhile(a => a != existing).Skip(1).Reverse().ToList()) above.Destroy();
                    if (reuse)
                    {
                        existing.Intent = intent;
                        existing.OnNewIntent(intent);
                        existing.Show();
                        return;
                    }
                    existing.Destroy();
                }
                var activity = (Activity)Activator.CreateInstance(type);
                activity.Intent = intent;
                activity.caller = from as Activity;
                activity.requestCode = requestCode;
                top = Top;
                if (top != null && top.resumed) { top.resumed = false; top.OnPause(); }
                lock (stack) stack.Add(activity);
                activity.creating = true;
                activity.OnCreate(null);
                activity.creating = false;
                if (activity.IsFinishing)
                {
                    activity.Remove();
                    return;
                }
                activity.Show();
                if (top != null && top.started && top != Top) { top.started = false; top.OnStop(); }
            }, 0);
        }

        // Brings the activity to the screen: started, resumed, options menu made.
        void Show()
        {
            if (!started) { started = true; OnStart(); }
            if (!resumed) { resumed = true; OnResume(); }
            if (OptionsMenu == null)
            {
                var menu = new Menu();
                if (OnCreateOptionsMenu(menu)) OptionsMenu = menu;
            }
        }

        void Remove()
        {
            bool wasTop = Top == this;
            if (resumed) { resumed = false; OnPause(); }
            Activity below;
            lock (stack)
            {
                stack.Remove(this);
                below = stack.LastOrDefault(a => !a.IsFinishing);
            }
            if (wasTop && below != null)
            {
                if (requestCode >= 0 && caller == below) below.OnActivityResult(requestCode, resultCode, resultData);
                below.Show();
            }
            Destroy();
        }

        void Destroy()
        {
            IsFinishing = true;
            lock (stack) stack.Remove(this);
            if (resumed) { resumed = false; OnPause(); }
            if (started) { started = false; OnStop(); }
            if (IsDestroyed) return;
            IsDestroyed = true;
            OnDestroy();
        }
    }

    public abstract class Service : ContextWrapper
    {
        int startId;
        public Application Application => (Application)App.Application.Context;
        public Notification ForegroundNotification { get; private set; }

        internal int NextStartId() => ++startId;
        internal static void Stop(Type type)
        {
            var service = RunningServices.FirstOrDefault(s => s.GetType() == type);
            if (service != null) StopServiceNow(service);
        }

        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnDestroy() { }
        public void StopSelf() => Looper.MainLooper.Post(() => StopServiceNow(this), 0);

        /// <summary>
        /// This stub only records and prints the notification; Android also posts it and makes the
        /// service a foreground service.
        /// </summary>
        public void StartForeground(int id, Notification notification)
        {
            ForegroundNotification = notification;
            Console.WriteLine($"[foreground notification {notification}]");
        }

    }

    public class Notification : Java.Lang.Object
    {
        public Notification(string title, string text) { Title = title; Text = text; }
        public string Title { get; }
        public string Text { get; }
        public override string ToString() => Title + ": " + Text;
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Context context, Intent intent) { Context = context; Intent = intent; }
        public Context Context { get; }
        public Intent Intent { get; }

        /// <summary>
        /// This stub ignores requestCode and flags, so each call gives a new PendingIntent. Android
        /// uses them to match an existing one and, with UpdateCurrent, to update its extras.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent);

        // Launches what the intent says, with the extras the sender adds (e.g. an NFC tag).
        public void Send(Intent fillIn)
        {
            // In this stub the fill-in's action always replaces the stored one and its extras are
            // always added. Android sets the action only where the stored intent has none, and
            // ignores the fill-in entirely for an Immutable PendingIntent.
            foreach (var key in fillIn?.Extras?.KeySet() ?? Enumerable.Empty<string>()) Intent.Put(key, fillIn.Extras.Get(key));
            if (fillIn?.Action != null) Intent.Action = fillIn.Action;
            Context.StartActivity(Intent);
        }
    }

    [Flags] public enum PendingIntentFlags { UpdateCurrent = 0x8000000, Immutable = 0x4000000, Mutable = 0x2000000 }

    public class Dialog : Java.Lang.Object
    {
        static readonly List<Dialog> showing = new List<Dialog>();
        bool created, cancelable = true, canceledOnTouchOutside = true;
        Window window;

        public Dialog(Context context) { Context = context; }
        public Dialog(Context context, int themeResId) : this(context) { ThemeResId = themeResId; }

        // The dialogs on screen, oldest first.
        public static IReadOnlyList<Dialog> Showing { get { lock (showing) return showing.ToList(); } }

        public Context Context { get; }
        public int ThemeResId { get; }
        public Window Window => window ??= new Window(Context);
        public bool IsShowing { get; private set; }
        public bool Cancelable => cancelable;
        public View ContentView => ((ViewGroup)Window.DecorView).GetChildAt(0);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }

        public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.From(Context).Inflate(layoutResID, null));

        public void SetContentView(View view)
        {
            var decor = (ViewGroup)Window.DecorView;
            decor.RemoveAllViews();
            decor.AddView(view);
            decor.Attach(true);
        }

        public T FindViewById<T>(int id) where T : View => (T)Window.DecorView.FindViewById(id);

        public void SetCancelable(bool flag) { cancelable = flag; }
        public void SetCanceledOnTouchOutside(bool cancel) { canceledOnTouchOutside = cancel; if (cancel) cancelable = true; }

        public virtual void Show()
        {
            if (IsShowing) return;
            if (!created) { created = true; OnCreate(null); }
            IsShowing = true;
            lock (showing) showing.Add(this);
            OnStart();
            Console.WriteLine($"[dialog {GetType().Name}]");
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            lock (showing) showing.Remove(this);
            OnStop();
        }

        /// <summary>
        /// In this stub Cancel is only Dismiss; Android's Cancel also notifies the dialog's cancel
        /// listener before dismissing.
        /// </summary>
        public void Cancel() => Dismiss();

        public virtual void OnBackPressed() { if (cancelable) Cancel(); }

        // A touch outside the content cancels it when so set.
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            // In this stub any Up event cancels, wherever it lands and even after
            // SetCancelable(false). Android cancels only for a touch outside the window, and only
            // while the dialog is cancelable.
            if (IsShowing && canceledOnTouchOutside && e.Action == MotionEventActions.Up)
            {
                Cancel();
                return true;
            }
            return false;
        }
    }

    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3;
        readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        protected AlertDialog(Context context) : base(context) { }

        public string Title { get; private set; }
        public string Message { get; private set; }

        // The buttons carry android.R.id.button1..3 as on a device.
        public Button GetButton(int whichButton) => FindViewById<Button>(16908312 - whichButton);

        // Content: title, message and a button per set button; a tap runs its handler and dismisses.
        protected override void OnCreate(Bundle savedInstanceState)
        {
            var content = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (Title != null) content.AddView(new TextView(Context) { Text = Title });
            if (Message != null) content.AddView(new TextView(Context) { Text = Message });
            foreach (var b in buttons.OrderByDescending(b => b.Key))
            {
                var button = new Button(Context) { Id = 16908312 - b.Key, Text = b.Value.Text };
                var which = b.Key;
                button.Click += (s, e) =>
                {
                    b.Value.Handler?.Invoke(this, new DialogClickEventArgs(which));
                    Dismiss();
                };
                content.AddView(button);
            }
            SetContentView(content);
        }

        public override string ToString() => $"AlertDialog {Title}: {Message} [{string.Join("|", buttons.Values.Select(b => b.Text))}]";

        internal void Configure(string title, string message, bool cancelable, IEnumerable<KeyValuePair<int, (string, EventHandler<DialogClickEventArgs>)>> buttons)
        {
            Title = title;
            Message = message;
            SetCancelable(cancelable);
            foreach (var b in buttons) this.buttons[b.Key] = b.Value;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly AlertParams p = new AlertParams();
            public Builder(Context context) { this.context = context; }
            public Builder SetTitle(string title) { p.Title = title; return this; }
            public Builder SetMessage(string message) { p.Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { p.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { p.Buttons[ButtonPositive] = (text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { p.Buttons[ButtonNegative] = (text, handler); return this; }
            public AlertDialog Create() => p.Apply(new AlertDialog(context));
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }

    internal sealed class AlertParams
    {
        public string Title, Message;
        public bool Cancelable = true;
        public readonly Dictionary<int, (string, EventHandler<DialogClickEventArgs>)> Buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        public T Apply<T>(T dialog) where T : AlertDialog { dialog.Configure(Title, Message, Cancelable, Buttons); return dialog; }
    }

    public class DatePickerDialog : AlertDialog
    {
        readonly EventHandler<DateSetEventArgs> callBack;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            this.callBack = callBack;
            Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
        }

        public DateTime Date { get; private set; }

        // The host picks a date: the callback runs and the dialog closes.
        public void SetDate(DateTime date)
        {
            Date = date;
            callBack?.Invoke(this, new DateSetEventArgs(date));
            Dismiss();
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; }
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        readonly EventHandler<TimeSetEventArgs> callBack;

        /// <summary>
        /// This stub ignores is24HourView; Android uses it to choose the clock's format.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            this.callBack = callBack;
            HourOfDay = hourOfDay;
            Minute = minute;
        }

        public int HourOfDay { get; private set; }
        public int Minute { get; private set; }

        public void SetTime(int hourOfDay, int minute)
        {
            HourOfDay = hourOfDay;
            Minute = minute;
            callBack?.Invoke(this, new TimeSetEventArgs(hourOfDay, minute));
            Dismiss();
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }
}

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
    }
}
