// Stand-in for the Android host: starts BeaconMonitoringApplication and its launcher activity, then takes typed commands for the touchscreen and devices.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using AltBeacon;
using Android;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Nfc;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Beacons.Droid;
using ZXing.Mobile;

namespace AndroidHost
{
    public class Host
    {
        static readonly string[] Help =
        {
            "screen                              the activity or dialog on top: its views (#id Type \"text\" [state]) and list items",
            "tap <id|text>                       tap a view by its id name, or by its text",
            "type <id> [text]                    type text into a view, replacing its text",
            "ime <id> [Done|Next|Go|Search|Send] press the keyboard's action key in a view",
            "item <id> <index>                   pick an item of a list, spinner or other group",
            "back                                press back (a popup or dialog closes first)",
            "key <Keycode>                       press a key, e.g. VolumeDown",
            "menu [id|title|home]                list the options menu, or pick an item (home: the up arrow)",
            "popup <index>                       pick an item of the popup menu",
            "dialog <positive|negative|neutral>  answer the alert on top",
            "date <yyyy-mm-dd>, time <hh:mm>     answer the date or time picker on top",
            "wait [ms]                           let the app run (default 1000)",
            "camera <code|cancel>                show a code to the camera scanner",
            "laser <code>                        read a code with the laser scanner",
            "nfc <hex id>                        hold an NFC tag to the reader",
            "beacon [uuid major minor [rssi] [battery]]  list the beacons in range, or show one",
            "beacon hide <uuid> <major> <minor>, beacon clear   take beacons out of range",
            "beacon service <on|off>             the system stops the beacon scanning service, or starts it again",
            "bluetooth <on|off>                  switch Bluetooth",
            "battery <level>                     the battery level in percent (low at 15, okay again at 20)",
            "pick <uri> <file name>              pick a document in the open document picker",
            "quit                                leave",
        };

        Looper looper;
        bool batteryLow;

