// Stand-in for Android.Content (Context, Intent, receivers, services, shared preferences) of Mono.Android.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x8000, ReorderToFront = 0x20000, NoHistory = 0x40000000, ClearTop = 0x4000000, NewTask = 0x10000000,
        SingleTop = 0x20000000, GrantReadUriPermission = 0x1,
    }

    [Flags] public enum Bind { AutoCreate = 1 }
    public enum TrimMemory { RunningModerate = 5, RunningLow = 10, RunningCritical = 15, UiHidden = 20, Background = 40, Moderate = 60, Complete = 80 }
    public enum FileCreationMode { Private = 0 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute { }

    public class ActivityNotFoundException : Java.Lang.Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Type type) { Type = type; }
        public Type Type { get; }
        public string ClassName => Type.FullName;
    }

    public interface IServiceConnection : IJavaObject
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public class Context : Java.Lang.Object
    {
        public const string BluetoothService = "bluetooth";
        public const string InputMethodService = "input_method";
        public const string TelephonyService = "phone";
        public const string VibratorService = "vibrator";

        static readonly Resources resources = new Resources();
        static readonly AssetManager assets = new AssetManager();
        static readonly ContentResolver contentResolver = new ContentResolver();
        static readonly PackageManager packageManager = new PackageManager();
        static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> receivers = new List<(BroadcastReceiver, IntentFilter, Context)>();
        static readonly List<Intent> sticky = new List<Intent>();
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static readonly Dictionary<string, object> systemServices = new Dictionary<string, object>();

        public Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : this() { }

        public virtual Context ApplicationContext => App.Application.Context;
        public virtual Context BaseContext => this;
        public Resources Resources => resources;
        public AssetManager Assets => assets;
        public ContentResolver ContentResolver => contentResolver;
        public PackageManager PackageManager => packageManager;
        public string PackageName => packageManager.PackageName;

        // The running services, by class, for a host to read.
        public static IReadOnlyCollection<Service> RunningServices { get { lock (services) return services.Values.ToList(); } }

        /// <summary>
        /// Only the Bluetooth, input method, telephony and vibrator names give a manager here; any
        /// other service name gives null, where Android returns its manager (for example for
        /// notifications or alarms).
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (systemServices)
            {
                if (systemServices.TryGetValue(name, out var known)) return (Java.Lang.Object)known;
                object service = name switch
                {
                    BluetoothService => new Bluetooth.BluetoothManager(),
                    InputMethodService => new Views.InputMethods.InputMethodManager(),
                    TelephonyService => new Telephony.TelephonyManager(),
                    VibratorService => new Vibrator(),
                    _ => null,
                };
                if (service != null) systemServices[name] = service;
                return (Java.Lang.Object)service;
            }
        }

        public virtual void StartActivity(Intent intent) => Activity.Launch(this, intent, -1);

        public ComponentName StartService(Intent intent)
        {
            // An intent without a component throws System.ArgumentException here, whereas Android
            // throws Java.Lang.IllegalArgumentException, so a catch written for the Java type does
            // not see it.
            var type = intent.ComponentType ?? throw new ArgumentException("Service intent must be explicit");
            Looper.MainLooper.Post(() =>
            {
                Service service;
                bool created;
                lock (services) created = !services.TryGetValue(type, out service);
                if (created)
                {
                    service = (Service)Activator.CreateInstance(type);
                    lock (services) services[type] = service;
                    service.OnCreate();
                }
                service.OnStartCommand(intent, 0, service.NextStartId());
            }, 0);
            return new ComponentName(type);
        }

        /// <summary>
        /// This only starts the service. Unlike Android, nothing requires the service to call
        /// StartForeground afterwards, so a service that never does is not stopped or made to fail
        /// here.
        /// </summary>
        public ComponentName StartForegroundService(Intent intent) => StartService(intent);

        public bool StopService(Intent intent)
        {
            lock (services)
                if (!services.ContainsKey(intent.ComponentType)) return false;
            Looper.MainLooper.Post(() => Service.Stop(intent.ComponentType), 0);
            return true;
        }

        internal static void StopServiceNow(Service service)
        {
            lock (services)
                if (!services.Remove(service.GetType())) return;
            service.OnDestroy();
        }

        /// <summary>
        /// The flags are ignored and a missing service is always created; on Android a binding
        /// without AutoCreate does not create the service.
        /// </summary>
        public bool BindService(Intent intent, IServiceConnection connection, Bind flags)
        {
            var type = intent.ComponentType;
            if (type == null) return false;
            Looper.MainLooper.Post(() =>
            {
                Service service;
                lock (services) services.TryGetValue(type, out service);
                if (service == null)
                {
                    service = (Service)Activator.CreateInstance(type);
                    lock (services) services[type] = service;
                    service.OnCreate();
                }
                connection.OnServiceConnected(new ComponentName(type), service.OnBind(intent));
            }, 0);
            return true;
        }

        /// <summary>
        /// The body is empty. On Android the binding ends, a service that is only bound and not
        /// started is destroyed, and a connection that is not bound throws
        /// IllegalArgumentException; here the service stays and nothing throws.
        /// </summary>
        public void UnbindService(IServiceConnection connection) { }

        // Returns the last sticky broadcast that matches; a null receiver only reads it.
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (receivers)
            {
                if (receiver != null) receivers.Add((receiver, filter, this));
                // A filter matches by action only here, whereas Android also tests the filter's
                // categories and data against each intent; Priority is never read.
                return sticky.LastOrDefault(i => filter.HasAction(i.Action));
            }
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (receivers)
                if (receivers.RemoveAll(r => r.Receiver == receiver) == 0) throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
        }

        // Delivers the intent on the main loop to every receiver whose filter has its action.
        public void SendBroadcast(Intent intent)
        {
            List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> matching;
            // Only receivers registered at run time are reached. Classes declared with
            // [BroadcastReceiver] and [IntentFilter] get nothing from this method, unlike Android,
            // which can also start declared receivers for a broadcast.
            lock (receivers) matching = receivers.Where(r => r.Filter.HasAction(intent.Action)).ToList();
            foreach (var r in matching)
                Looper.MainLooper.Post(() => r.Receiver.OnReceive(r.Context, intent), 0);
        }

        // A device state the system keeps for later receivers (e.g. the battery level), then delivered as usual.
        public void SendStickyBroadcast(Intent intent)
        {
            lock (receivers)
            {
                sticky.RemoveAll(i => i.Action == intent.Action);
                sticky.Add(intent);
            }
            SendBroadcast(intent);
        }

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { AddAction(action); }
        public void AddAction(string action) => actions.Add(action);
        public bool HasAction(string action) => actions.Contains(action);
        public int Priority { get; set; }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
        public const string ActionBatteryLow = "android.intent.action.BATTERY_LOW";
        public const string ActionBatteryOkay = "android.intent.action.BATTERY_OKAY";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }

        // The class of the activity or service the intent names.
        public Type ComponentType { get; set; }
        public string Action { get; set; }
        public Net.Uri Data { get; set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras => extras;

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        internal Intent Put(string name, object value)
        {
            (extras ??= new Bundle()).Put(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, Java.IO.ISerializable value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        public string GetStringExtra(string name) => extras?.Get(name) as string;
        public int GetIntExtra(string name, int defaultValue) => extras?.Get(name) is int i ? i : defaultValue;
        public Java.Lang.Object GetParcelableExtra(string name) => extras?.Get(name) as Java.Lang.Object;
        public IList<string> GetStringArrayListExtra(string name) => extras?.Get(name) as IList<string>;

        public override string ToString() => $"Intent {{ {Action ?? ComponentType?.Name} }}";
    }

    public class ContentResolver : Java.Lang.Object
    {
        // Content the host provides by URI (e.g. a picked file): rows of column -> value.
        public static Func<Net.Uri, IList<IDictionary<string, string>>> Provider { get; set; }

        /// <summary>
        /// Projection, selection, its arguments and sort order are ignored: every row the provider
        /// gives comes back with all its columns, where an Android provider applies them.
        /// </summary>
        public Database.ICursor Query(Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var rows = Provider?.Invoke(uri);
            return rows == null ? null : new Database.ListCursor(rows);
        }

        // The host's documents stay readable, so there is no grant to keep.
        public void TakePersistableUriPermission(Net.Uri uri, ActivityFlags modeFlags) { }
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
        void Apply();
    }

    public interface ISharedPreferences
    {
        bool Contains(string key);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    // Preferences kept as a JSON file per name in Folder.
    public sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string path;
        readonly Dictionary<string, string> values;

        public static string Folder { get; set; } = Path.Combine(Path.GetTempPath(), "android-shared-prefs");

        SharedPreferences(string path)
        {
            this.path = path;
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        internal static SharedPreferences Open(string name)
        {
            var path = Path.Combine(Folder, name + ".json");
            lock (open)
                return open.TryGetValue(path, out var p) ? p : open[path] = new SharedPreferences(path);
        }

        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        public string GetString(string key, string defValue) { lock (values) return values.TryGetValue(key, out var v) ? v : defValue; }
        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly List<Action<Dictionary<string, string>>> changes = new List<Action<Dictionary<string, string>>>();
            public Editor(SharedPreferences owner) { this.owner = owner; }
            ISharedPreferencesEditor Change(Action<Dictionary<string, string>> change) { changes.Add(change); return this; }
            public ISharedPreferencesEditor PutString(string key, string value) => Change(v => v[key] = value);
            public ISharedPreferencesEditor Remove(string key) => Change(v => v.Remove(key));
            /// <summary>
            /// Apply writes the file at once on the calling thread, where Android updates memory at
            /// once and writes to disk in the background.
            /// </summary>
            public void Apply() => Commit();

            public bool Commit()
            {
                lock (owner.values)
                {
                    // The queued changes are not cleared, so committing the same editor again
                    // replays them; Android's editor empties its pending changes after each
                    // commit.
                    changes.ForEach(c => c(owner.values));
                    Directory.CreateDirectory(Path.GetDirectoryName(owner.path));
                    File.WriteAllText(owner.path, JsonSerializer.Serialize(owner.values));
                }
                return true;
            }
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80, ScreenLayout = 0x100, ScreenSize = 0x400 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
    public enum Permission { Denied = -1, Granted = 0 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        public const string FeatureMicrophone = "android.hardware.microphone";

        // What the device is: its package, version and features, as the host sets them.
        string packageName, versionName;
        public string PackageName { get => packageName ?? App.Application.Context?.GetType().Namespace?.ToLowerInvariant(); set => packageName = value; }
        public string VersionName { get => versionName ?? App.Application.Context?.GetType().Assembly.GetName().Version?.ToString(3); set => versionName = value; }
        public static ISet<string> Features { get; } = new HashSet<string>();

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            // Only the app's own package is known: any other name throws NameNotFoundException
            // here, even the name of a package installed on a real device.
            if (packageName != PackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = VersionName };
        }

        public bool HasSystemFeature(string name) => Features.Contains(name);

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string message) : base(message) { }
        }
    }
}
