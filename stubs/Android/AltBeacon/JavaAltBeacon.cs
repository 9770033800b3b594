// Stand-in for the Java side of the AltBeacon library (BeaconManager, BeaconParser, Beacon, Region, Identifier) that the binding in 005 calls through JNI, scanning a simulated radio.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Android.Bluetooth;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon
{
    // The beacons in range of the device, as the host sets them (an iBeacon each).
    public static class BeaconRadio
    {
        static readonly List<JavaAltBeacon.JBeacon> beacons = new List<JavaAltBeacon.JBeacon>();

        internal static IReadOnlyList<JavaAltBeacon.JBeacon> Beacons { get { lock (beacons) return beacons.ToList(); } }

        // Lines "uuid major minor rssi battery" for a host to print.
        public static IEnumerable<string> Describe() => Beacons.Select(b => $"{b} rssi {b.Rssi} battery {b.Battery}");

        public static void Show(string uuid, int major, int minor, int rssi, int battery = 0, int txPower = -59)
        {
            var beacon = new JavaAltBeacon.JBeacon(JavaAltBeacon.JIdentifier.Parse(uuid), JavaAltBeacon.JIdentifier.Parse(major.ToString()),
                JavaAltBeacon.JIdentifier.Parse(minor.ToString()), rssi, txPower, battery);
            lock (beacons)
            {
                beacons.RemoveAll(b => b.ToString() == beacon.ToString());
                beacons.Add(beacon);
            }
        }

        public static void Hide(string uuid, int major, int minor)
        {
            var id = $"{JavaAltBeacon.JIdentifier.Parse(uuid)} {major} {minor}";
            lock (beacons) beacons.RemoveAll(b => b.ToString() == id);
        }

        public static void Clear() { lock (beacons) beacons.Clear(); }

        // The system stops AltBeacon's BeaconService (the manager loses its binding), or starts it again.
        public static void Service(bool running) => JavaAltBeacon.JBeaconManager.SetService(running);
    }

    static unsafe class JavaAltBeacon
    {
        static int registered;

        public static void EnsureRegistered()
        {
            if (Interlocked.Exchange(ref registered, 1) == 1) return;
            JavaSide.Register("org/altbeacon/beacon/BeaconManager",
                (sig, a) => new JBeaconManager(),
                (member, a) => member == "getInstanceForApplication.(Landroid/content/Context;)Lorg/altbeacon/beacon/BeaconManager;"
                    ? JBeaconManager.Instance : Properties.Invoke(JavaSide.StaticFields("org/altbeacon/beacon/BeaconManager"), member, a));
            JavaSide.Register("org/altbeacon/beacon/BeaconParser",
                (sig, a) => new JBeaconParser(),
                (member, a) => Properties.Invoke(JavaSide.StaticFields("org/altbeacon/beacon/BeaconParser"), member, a));
            JavaSide.Register("org/altbeacon/beacon/Identifier",
                (sig, a) => throw new NotSupportedException("new Identifier" + sig),
                (member, a) => member == "parse.(Ljava/lang/String;)Lorg/altbeacon/beacon/Identifier;" ? JIdentifier.Parse(Str(a[0]))
                    : throw new NotSupportedException(member));
            JavaSide.Register("org/altbeacon/beacon/Region",
                (sig, a) => sig == "(Ljava/lang/String;Lorg/altbeacon/beacon/Identifier;Lorg/altbeacon/beacon/Identifier;Lorg/altbeacon/beacon/Identifier;)V"
                    ? new JRegion(Str(a[0]), (JIdentifier)Obj(a[1]), (JIdentifier)Obj(a[2]), (JIdentifier)Obj(a[3])) : throw new NotSupportedException("new Region" + sig),
                (member, a) => throw new NotSupportedException(member));
        }

        static string Str(JniArgumentValue v) => (string)JniHandles.FromHandle(v.l);
        static object Obj(JniArgumentValue v) => JniHandles.FromHandle(v.l);
        static object JavaOf(object o) => o is IJavaObject j ? JniHandles.FromHandle(j.Handle) : o;

        // Plain getters and setters: setX(v) keeps a value, getX()/isX() reads it back (Java's default when never set).
        static class Properties
        {
            public static object Invoke(IDictionary<string, object> values, string member, JniArgumentValue* a)
            {
                var name = member.Substring(0, member.IndexOf('.'));
                var sig = member.Substring(member.IndexOf('.') + 1);
                var ret = sig.Substring(sig.IndexOf(')') + 1);
                var arg = sig.Substring(1, sig.IndexOf(')') - 1);
                if (name.StartsWith("set") && ret == "V" && arg.Length > 0)
                {
                    values[name.Substring(3)] = arg[0] switch { 'J' => a[0].j, 'I' => a[0].i, 'Z' => a[0].z, 'D' => a[0].d, _ => Obj(a[0]) };
                    return null;
                }
                var key = name.StartsWith("get") ? name.Substring(3) : name.StartsWith("is") ? name.Substring(2) : null;
                if (key == null || arg.Length > 0) throw new NotSupportedException("AltBeacon stand-in has no " + member);
                return values.TryGetValue(key, out var v) ? v : ret switch { "J" => 0L, "I" => 0, "Z" => false, "D" => 0.0, _ => null };
            }
        }

        public sealed class JIdentifier : JavaSide.JavaObject
        {
            readonly string value;
            JIdentifier(string value) : base(JavaClass.Get("org/altbeacon/beacon/Identifier")) { this.value = value; }

            // A UUID, a decimal number (0..65535) or a 0x hex string, normalised as AltBeacon does.
            public static JIdentifier Parse(string text)
            {
                if (text == null) throw new Java.Lang.NullPointerException("Identifiers cannot be constructed from null pointers");
                if (Guid.TryParse(text, out var uuid)) return new JIdentifier(uuid.ToString("D"));
                if (int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out var n) && n <= 65535) return new JIdentifier(n.ToString(CultureInfo.InvariantCulture));
                // Any text starting with 0x is accepted here without checking the remaining
                // characters; AltBeacon's Identifier.parse throws IllegalArgumentException for a
                // 0x string containing non-hex characters.
                if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) return new JIdentifier(text.ToLowerInvariant());
                throw JavaSide.Throwable("java/lang/IllegalArgumentException", "Unable to parse Identifier: " + text);
            }

            public override object Invoke(string member, JniArgumentValue* a) =>
                member == "toString.()Ljava/lang/String;" ? value : throw new NotSupportedException(member);

            public override string ToString() => value;
            public override bool Equals(object obj) => obj is JIdentifier other && other.value == value;
            public override int GetHashCode() => value.GetHashCode();
        }

        public sealed class JRegion : JavaSide.JavaObject
        {
            public JRegion(string uniqueId, JIdentifier id1, JIdentifier id2, JIdentifier id3) : base(JavaClass.Get("org/altbeacon/beacon/Region"))
            {
                UniqueId = uniqueId ?? throw new Java.Lang.NullPointerException("uniqueId may not be null");
                Ids = new[] { id1, id2, id3 };
            }

            public string UniqueId { get; }
            JIdentifier[] Ids { get; }

            // A null identifier matches any value.
            public bool Matches(JBeacon beacon) => Ids.Zip(beacon.Ids, (r, b) => r == null || r.Equals(b)).All(m => m);

            public override object Invoke(string member, JniArgumentValue* a) => member switch
            {
                "getUniqueId.()Ljava/lang/String;" => UniqueId,
                "toString.()Ljava/lang/String;" => $"id1: {Ids[0]} id2: {Ids[1]} id3: {Ids[2]}",
                _ => throw new NotSupportedException(member),
            };

            // Regions are equal when their unique ids are.
            public override bool Equals(object obj) => obj is JRegion r && r.UniqueId == UniqueId;
            public override int GetHashCode() => UniqueId.GetHashCode();
        }

        public sealed class JBeacon : JavaSide.JavaObject
        {
            public JBeacon(JIdentifier id1, JIdentifier id2, JIdentifier id3, int rssi, int txPower, int battery) : base(JavaClass.Get("org/altbeacon/beacon/Beacon"))
            {
                Ids = new[] { id1, id2, id3 };
                Rssi = rssi;
                TxPower = txPower;
                Battery = battery;
            }

            public JIdentifier[] Ids { get; }
            public int Rssi { get; }
            public int TxPower { get; }
            public int Battery { get; }

            // AltBeacon's default distance model (metres from RSSI and the 1 m power).
            double Distance
            {
                get
                {
                    if (Rssi == 0) return -1.0;
                    var ratio = Rssi * 1.0 / TxPower;
                    return ratio < 1.0 ? Math.Pow(ratio, 10) : 0.89976 * Math.Pow(ratio, 7.7095) + 0.111;
                }
            }

            public override object Invoke(string member, JniArgumentValue* a) => member switch
            {
                "getId1.()Lorg/altbeacon/beacon/Identifier;" => Ids[0],
                "getId2.()Lorg/altbeacon/beacon/Identifier;" => Ids[1],
                "getId3.()Lorg/altbeacon/beacon/Identifier;" => Ids[2],
                "getRssi.()I" => Rssi,
                "getTxPower.()I" => TxPower,
                "getDistance.()D" => Distance,
                "getDataFields.()Ljava/util/List;" => new List<object> { new Java.Lang.Long(Battery) },
                "toString.()Ljava/lang/String;" => $"id1: {Ids[0]} id2: {Ids[1]} id3: {Ids[2]}",
                _ => throw new NotSupportedException(member),
            };

            public override string ToString() => $"{Ids[0]} {Ids[1]} {Ids[2]}";
        }

        sealed class JBeaconParser : JavaSide.JavaObject
        {
            public JBeaconParser() : base(JavaClass.Get("org/altbeacon/beacon/BeaconParser")) { }
            public string Layout { get; private set; }

            public override object Invoke(string member, JniArgumentValue* a)
            {
                if (member != "setBeaconLayout.(Ljava/lang/String;)Lorg/altbeacon/beacon/BeaconParser;") return Properties.Invoke(Fields, member, a);
                var layout = Str(a[0]);
                if (!layout.Split(',').Any(t => t.StartsWith("i:"))) throw new Java.Lang.IllegalArgumentException("Cannot parse beacon layout: " + layout);
                Layout = layout;
                return this;
            }

            // iBeacon frames have the type code 0x0215 at bytes 2-3.
            public bool ParsesIBeacon => Layout != null && Layout.Split(',').Contains("m:2-3=0215");
        }

        internal sealed class JBeaconManager : JavaSide.JavaObject
        {
            static JBeaconManager instance;
            public static JBeaconManager Instance => instance ??= new JBeaconManager();
            static bool serviceRunning = true;

            public static void SetService(bool running)
            {
                serviceRunning = running;
                if (instance == null) return;
                if (running) Looper.MainLooper.Post(instance.Connect, 0);
                else lock (instance.consumers) instance.bound = false;
                instance.Reschedule();
            }

            readonly List<object> consumers = new List<object>();
            readonly HashSet<object> connected = new HashSet<object>();
            bool bound; // the manager holds the running service's messenger
            readonly List<object> parsers = new List<object>();
            readonly HashSet<object> rangeNotifiers = new HashSet<object>(), monitorNotifiers = new HashSet<object>();
            readonly List<JRegion> ranged = new List<JRegion>(), monitored = new List<JRegion>();
            readonly HashSet<JRegion> inside = new HashSet<JRegion>();
            Timer timer;

            public JBeaconManager() : base(JavaClass.Get("org/altbeacon/beacon/BeaconManager"))
            {
                // AltBeacon's default scan periods (ms).
                Fields["ForegroundScanPeriod"] = 1100L;
                Fields["ForegroundBetweenScanPeriod"] = 0L;
                Fields["BackgroundScanPeriod"] = 10000L;
                Fields["BackgroundBetweenScanPeriod"] = 300000L;
                Fields["BackgroundMode"] = false;
            }

            public override object Invoke(string member, JniArgumentValue* a)
            {
                var name = member.Substring(0, member.IndexOf('.'));
                switch (name)
                {
                    case "bind":
                        var consumer = Obj(a[0]);
                        lock (consumers) if (!consumers.Contains(consumer)) consumers.Add(consumer);
                        Looper.MainLooper.Post(Connect, 0);
                        return null;
                    case "unbind":
                        lock (consumers) { consumers.Remove(Obj(a[0])); connected.Remove(Obj(a[0])); bound &= consumers.Count > 0; }
                        Reschedule();
                        return null;
                    case "isBound": lock (consumers) return bound && consumers.Contains(Obj(a[0]));
                    case "isAnyConsumerBound": lock (consumers) return bound && consumers.Count > 0;
                    case "checkAvailability":
                        var adapter = BluetoothAdapter.DefaultAdapter ?? throw JavaSide.Throwable("org/altbeacon/beacon/BleNotAvailableException", "Bluetooth LE not supported by this device");
                        return adapter.IsEnabled;
                    case "getBeaconParsers": return parsers;
                    case "addRangeNotifier": lock (rangeNotifiers) rangeNotifiers.Add(Obj(a[0])); return null;
                    case "removeRangeNotifier": lock (rangeNotifiers) return rangeNotifiers.Remove(Obj(a[0]));
                    case "removeAllRangeNotifiers": lock (rangeNotifiers) rangeNotifiers.Clear(); return null;
                    case "getRangingNotifiers": lock (rangeNotifiers) return rangeNotifiers.ToList();
                    case "addMonitorNotifier": lock (monitorNotifiers) monitorNotifiers.Add(Obj(a[0])); return null;
                    case "removeMonitorNotifier": lock (monitorNotifiers) return monitorNotifiers.Remove(Obj(a[0]));
                    case "removeAllMonitorNotifiers": lock (monitorNotifiers) monitorNotifiers.Clear(); return null;
                    case "getMonitoringNotifiers": lock (monitorNotifiers) return monitorNotifiers.ToList();
                    case "startRangingBeaconsInRegion": return Change(ranged, (JRegion)Obj(a[0]), true);
                    case "stopRangingBeaconsInRegion": return Change(ranged, (JRegion)Obj(a[0]), false);
                    case "startMonitoringBeaconsInRegion": return Change(monitored, (JRegion)Obj(a[0]), true);
                    case "stopMonitoringBeaconsInRegion": return Change(monitored, (JRegion)Obj(a[0]), false);
                    case "getRangedRegions": lock (ranged) return ranged.ToList();
                    case "getMonitoredRegions": lock (monitored) return monitored.ToList();
                    case "updateScanPeriods":
                    case "applySettings":
                        Reschedule();
                        return null;
                    default: return Properties.Invoke(Fields, member, a);
                }
            }

            // The service connection: once the service runs, each consumer not yet told hears onBeaconServiceConnect.
            void Connect()
            {
                List<object> told;
                lock (consumers)
                {
                    if (!serviceRunning || consumers.Count == 0) return;
                    bound = true;
                    told = consumers.Where(connected.Add).ToList();
                }
                foreach (var c in told) JavaSide.CallBack(c, "onBeaconServiceConnect");
                Reschedule();
            }

            object Change(List<JRegion> regions, JRegion region, bool add)
            {
                lock (consumers) if (!bound) throw JavaSide.Throwable("android/os/RemoteException", "the beacon manager is not bound to its service");
                lock (regions)
                {
                    regions.Remove(region);
                    if (add) regions.Add(region);
                }
                lock (inside) if (!add) inside.Remove(region);
                Reschedule();
                return null;
            }

            long Period => (long)Fields[(bool)Fields["BackgroundMode"] ? "BackgroundScanPeriod" : "ForegroundScanPeriod"]
                + (long)Fields[(bool)Fields["BackgroundMode"] ? "BackgroundBetweenScanPeriod" : "ForegroundBetweenScanPeriod"];

            // Scans while bound to the running service and a region is ranged or monitored; each cycle ends on the main loop.
            void Reschedule()
            {
                bool active;
                lock (consumers) lock (ranged) lock (monitored) active = bound && (ranged.Count > 0 || monitored.Count > 0);
                timer?.Dispose();
                timer = null;
                if (!active) return;
                var period = Math.Max(100, Period);
                timer = new Timer(_ => Looper.MainLooper.Post(ScanCycle, 0), null, period, period);
            }

            void ScanCycle()
            {
                var adapter = BluetoothAdapter.DefaultAdapter;
                var seen = adapter != null && adapter.IsEnabled && parsers.Select(JavaOf).OfType<JBeaconParser>().Any(p => p.ParsesIBeacon)
                    ? BeaconRadio.Beacons : new List<JBeacon>();
                List<object> rangers, monitors;
                lock (rangeNotifiers) rangers = rangeNotifiers.ToList();
                lock (monitorNotifiers) monitors = monitorNotifiers.ToList();
                JRegion[] rangedNow, monitoredNow;
                lock (ranged) rangedNow = ranged.ToArray();
                lock (monitored) monitoredNow = monitored.ToArray();
                foreach (var region in rangedNow)
                {
                    var found = seen.Where(region.Matches).Cast<object>().ToList();
                    foreach (var n in rangers) JavaSide.CallBack(n, "didRangeBeaconsInRegion", found, region);
                }
                foreach (var region in monitoredNow)
                {
                    var isInside = seen.Any(region.Matches);
                    bool changed;
                    // A region counts as exited on the first cycle that sees none of its beacons.
                    // AltBeacon instead waits its region exit period, 10 seconds by default,
                    // without a match before reporting an exit.
                    lock (inside) changed = isInside ? inside.Add(region) : inside.Remove(region);
                    if (!changed) continue;
                    // Only didEnterRegion or didExitRegion is called here; AltBeacon also calls
                    // didDetermineStateForRegion on each such change.
                    foreach (var n in monitors) JavaSide.CallBack(n, isInside ? "didEnterRegion" : "didExitRegion", region);
                }
            }
        }
    }
}
