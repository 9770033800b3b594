// Stand-in for the device APIs of Mono.Android (Bluetooth, NFC, media, telephony, settings, speech): input comes from the host, output is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Bluetooth
{
    public class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionStateChanged = "android.bluetooth.adapter.action.STATE_CHANGED";
        public const string ExtraState = "android.bluetooth.adapter.extra.STATE";
        static BluetoothAdapter adapter = new BluetoothAdapter();

        // The device's radio: null when the host says it has none.
        public static BluetoothAdapter DefaultAdapter => adapter;
        public static void SetPresent(bool present) { adapter = present ? adapter ?? new BluetoothAdapter() : null; }

        // Switched on, as on most phones, until the host switches it off.
        public bool IsEnabled { get; private set; } = true;
        public ICollection<BluetoothDevice> BondedDevices { get; } = new List<BluetoothDevice>();

        /// <summary>
        /// Switches on at once with a single broadcast. Android turns the radio on in the
        /// background and broadcasts each state it passes through.
        /// </summary>
        public bool Enable()
        {
            Console.WriteLine("[bluetooth enable]");
            SetEnabled(true);
            return true;
        }

        public bool CancelDiscovery() => true;

        // The host switches the radio; receivers get ACTION_STATE_CHANGED as on a device.
        public void SetEnabled(bool enabled)
        {
            if (IsEnabled == enabled) return;
            IsEnabled = enabled;
            Application.Context?.SendBroadcast(new Intent(ActionStateChanged).PutExtra(ExtraState, enabled ? 12 : 10));
        }
    }

    public class BluetoothManager : Java.Lang.Object
    {
        public BluetoothAdapter Adapter => BluetoothAdapter.DefaultAdapter;
    }

    public class BluetoothDevice : Java.Lang.Object
    {
        readonly List<BluetoothGatt> connections = new List<BluetoothGatt>();

        public BluetoothDevice(string name, string address) { Name = name; Address = address; }
        public string Name { get; }
        public string Address { get; }

        public BluetoothGatt ConnectGatt(Context context, bool autoConnect, BluetoothGattCallback callback)
        {
            var gatt = new BluetoothGatt(this, callback);
            connections.Add(gatt);
            Console.WriteLine($"[bluetooth connect {Name}]");
            Looper.MainLooper.Post(() => callback.OnConnectionStateChange(gatt, GattStatus.Success, ProfileState.Connected), 0);
            return gatt;
        }

        internal void Forget(BluetoothGatt gatt) => connections.Remove(gatt);

        // The host sends data from the device (e.g. a code read by a paired scanner) to every open connection.
        public void Notify(byte[] value)
        {
            foreach (var gatt in connections.Where(g => g.Connected).ToList())
                gatt.Callback.OnCharacteristicChanged(gatt, new BluetoothGattCharacteristic(value));
        }
    }

    public enum GattStatus { Success = 0, Failure = 257 }
    public enum ProfileState { Disconnected = 0, Connecting = 1, Connected = 2, Disconnecting = 3 }

    public class BluetoothGatt : Java.Lang.Object
    {
        internal BluetoothGatt(BluetoothDevice device, BluetoothGattCallback callback) { Device = device; Callback = callback; }
        public BluetoothDevice Device { get; }
        internal BluetoothGattCallback Callback { get; }
        internal bool Connected { get; private set; } = true;

        public void Disconnect()
        {
            if (!Connected) return;
            Connected = false;
            Console.WriteLine($"[bluetooth disconnect {Device.Name}]");
            Looper.MainLooper.Post(() => Callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Disconnected), 0);
        }

        // Frees the client: the scanner forgets it.
        public void Close() => Device.Forget(this);
    }

    public class BluetoothGattCharacteristic : Java.Lang.Object
    {
        readonly byte[] value;
        public BluetoothGattCharacteristic(byte[] value) { this.value = value; }
        public byte[] GetValue() => value;
    }

    public abstract class BluetoothGattCallback : Java.Lang.Object
    {
        public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState) { }
        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) { }
    }
}

namespace Android.Nfc
{
    public sealed class Tag : Java.Lang.Object, IParcelable
    {
        readonly byte[] id;
        public Tag(byte[] id) { this.id = id; }
        public byte[] GetId() => (byte[])id.Clone();
    }

    public class NfcAdapter : Java.Lang.Object
    {
        public const string ActionNdefDiscovered = "android.nfc.action.NDEF_DISCOVERED";
        public const string ActionTagDiscovered = "android.nfc.action.TAG_DISCOVERED";
        public const string ActionTechDiscovered = "android.nfc.action.TECH_DISCOVERED";
        public const string ExtraTag = "android.nfc.extra.TAG";

