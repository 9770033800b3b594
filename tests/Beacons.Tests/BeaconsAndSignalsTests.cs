/*
 * End-to-end tests drive the Android app through an AndroidHost host: they send text commands with
 * Run, wait for screen text with Await, and check what the fake devices and the app's log print to
 * a captured console. The constructor sends the error stream into the same buffer as standard
 * output, so Printed sees both. Dispose puts beacons, Bluetooth and the scanning service back,
 * closes every activity on the main looper, then restores the real streams. Some tests also call
 * the server through Api.Request to create, call and remove a visitor. OpenDesk, OpenDesk2 and
 * SetProxy share the navigation steps, and Until blocks until each condition holds.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Beacons.Core;
using Beacons.Core.Models;
using Xunit;
using ZalveLix.SyncApi.Management;

namespace Beacons.Tests
{
    /// <summary> Beacons, the background watch, sounds, battery, proxy and connection, from the start; devices print what they do. </summary>
    public class BeaconsAndSignalsTests : IDisposable
    {
        /// <summary>
        /// Beacon UUID used by the "beacon" command, whose next two numbers show on the list as
        /// "Id: 1/1" and whose fourth appears as the "-65 dbm" reading.
        /// </summary>
        const string Uuid = "f7826da6-4fa2-4e98-8024-bc5b71e0893e";
        /// <summary>
        /// Monitoring id of the City Center shop, passed to GetPositions, ForceCall and
        /// RemovePosition.
        /// </summary>
        const string CityCenter = "e9eaa0c5-658a-4dcb-9d42-01610bf9799d";
        /// <summary>
        /// The real streams, kept so Dispose can put them back.
        /// </summary>
        readonly TextWriter _console = Console.Out, _log = Console.Error;
        /// <summary>
        /// Buffer that every captured line lands in; read only through Printed.
        /// </summary>
        readonly StringWriter _printed = new StringWriter();
        /// <summary>
        /// Synchronized wrapper around _printed, whose lock Printed also takes.
        /// </summary>
        readonly TextWriter _printer;
        readonly AndroidHost.Host _host;

        public BeaconsAndSignalsTests()
        {
            // The devices print to the console, the app's log goes to the error stream
            Console.SetOut(_printer = TextWriter.Synchronized(_printed));
            // Console.Out is already the synchronized printer here, so the app's log joins the
            // same buffer; swapping these two lines would send errors to the real console.
            Console.SetError(Console.Out);
            // Each test gets a host that is already signed in.
            _host = TestApp.StartHost(signIn: true);
        }

        public void Dispose()
        {
            // Resets the state that tests change, so the next test starts with no beacons and with
            // Bluetooth and the scanning service on.
            _host.Run("beacon clear");
            _host.Run("bluetooth on");
            _host.Run("beacon service on");
            // Close the pages while the app's services are still registered (the next test may register others)
            Android.OS.Looper.MainLooper.Send(() => Android.App.Activity.Stack.ToList().ForEach(a => a.Finish()));
            // An empty action sent after the finishes gives work they posted to the main looper
            // its turn before the console streams are put back.
            Android.OS.Looper.MainLooper.Send(() => { });
            Console.SetOut(_console);
            Console.SetError(_log);
        }

        [Fact]
        public void BeaconListShowsTheShopsBeaconsAndTheReadingsOfOneInRange()
        {
            // Opens the first shop of the list, City Center.
            Ok(_host.Run("item listView 0"));
            _host.Await("Beacon Monitoring");
            // Ranging fails while the beacon scanning service is down; Try again starts it once the service is back.
            Ok(_host.Run("beacon service off"));
            Ok(_host.Run("tap Beacon Monitoring"));
            _host.Await("dialog BeaconErrorDialog");
            Ok(_host.Run("beacon service on"));
            Ok(_host.Run("tap button_try_again"));
            // The dialog closes only once ranging has started again.
            Until(() => !_host.Screen().Contains("dialog"));
            Ok(_host.Run($"beacon {Uuid} 1 1 -65 87"));
            // The ranged beacon is drawn in full, the others faded.
            Assert.Contains("[1] Desk 1 [alpha 0.5] | Id: 1/2 [alpha 0.5] |", _host.Await("[0] Entrance | Id: 1/1 |"));
            Ok(_host.Run("item listView 0"));
            // Opening the ranged beacon shows its page with the reading it was ranged with.
            Assert.Contains("BeaconInfoPageActivity \"Entrance, Id: 1/1\"", _host.Await("-65 dbm"));
            // each new reading of the beacon adds a row while the same beacons stay in range
            Ok(_host.Run($"beacon {Uuid} 1 1 -81 54"));
            _host.Await("-81 dbm");
            Ok(_host.Run($"beacon {Uuid} 1 1 -77 53"));
            Assert.Contains("-81 dbm", _host.Await("-77 dbm"));

            // Turning Bluetooth off blocks the page; the dialog's upper button asks the adapter to
            // turn it back on, which the fake adapter prints.
            Ok(_host.Run("bluetooth off"));
            _host.Await("dialog BluetoothBlockDialog");
            Ok(_host.Run("tap upperButton"));
            Until(() => !_host.Screen().Contains("dialog"));
            Assert.Contains("[bluetooth enable]", Printed);
        }

        [Fact]
        public void ATicketFromThePairedSlScannerThatNoVisitorHoldsPlaysTheErrorSound()
        {
            ScanWithTheSlScanner("9999");
            // Without a visitor for the ticket, the default raw error sound is played.
            Until(() => Printed.Contains("raw/error_sound]"));
        }

        [Fact]
        public void AnErrorSoundChosenInSettingsPlaysInPlaceOfTheDefault()
        {
            Ok(_host.Run("tap settings_button"));
            _host.Await("SettingsActivity");
            Ok(_host.Run("type error_sound_field"));
            // The picker answers with a content URI and the name shown in the field.
            Ok(_host.Run("pick content://media/external/audio/media/42 buzzer.ogg"));
            _host.Await("buzzer.ogg");
            Ok(_host.Run("back"));
            ScanWithTheSlScanner("9999");
            // The chosen URI is played in place of raw/error_sound.
            Until(() => Printed.Contains("[sound content://media/external/audio/media/42]"));
        }

        [Fact]
        public async Task ANewlyCalledVisitorAlertsTheWatchingShopAndItsAnswerReachesTheServer()
        {
            Ok(_host.Run("item listView 0"));
            _host.Await("Place monitoring");
            Ok(_host.Run("tap Place monitoring"));
            _host.Await("Cash desks");
            // Turning monitoring on starts a foreground notification named after the shop.
            Ok(_host.Run("tap monitoring_switcher"));
            Until(() => Printed.Contains("[foreground notification City Center"));

            // Another staff member calls a new visitor of the shop.
            await Api.Request(x => x.JoinLine(new JoinLineRequest { StoreId = 1, LineId = 1, CustomerFirstName = "Alert", CustomerLastName = "Test", Mode = "ScreenCall" }));
            // Single fails if no position, or more than one, has this name, for example one left
            // over from an earlier run.
            var visitor = (await Api.Request(x => x.GetPositions(CityCenter))).Single(p => p.Customer == "Alert Test");
            await Api.Request(x => x.ForceCall(new ForceCallServiceRequest { MonitoringId = CityCenter, LineId = 1, PositionId = visitor.PositionId, CheckpointId = 1 }));
            _host.Await("dialog CustomerAlertDialog");
            Assert.Contains("[notification City Center: ", Printed);
            Assert.Contains("[vibrate pattern 0,200,425 repeat 0]", Printed);
            // The text split on "raw/movement]" gives more than 2 parts only once the sound has
            // played at least twice: one play gives 2 parts, two plays give 3.
            Until(() => Printed.Split("raw/movement]").Length > 2);

            // Answering the alert stops its sound and asks how long the staff member is away.
            Ok(_host.Run("tap dialog_client_im_unavailable_button"));
            Assert.Contains("[sound stop ", Printed);
            _host.Await("dialog SelectAvailabilityDurationDialog");
            Ok(_host.Run("tap fiveMinutesButton"));
            Until(() => !_host.Screen().Contains("dialog"));
            var desk = (await Api.Request(x => x.LoadCheckpoins("1", "1"))).Single(c => c.Id == 1);
            // Five minutes unavailable leaves cash desk 1 paused on the server.
            Assert.Equal(CheckpointStatus.Paused, desk.Status);

            // Turns monitoring off and removes the visitor on the server, so later runs start from
            // the same data.
            Ok(_host.Run("tap monitoring_switcher"));
            await Api.Request(x => x.VendorAccepts("1", "1", 1, "0"));
            await Api.Request(x => x.RemovePosition(new RemovePositionRequestDTO { MonitoringId = CityCenter, CheckpointId = 1, PositionId = visitor.PositionId }));
        }

        [Fact]
        public void AWatchedCheckpointIsWatchedAgainOnceTheDeviceHasRestarted()
        {
            OpenDesk2();
            Ok(_host.Run("tap SwitcherIsMonitoringActive"));
            Until(() => Printed.Contains("[foreground notification Desk 2"));

            // The device restarts: Android starts the app, with the settings it kept, for its receivers of the boot broadcast.
            var restart = new System.Diagnostics.ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "AndroidHost"), Android.Content.SharedPreferences.Folder + " --boot") { RedirectStandardInput = true, RedirectStandardOutput = true };
            using (var restarted = System.Diagnostics.Process.Start(restart))
            {
                var printed = new StringBuilder();
                // OutputDataReceived runs on another thread, so the builder is only touched under
                // its lock.
                restarted.OutputDataReceived += (sender, e) => { lock (printed) printed.AppendLine(e.Data); };
                restarted.BeginOutputReadLine();
                try
                {
                    // Waits up to 30000 ms for the restarted app to watch Desk 2 again.
                    TestApp.Until(() => { lock (printed) return printed.ToString().Contains("[foreground notification Desk 2: Watching the checkpoint Desk 2]"); }, 30000).GetAwaiter().GetResult();
                }
                finally
                {
                    // Killed in finally so the second process never outlives the test, even when
                    // the wait fails.
                    restarted.Kill();
                }
            }
            // Turns watching off again in the first host.
            Ok(_host.Run("tap SwitcherIsMonitoringActive"));
        }

        [Fact]
        public void AWatchedCheckpointAsksAServerThatCannotBeReachedOnceEvery3Seconds()
        {
            OpenDesk2();
            Ok(_host.Run("tap SwitcherIsMonitoringActive"));
            Until(() => Printed.Contains("[foreground notification Desk 2"));
            // Four pages back lead to the shop list.
            for (var page = 0; page < 4; page++)
                Ok(_host.Run("back"));
            _host.Await("ShopListPageActivity \"");
            // A proxy on port 9 of the local machine makes every request fail.
            SetProxy("tap use_proxy_checkbox", "type proxy_address_field http://127.0.0.1", "type proxy_port_field 9");
            // Only the requests printed after this point are counted.
            var asked = Printed.Length;
            _host.Run("wait 4000");
            // Occurrences are the parts minus 1; at one request every 3 seconds, a 4000 ms wait
            // holds one request, or two when the first falls near its start.
            Assert.InRange(Printed.Substring(asked).Split("/api/Monitoring/monitorPositions").Length - 1, 1, 2);

            // The same tap unchecks the proxy.
            SetProxy("tap use_proxy_checkbox");
            OpenDesk2();
            Ok(_host.Run("tap SwitcherIsMonitoringActive"));
        }

        [Fact]
        public void AProxyThatIsDownLosesTheConnectionUntilItIsTurnedOffAndTheLowBatteryIsReported()
        {
            SetProxy("tap use_proxy_checkbox", "type proxy_address_field http://127.0.0.1", "type proxy_port_field 9");
            Ok(_host.Run("item listView 0"));
            // Opening the shop through the failing proxy raises an error dialog.
            _host.Await("dialog AlertDialog");
            Ok(_host.Run("dialog positive"));
            _host.Await("#Info TextView \"No data connection for 1 min\"");
            // The app's log records the failed connection to the server.
            Assert.Contains("Не удалось установить соединение с сервером", Printed);

            Ok(_host.Run("back"));
            SetProxy("tap use_proxy_checkbox");
            Ok(_host.Run("item listView 0"));
            _host.Await("Beacon Monitoring");
            // Once the proxy is off, the shop's page loads and the lost-connection view is hidden
            // again.
            Until(() => _host.Screen().Contains("#connectionLostNotification ConnectionLostNotificationView [hidden]"));

            Ok(_host.Run("back"));
            _host.Await("ShopListPageActivity");
            Ok(_host.Run("battery 12"));
            // A battery level of 12 is reported to the server together with that value.
            Until(() => Printed.Contains("/api/Monitoring/sendBatteryLow") && Printed.Contains("\"batteryLevel\": 12"));
        }

        // The checkpoint page of Desk 1 reads the ticket from a paired "SL" scanner over GATT.
        void ScanWithTheSlScanner(string code)
        {
            // A bonded device whose name starts with "SL" is taken for the ticket scanner.
            var scanner = new Android.Bluetooth.BluetoothDevice("SL-20 scanner", "00:15:83:0C:BF:EB");
            // Removed in finally, so later tests never see the scanner among bonded devices.
            Android.Bluetooth.BluetoothAdapter.DefaultAdapter.BondedDevices.Add(scanner);
            try
            {
                OpenDesk(2, "Desk 1");
                // The page connects to the scanner before the ticket data is sent.
                Until(() => Printed.Contains("[bluetooth connect SL-20 scanner]"));
                // The scanner sends the ticket's 4-character code followed by its other data.
                Android.OS.Looper.MainLooper.Send(() => scanner.Notify(Encoding.ASCII.GetBytes(code).Concat(new byte[16]).ToArray()));
            }
            finally
            {
                Android.Bluetooth.BluetoothAdapter.DefaultAdapter.BondedDevices.Remove(scanner);
            }
        }

        // The checkpoint page of a desk of City Center's cash desks, under its paper roll alert
        void OpenDesk(int item, string desk)
        {
            Ok(_host.Run("item listView 0"));
            _host.Await("Place monitoring");
            Ok(_host.Run("tap Place monitoring"));
            _host.Await("Cash desks");
            Ok(_host.Run("item lines_list 0"));
            // Waits for the desk's name at this index, so the tap lands on the desk named.
            _host.Await($"[{item}] {desk}");
            Ok(_host.Run($"item customers_list {item}"));
            _host.Await("TerminalPaperRollOutPageDialog");
        }

        void OpenDesk2()
        {
            OpenDesk(1, "Desk 2");
            // Dismisses the paper roll alert that opening a desk shows.
            Ok(_host.Run("tap later_button"));
        }

        void SetProxy(params string[] commands)
        {
            // Each command runs on the settings page; the page is then left and the shop list
            // awaited.
            Ok(_host.Run("tap settings_button"));
            _host.Await("SettingsActivity");
            foreach (var command in commands)
                Ok(_host.Run(command));
            Ok(_host.Run("back"));
            _host.Await("ShopListPageActivity");
        }

        // Read under the lock that the synchronized writer takes to write
        string Printed { get { lock (_printer) return _printed.ToString(); } }

        /// <summary>
        /// Blocks the test thread until TestApp.Until completes.
        /// </summary>
        static void Until(Func<bool> condition) => TestApp.Until(condition).GetAwaiter().GetResult();

        /// <summary>
        /// Every command the host carries out answers "ok".
        /// </summary>
        static void Ok(string printed) => Assert.Equal("ok", printed);
    }
}