        // Starts the application as Android does; prefsFolder keeps the shared preferences (and so the SID) between runs.
        // After the device restarts (boot), Android starts it for the receivers of BOOT_COMPLETED, with no activity.
        public void Start(string prefsFolder, bool boot = false)
        {
            SharedPreferences.Folder = prefsFolder;
            looper = Looper.MainLooper;
            CloseAll();
            looper.Send(() =>
            {
                var app = new BeaconMonitoringApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                app.OnCreate();
                var types = app.GetType().Assembly.GetTypes();
                if (boot)
                    foreach (var receiver in types.Where(t => t.GetCustomAttribute<BroadcastReceiverAttribute>() != null && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(Intent.ActionBootCompleted))))
                        ((BroadcastReceiver)Activator.CreateInstance(receiver)).OnReceive(app, new Intent(Intent.ActionBootCompleted));
                else
                    app.StartActivity(new Intent(app, types.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)));
            });
        }

        // A restart in the same process (tests) first closes what the last run left on screen.
        public static void CloseAll()
        {
            Looper.MainLooper.Send(() =>
            {
                Dialog.Showing.ToList().ForEach(d => d.Dismiss());
                Activity.Stack.ToList().ForEach(a => a.Finish());
            });
        }

        public string Screen() => Run("screen");

        // Runs one command on the main loop and returns what it prints.
        public string Run(string command)
        {
            var w = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (w.Length == 0)
                    return "";
                if (w[0] == "help")
                    return string.Join(Environment.NewLine, Help);
                if (w[0] == "wait")
                {
                    Thread.Sleep(w.Length > 1 ? int.Parse(w[1]) : 1000);
                    return "";
                }
                string result = null;
                looper.Send(() => result = Do(w));
                return result;
            }
            catch (Exception e) when (!(e is ThreadInterruptedException))
            {
                return $"error: {e.GetType().Name}: {e.Message}";
            }
        }

        string Do(string[] w)
        {
            string Rest(int from) => string.Join(" ", w.Skip(from));
            var dialog = Dialog.Showing.LastOrDefault();
            switch (w[0])
            {
                case "screen":
                    return Describe();
                case "tap":
                    for (var v = Find(Rest(1)); v != null; v = v.Parent)
                    {
                        if (!v.IsShown || !v.Enabled)
                            return $"{Line(v)} is not tappable";
                        if (v.PerformClick())
                            return "ok";
                    }
                    return "nothing happens";
                case "type":
                    var field = (TextView)Find(w[1]);
                    field.RequestFocus();
                    field.Text = Rest(2);
                    return "ok";
                case "ime":
                    return ((TextView)Find(w[1])).OnEditorAction(w.Length > 2 ? Enum.Parse<ImeAction>(w[2], true) : ImeAction.Done) ? "ok" : "not handled";
                case "item":
                    var view = Find(w[1]);
                    var i = int.Parse(w[2]);
                    if (view is ListView list)
                        // As on a device, the clicked position counts the header views.
                        return list.PerformItemClick(list.ItemViews[i], i + list.HeaderViewsCount, list.Adapter.GetItemId(i)) ? "ok" : "not handled";
                    if (view is Spinner spinner)
                        spinner.SetSelection(i);
                    else
                        return ItemsOf(view)[i].PerformClick() ? "ok" : "not handled";
                    return "ok";
                case "back":
                    if (PopupMenu.Current != null)
                        PopupMenu.Current.Dismiss();
                    else if (dialog != null)
                        dialog.OnBackPressed();
                    else
                        Activity.Top.OnKeyDown(Keycode.Back, new KeyEvent(Keycode.Back));
                    return "ok";
                case "key":
                    var key = Enum.Parse<Keycode>(w[1], true);
                    return Activity.Top.OnKeyDown(key, new KeyEvent(key)) ? "ok" : "not handled";
                case "menu":
                    var menu = Activity.Top.OptionsMenu;
                    if (w.Length == 1)
                        return string.Join(Environment.NewLine, Items(menu).Select(m => $"#{AppResources.NameOrNumber("Id", m.ItemId)} \"{m.TitleFormatted}\""));
                    var id = w[1] == "home" ? global::Android.Resource.Id.Home
                        : Items(menu).First(m => AppResources.NameOrNumber("Id", m.ItemId) == w[1] || m.TitleFormatted?.ToString() == Rest(1)).ItemId;
                    return Activity.Top.SelectOptionsItem(id) ? "ok" : "not handled";
                case "popup":
                    PopupMenu.Current.PerformItemClick(int.Parse(w[1]));
                    return "ok";
                case "dialog":
                    var which = w[1] == "positive" ? AlertDialog.ButtonPositive : w[1] == "negative" ? AlertDialog.ButtonNegative : AlertDialog.ButtonNeutral;
                    return ((AlertDialog)dialog).GetButton(which)?.PerformClick() == true ? "ok" : "no such button";
                case "date":
                    ((DatePickerDialog)dialog).SetDate(DateTime.Parse(w[1]));
                    return "ok";
                case "time":
                    var time = TimeSpan.Parse(w[1]);
                    ((TimePickerDialog)dialog).SetTime(time.Hours, time.Minutes);
                    return "ok";
                case "camera":
                    if (w[1] == "cancel")
                        MobileBarcodeScanner.Cancel();
                    else if (!MobileBarcodeScanner.Deliver(Rest(1)))
                        return "no camera scan is open";
                    return "ok";
                case "laser":
                    Application.Context.SendBroadcast(new Intent("com.barcode.sendBroadcast").PutExtra("BARCODE", Rest(1)));
                    return "ok";
                case "nfc":
                    return NfcAdapter.Current?.Discover(Convert.FromHexString(w[1])) == true ? "ok" : "no activity reads NFC";
                case "beacon":
                    if (w.Length == 1)
                        return string.Join(Environment.NewLine, BeaconRadio.Describe());
                    if (w[1] == "clear")
                        BeaconRadio.Clear();
                    else if (w[1] == "service")
                        BeaconRadio.Service(w[2] == "on");
                    else if (w[1] == "hide")
                        BeaconRadio.Hide(w[2], int.Parse(w[3]), int.Parse(w[4]));
                    else
                        BeaconRadio.Show(w[1], int.Parse(w[2]), int.Parse(w[3]), w.Length > 4 ? int.Parse(w[4]) : -60, w.Length > 5 ? int.Parse(w[5]) : 100);
                    return "ok";
                case "bluetooth":
                    BluetoothAdapter.DefaultAdapter.SetEnabled(w[1] == "on");
                    return "ok";
                case "battery":
                    // As Android's battery service: the sticky state on each change, low/okay when the level crosses the warning levels.
                    var level = int.Parse(w[1]);
                    // The sticky intent carries only the level. Android's also holds the scale,
                    // status, plugged state and more, so GetIntExtra for those returns the
                    // caller's default here.
                    Application.Context.SendStickyBroadcast(new Intent(Intent.ActionBatteryChanged).PutExtra(BatteryManager.ExtraLevel, level));
                    // Low and okay follow the level alone, while Android sends battery low only
                    // when the device is not plugged in.
                    if (batteryLow ? level >= 20 : level <= 15)
                        Application.Context.SendBroadcast(new Intent((batteryLow = !batteryLow) ? Intent.ActionBatteryLow : Intent.ActionBatteryOkay));
                    return "ok";
                case "pick":
                    var name = Rest(2);
                    // The row has only the display name; Android's document providers also report
                    // a _size column, which reads as missing here.
                    ContentResolver.Provider = uri => uri.ToString() == w[1] ? new[] { new Dictionary<string, string> { ["_display_name"] = name } } : null;
                    return Activity.PickDocument(global::Android.Net.Uri.Parse(w[1])) ? "ok" : "no document picker is open";
                default:
                    return "unknown command; type help";
            }
        }

        #region Screen

        static View Root => (Dialog.Showing.LastOrDefault()?.Window ?? Activity.Top?.Window)?.DecorView;

        static IEnumerable<View> All(View v) => v is ViewGroup g ? g.Children.SelectMany(All).Prepend(v) : new[] { v };

        static IEnumerable<IMenuItem> Items(IMenu menu) => menu == null ? Enumerable.Empty<IMenuItem>() : Enumerable.Range(0, menu.Size()).Select(menu.GetItem);

        // A view on screen by its id name, else by its text.
        static View Find(string key)
        {
            var all = All(Root).ToList();
            return all.Where(v => Name(v) == key).OrderBy(v => !v.IsShown).FirstOrDefault()
                ?? all.Where(v => (v as TextView)?.Text == key).OrderBy(v => !v.IsShown).FirstOrDefault()
                ?? throw new ArgumentException($"no view {key} on screen");
        }

        // Alert buttons carry android.R.id.button1..3.
        static string Name(View v) => v.Id == -1 ? null
            : v.Id >= 16908313 && v.Id <= 16908315 ? new[] { "positive", "negative", "neutral" }[v.Id - 16908313]
            : AppResources.NameOrNumber("Id", v.Id);

        static IReadOnlyList<View> ItemsOf(View v) => v switch
        {
            ListView list => list.ItemViews,
            RecyclerView recycler => recycler.ViewHolders.Select(h => h.ItemView).ToList(),
            Spinner spinner => Enumerable.Range(0, spinner.Adapter?.Count ?? 0).Select(i => spinner.Adapter.GetDropDownView(i, null, spinner)).ToList(),
            ViewGroup group => group.Children,
            _ => throw new ArgumentException($"{Line(v)} has no items"),
        };

        static IEnumerable<string> Texts(View v) => v.Visibility != ViewStates.Visible ? Enumerable.Empty<string>()
            : (v is TextView t && t.Text.Length > 0 ? new[] { t.Text + Faded(t) } : Enumerable.Empty<string>()).Concat(v is ViewGroup g ? g.Children.SelectMany(Texts) : Enumerable.Empty<string>());

        // A view drawn see-through.
        static string Faded(View v) => v.Alpha < 1 && v.Visibility == ViewStates.Visible ? $" [alpha {v.Alpha.ToString(System.Globalization.CultureInfo.InvariantCulture)}]" : "";

        static string Quote(string text) => "\"" + text.Replace("\n", "\\n") + "\"";

        static string Line(View v)
        {
            var s = new StringBuilder(Name(v) is string name ? $"#{name} " : "").Append(v.GetType().Name);
            if (v is TextView t)
                s.Append(' ').Append(t.Text.Length == 0 && t.Hint != null ? "hint " + Quote(t.Hint) : Quote(t.Text));
            if (v is ImageView image && image.ImageResource != 0)
                s.Append(" image ").Append(AppResources.NameOrNumber("Drawable", image.ImageResource));
            if (v is Spinner spinner)
                s.Append(" selected ").Append(spinner.SelectedItemPosition);
            if (v.Visibility != ViewStates.Visible)
                s.Append(v.Visibility == ViewStates.Gone ? " [hidden]" : " [invisible]");
            if (!v.Enabled)
                s.Append(" [disabled]");
            if (v is CompoundButton { Checked: true })
                s.Append(" [checked]");
            return s.Append(Faded(v)).ToString();
        }

        static string Describe()
        {
            var s = new StringBuilder();
            var top = Activity.Top;
            if (top == null)
                return "no activity on screen";
            s.AppendLine($"{top.GetType().Name} {Quote((top as AndroidX.AppCompat.App.AppCompatActivity)?.SupportActionBar?.Title ?? top.Title ?? "")}   back stack: {string.Join(" > ", Activity.Stack.Select(a => a.GetType().Name))}");
            if (Items(top.OptionsMenu).Any())
                s.AppendLine("menu: " + string.Join(", ", Items(top.OptionsMenu).Select(m => $"#{AppResources.NameOrNumber("Id", m.ItemId)} \"{m.TitleFormatted}\"")));
            if (Dialog.Showing.LastOrDefault() is Dialog dialog)
                s.AppendLine("dialog " + (dialog is AlertDialog alert ? $"{alert.GetType().Name} {Quote(alert.Title ?? "")}" : dialog.GetType().Name));
            if (PopupMenu.Current is PopupMenu popup)
                s.AppendLine("popup: " + string.Join(", ", Items(popup.Menu).Select((m, i) => $"{i} \"{m.TitleFormatted}\"")));
            if (Root != null)
                Tree(s, Root, 0);
            return s.ToString().TrimEnd();
        }

        // Views with an id or a text, indented by nesting; lists print their items' texts; hidden views hide their children.
        static void Tree(StringBuilder s, View v, int depth)
        {
            bool shown = v.Visibility == ViewStates.Visible;
            bool isList = v is AdapterView || v is RecyclerView;
            if (Name(v) == null && !shown)
                return;
            bool print = Name(v) != null || isList || (v as TextView)?.Text.Length > 0;
            if (print)
                s.Append(' ', depth * 2).AppendLine(Line(v) + (isList ? $" {ItemsOf(v).Count} items" : ""));
            if (!shown)
                return;
            if (isList)
            {
                var items = ItemsOf(v);
                for (int i = 0; i < items.Count; i++)
                    s.Append(' ', depth * 2 + 2).AppendLine($"[{i}] " + string.Join(" | ", Texts(items[i])));
            }
            else if (v is ViewGroup g)
                foreach (var child in g.Children)
                    Tree(s, child, print ? depth + 1 : depth);
        }

        #endregion
    }

    public static class Program
    {
        // Argument or ANDROIDHOST_PREFS: the shared preferences folder (default under the user's app data); --boot: started as after the device restarts.
        public static void Main(string[] args)
        {
            var host = new Host();
            host.Start(args.FirstOrDefault(a => a != "--boot") ?? Environment.GetEnvironmentVariable("ANDROIDHOST_PREFS")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BeaconMonitor", "shared_prefs"), args.Contains("--boot"));
            Console.WriteLine("Type help for the commands.");
            Console.WriteLine(host.Screen());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                Console.WriteLine(host.Run(line));
            }
        }
    }
}