        static NfcAdapter adapter = new NfcAdapter();
        (Activity Activity, PendingIntent Intent)? dispatch;

        // The device's NFC reader: null when the host says it has none.
        public static NfcAdapter GetDefaultAdapter(Context context) => adapter;
        public static void SetPresent(bool present) { adapter = present ? adapter ?? new NfcAdapter() : null; }
        public static NfcAdapter Current => adapter;

        /// <summary>
        /// Filters and tech lists are ignored here, so any card reaches the activity, always as a
        /// tag-discovered intent. Android matches them.
        /// </summary>
        public void EnableForegroundDispatch(Activity activity, PendingIntent intent, Content.IntentFilter[] filters, string[][] techLists) => dispatch = (activity, intent);

        public void DisableForegroundDispatch(Activity activity)
        {
            if (dispatch?.Activity == activity) dispatch = null;
        }

        // The host holds a card to the reader: the activity in the foreground gets it; returns false when none listens.
        public bool Discover(byte[] id)
        {
            if (dispatch == null) return false;
            dispatch.Value.Intent.Send(new Intent(ActionTagDiscovered).Put(ExtraTag, new Tag(id)));
            return true;
        }
    }
}

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        Net.Uri source;

        public bool Looping { get; set; }
        public bool IsPlaying { get; private set; }
        public void SetDataSource(Context context, Net.Uri uri) { source = uri; }
        public void Prepare() { if (source == null) throw new Java.Lang.IllegalStateException("No data source"); }
        public void Start() { IsPlaying = true; Console.WriteLine($"[sound {source?.Describe()}{(Looping ? " looping" : "")}]"); }
        public void Stop() { if (IsPlaying) Console.WriteLine($"[sound stop {source?.Describe()}]"); IsPlaying = false; }
        public void Reset() { Stop(); source = null; }
        /// <summary>
        /// Only resets here, so the player can be set up again. A player released on Android can't
        /// be used.
        /// </summary>
        public void Release() => Reset();
    }

    public class Ringtone : Java.Lang.Object
    {
        // How long a played sound lasts here.
        public static TimeSpan Length { get; set; } = TimeSpan.FromSeconds(1);
        readonly Net.Uri uri;
        DateTime until;

        internal Ringtone(Net.Uri uri) { this.uri = uri; }

        public bool IsPlaying => DateTime.UtcNow < until;
        public void Play() { until = DateTime.UtcNow + Length; Console.WriteLine($"[sound {uri.Describe()}]"); }
        public void Stop() { until = default; Console.WriteLine($"[sound stop {uri.Describe()}]"); }
    }

    public static class RingtoneManager
    {
        public static Ringtone GetRingtone(Context context, Net.Uri ringtoneUri) => new Ringtone(ringtoneUri);
    }
}

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object { }
}

namespace Android.Provider
{
    public static class Settings
    {
        // Whether the user allowed drawing over other apps, as the host sets it.
        public static bool OverlaysAllowed { get; set; }
        public static bool CanDrawOverlays(Context context) => OverlaysAllowed;

        public static class Secure
        {
            public const string AndroidId = "android_id";

            // The secure settings; android_id defaults to one derived from this machine.
            public static IDictionary<string, string> Values { get; } = new Dictionary<string, string>
            {
                [AndroidId] = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(
                    System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).Substring(0, 16).ToLowerInvariant(),
            };

            public static string GetString(ContentResolver resolver, string name) => Values.TryGetValue(name, out var v) ? v : null;
        }
    }
}

namespace Android.Speech
{
    public static class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraLanguage = "android.speech.extra.LANGUAGE";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string ExtraMaxResults = "android.speech.extra.MAX_RESULTS";
        public const string ExtraResults = "android.speech.extra.RESULTS";
        public const string ExtraSpeechInputCompleteSilenceLengthMillis = "android.speech.extras.SPEECH_INPUT_COMPLETE_SILENCE_LENGTH_MILLIS";
        public const string ExtraSpeechInputMinimumLengthMillis = "android.speech.extras.SPEECH_INPUT_MINIMUM_LENGTH_MILLIS";
        public const string ExtraSpeechInputPossiblyCompleteSilenceLengthMillis = "android.speech.extras.SPEECH_INPUT_POSSIBLY_COMPLETE_SILENCE_LENGTH_MILLIS";
        public const string LanguageModelFreeForm = "free_form";
    }
}
