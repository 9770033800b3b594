/*
 * Drives the app on the Android host through the staff's monitoring work, signed in from the
 * start. It opens a shop's lines and leads visitors through calls and service at the line,
 * checkpoint, group, simple group and night club pages. It also covers managing desks, entering
 * visitor codes and the position actions. Each test sends host commands, waits for screen text and
 * then checks the visitor state in the app's position list. Repeated scans are spaced by waits of
 * 4.1 s, since scans within 4 s count as one.
 */
using System;
using System.IO;
using System.Linq;
using Beacons.Core;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Xunit;
using ZalveLix.SyncApi.Management;

namespace Beacons.Tests
{
    /// <summary> Shop, line and checkpoint monitoring and the visitor pages, from the start on the host against the server stand-in. </summary>
    public class MonitoringJobTests
    {
        /// <summary>
        /// A new host is started for every test, since xUnit creates a new instance of the class
        /// for each test.
        /// </summary>
        readonly AndroidHost.Host _host = TestApp.StartHost(signIn: true);

        // Shop list → shop → "Place monitoring" → line; the checkpoint pages also raise the paper-roll alert, put off here.
        void OpenLine(int shop, int line, string name)
        {
            Ok("item listView " + shop);
            _host.Await("Place monitoring");
            Ok("tap Place monitoring");
            // Lines are listed as "[index] name", so this waits for the wanted line at the given
            // index.
            _host.Await($"[{line}] {name}");
            Ok("item lines_list " + line);
            _host.Await("LineMonitoringPageActivity");
        }

        void OpenCheckpoint(int shop, int line, string name, string checkpoint, string activity, bool paperRollAlert = true)
        {
            OpenLine(shop, line, name);
            OpenCheckpoint(checkpoint, activity, paperRollAlert);
        }

        void OpenCheckpoint(string checkpoint, string activity, bool paperRollAlert = true)
        {
            Item("customers_list", checkpoint);
            _host.Await(activity);
            // Callers pass false for a checkpoint page that raises no paper-roll alert.
            if (!paperRollAlert)
                return;
            _host.Await("TerminalPaperRollOutPageDialog");
            // "Later" dismisses the alert so the page can be used.
            Ok("tap later_button");
        }

        // Picks the list's item that starts with the text, once the list shows it.
        void Item(string list, string text)
        {
            // Takes the first screen row containing "] text" and reads the index between its first
            // brackets: for "[2] Desk 1 | ..." the command is "item customers_list 2".
            var line = _host.Await("] " + text).Split('\n').First(x => x.Contains("] " + text));
            Ok($"item {list} {line.Substring(line.IndexOf('[') + 1, line.IndexOf(']') - line.IndexOf('[') - 1)}");
        }

        void Ok(string command) => Assert.Equal("ok", _host.Run(command));

        static void Until(System.Func<bool> condition) => TestApp.Until(condition).GetAwaiter().GetResult();

        /// <summary>
        /// Single throws if no position, or more than one, has the code.
        /// </summary>
        static IPosition Visitor(string code) => Application.Positions.Single(x => x.PositionData.ReservationCode == code);

        [Fact]
        public void ShopMonitoringListsTheLinesAndWatchesTheShop()
        {
            Ok("item listView 0");
            _host.Await("Place monitoring");
            Ok("tap Place monitoring");
            var screen = _host.Await("Fitting rooms");
            // Each line row starts with its index in brackets.
            Assert.Contains("[0] Cash desks | ", screen);
            Assert.Contains("[1] Guided tours | ", screen);
            // watching the shop starts the background service; an alert about a newly called visitor may come at once
            Ok("tap monitoring_switcher");
            // The setting holds the watched shop once the switch has taken effect.
            Until(() => AppSettings.ChoosedSubscribedShop != null);
        }

        [Fact]
        public void LineMonitoringLeadsAVisitorThroughTheSuggestedActions()
        {
            OpenLine(0, 0, "Cash desks");
            var screen = _host.Await("Anna Meyer (1234)");
            Assert.Contains("Desk 1 | Opened at", screen);
            Ok("tap Request to approach");
            // two started desks: the page asks which one
            _host.Await("dialog SelectCheckpointDialog");
            // Picks the first desk in the dialog.
            Ok("item List 0");
            _host.Await("Anna Meyer (1234) | Called at");
            // Checks the call in the app's position data, not only on screen.
            Assert.Equal(PositionState.CalledToCheckPoint, Visitor("1234").PositionData.PositionState);
            Ok("tap Has approached the service point");
            _host.Await("Anna Meyer (1234) | Near service point");
            Ok("tap Start service");
            _host.Await("Anna Meyer (1234) | In service since");
            Ok("tap Finish service");
            Until(() => Visitor("1234").PositionData.PositionState == PositionState.ManualFinished);
        }

        [Fact]
        public void CheckpointMonitoringChecksInATicketAndRefusesAnUnknownCodeAndAnInvalidQr()
        {
            OpenCheckpoint(0, 0, "Cash desks", "Desk 1", "CheckpointMonitoringActivity");
            _host.Await("Paul Martin (1235)");
            // a ticket's barcode: the code and two more digits
            Ok("laser 123577");
            _host.Await("On time!");
            _host.Await("Paul Martin (1235) | In service since");
            // a second scan within 4 s is taken for the same one
            _host.Run("wait 4100");
            // No visitor holds the ticket 9999, so an error dialog opens.
            Ok("laser 999977");
            _host.Await("dialog AlertDialog");
            Ok("dialog positive");
            // a QR code is the code and its data; Volume-Down opens the camera
            _host.Run("wait 4100");
            Ok("key VolumeDown");
            Ok("camera 9999-not-a-qr");
            _host.Await("dialog AlertDialog");
            Ok("dialog positive");
            // The second dialog names the booking whose QR could not be read.
            _host.Await("The QR code of the booking 9999 is not valid");
            Ok("dialog positive");
            // a code too short to be a ticket: the error, and the page leaves its loading state
            _host.Run("wait 4100");
            // A single character is shorter than a ticket code.
            Ok("laser 7");
            _host.Await("The scanned code is incorrect");
            Ok("dialog positive");
            _host.Await("#loadingIndicator ProgressBar [hidden]");
            // an NFC card that no visitor holds
            Ok("nfc 0BADCAFE");
            // The unknown card is reported in a toast that contains its id.
            Until(() => Android.Widget.Toast.LastText?.Contains("0BADCAFE") == true);
            // None of the failed scans changed the state of the checked-in visitor.
            Assert.Equal(PositionState.ServiceStarted, Visitor("1235").PositionData.PositionState);
        }

        [Fact]
        public void GroupCheckpointAcceptsALateGroupAndEndsTheService()
        {
            OpenCheckpoint(0, 1, "Guided tours", "Tour start", "MiltiVIsitorsCheckpointActivity");
            Ok("laser 200177");
            // The group's timeslot has passed, so the check-in page marks it late and asks whether
            // to accept anyway.
            Assert.StartsWith("CheckInActivity", _host.Await("late\""));
            Ok("tap accept_anyway_button");
            _host.Await("Tanaka family");
            Assert.Equal(PositionState.ServiceStarted, Visitor("2001").PositionData.PositionState);
            Item("list_visitors", "Tanaka family");
            var info = _host.Await("VisitorInfoActivity");
            Assert.Contains("#ReservedPersonsCount TextView \"4 people\"", info);
            // Removing one person takes the registered count from 4 to 3.
            Ok("tap RemovePersonLayout");
            Until(() => Visitor("2001").PositionData.RegisteredPersonsQuantity == 3);
            Ok("back");
            Ok("tap button_end_service");
            _host.Await("dialog ConfirmationDialog");
            Ok("tap okButton");
            // Passes once the visitor either leaves the list or stops being in service.
            Until(() => Application.Positions.All(x => x.PositionData.ReservationCode != "2001" || x.PositionData.PositionState != PositionState.ServiceStarted));
            _host.Await("#list_visitors ListView 0 items");
            // a code too short to be a ticket: the error, and the page leaves its loading state
            _host.Run("wait 4100");
            Ok("laser 7");
            _host.Await("The scanned code is incorrect");
            Ok("dialog positive");
            _host.Await("#load_bar ProgressBar [hidden]");
        }

        [Fact]
        public void GroupCheckpointListsAGroupThatJoinedAsSoonAsPossibleWithItsTimeRange()
        {
            // Joins a group of three through the server API and blocks until it is done, so the
            // position already exists when the page loads.
            Api.Request(x => x.JoinLine(new JoinLineRequest { StoreId = 1, LineId = 2, VisitorsCount = 3, PhoneNumber = "+33612345678", CustomerFirstName = "Oskar", CustomerLastName = "Lind", Mode = "Sms", ServiceId = 3 })).Wait();
            OpenCheckpoint(0, 1, "Guided tours", "Tour start", "MiltiVIsitorsCheckpointActivity");
            Until(() => Application.Positions.Any(x => x.PositionData.Customer == "Oskar Lind"));
            // The reservation code comes from the server, so it is read from the app's positions
            // once the new group is there.
            var code = Application.Positions.Single(x => x.PositionData.Customer == "Oskar Lind").PositionData.ReservationCode;
            // The scanned barcode is that code with two more digits after it.
            Ok($"laser {code}01");
            _host.Await($"Oskar Lind ({code}) | 3 people | Reserved timeslot: ");
            // opened again, the page lists the group in service, and its visitor page opens
            Ok("back");
            // Reopens the checkpoint from the line page that "back" returned to.
            OpenCheckpoint("Tour start", "MiltiVIsitorsCheckpointActivity");
            Item("list_visitors", "Oskar Lind");
            Assert.Contains("#ReservedPersonsCount TextView \"3 people\"", _host.Await("VisitorInfoActivity"));
            Ok("back");
            Ok("tap button_end_service");
            _host.Await("dialog ConfirmationDialog");
            Ok("tap okButton");
            Until(() => Application.Positions.All(x => x.PositionData.ReservationCode != code || x.PositionData.PositionState != PositionState.ServiceStarted));
        }

        [Fact]
        public void GroupCheckpointReadsAnNfcCardAndPostponesAndRemovesTheVisitor()
        {
            OpenLine(0, 1, "Guided tours");
            // the group line lists the visitors who write, each with a Chat button
            _host.Await("Weber group");
            Ok("tap Chat");
            // The chat page is titled with the group and shows its message.
            Assert.StartsWith("ChatActivity \"Chat with Weber group\"", _host.Await("We are two, can we join the next tour?"));
            Ok("back");
            OpenCheckpoint("Tour start", "MiltiVIsitorsCheckpointActivity");
            // a card that no visitor holds
            Ok("nfc 0BADCAFE");
            _host.Await("dialog AlertDialog");
            Ok("dialog positive");
            // The group's own card; its visit is late, so the check-in page shows its code.
            Ok("nfc 04D5E6F7");
            Assert.Contains("#reservation_code TextView \"2002\"", _host.Await("late\""));
            Ok("tap accept_anyway_button");
            Item("list_visitors", "Weber group");
            _host.Await("VisitorInfoActivity");
            Ok("tap ChatLayout");
            Assert.StartsWith("ChatActivity \"Chat with Weber group\"", _host.Await("ChatActivity"));
            Ok("back");
            _host.Await("#PostponeLayout");
            Ok("tap PostponeLayout");
            Until(() => Visitor("2002").PositionData.PostponedCall);
            // postponed, the same card is now early
            Ok("nfc 04D5E6F7");
            _host.Await("too early\"");
            Ok("tap accept_anyway_button");
            Item("list_visitors", "Weber group");
            _host.Await("VisitorInfoActivity");
            Ok("tap RemoveFromLineLayout");
            // Removal takes the position out of the app's list entirely.
            Until(() => Application.Positions.All(x => x.PositionData.ReservationCode != "2002"));
            _host.Await("#list_visitors ListView");
        }

        [Fact]
        public void NightClubCheckpointCallsAPersonRefusesAnUnknownCodeAndFinishesTheServiceOnASecondScan()
        {
            OpenCheckpoint(1, 0, "Club entrance", "Door", "NightClubCheckpointActivity", false);
            var screen = _host.Await("Hugo Bernard");
            Ok("tap Request to approach");
            Until(() => Visitor("4001").PositionData.PositionState == PositionState.CalledToCheckPoint);
            _host.Run("wait 4100");
            // A ticket that no visitor holds.
            Ok("laser 000077");
            _host.Await("dialog AlertDialog");
            Ok("dialog positive");
            // the called visitor's ticket starts the service; read again, it asks to finish it
            _host.Run("wait 4100");
            Ok("laser 400177");
            Until(() => Visitor("4001").PositionData.PositionState == PositionState.ServiceStarted);
            _host.Run("wait 4100");
            Ok("laser 400177");
            // A second scan of the visitor in service asks whether to finish it.
            _host.Await("Finish position service?");
            Ok("tap accept_anyway_button");
            Until(() => Visitor("4001").PositionData.PositionState == PositionState.ManualFinished);
        }

        [Fact]
        public void CheckpointManagementClosesADeskOnlyAfterConfirmationAndReopensIt()
        {
            OpenLine(0, 0, "Cash desks");
            _host.Await("[1] Desk 2");
            // Desk 2 is the second checkpoint row; its eye area opens the management page.
            Ok("tap eye_click_area");
            _host.Await("CheckpointManagementActivity");
            // The switch is checked while the desk is open.
            _host.Await("#checkpointSwitch SwitchCompat \"\" [checked]");
            // closing asks first; No leaves the desk open
            Ok("tap checkpointSwitch");
            _host.Await("dialog ConfirmationDialog");
            Ok("tap noButton");
            _host.Await("#checkpointSwitch SwitchCompat \"\" [checked]");
            Ok("tap checkpointSwitch");
            Ok("tap okButton");
            // Once confirmed, the desk is finished in the app's checkpoints.
            Until(() => Application.CurrentCheckpoints.Single(x => x.CheckpointData.Id == 2).CheckpointData.Status == CheckpointStatus.Finished);
            // opening needs no confirmation
            Ok("tap checkpointSwitch");
            Until(() => Application.CurrentCheckpoints.Single(x => x.CheckpointData.Id == 2).CheckpointData.Status == CheckpointStatus.Started);
        }


        [Fact]
        public void SimpleMultiVisitorsCheckpointScansAndKeepsItsSettings()
        {
            OpenCheckpoint(0, 2, "Fitting rooms", "Cabins", "SimpleMultiVisitorsCheckpointActivity");
            _host.Await("Scan the barcode or just add a visitor by reservation number.");
            // a card nobody holds, then the visitor's NFC card
            Ok("nfc 0BADCAFE");
            _host.Await("#error_text TextView \"Incorrect code 0BADCAFE");
            Ok("nfc 04A1B2C3");
            var screen = _host.Await("#visitor_arrived_csv VisitorLayout\n");
            Assert.Contains("#visitor_time TextView \"On time!\"", screen);
            Until(() => Visitor("3001").PositionData.PositionState == PositionState.ServiceStarted);
            // the laser reads the ticket of the same visitor: already checked
            Ok("laser 300177");
            _host.Await("#error_title_text TextView \"Already checked\"");
            Ok("menu settings");
            _host.Await("#PlaySoundOnEachScanSwitch SwitchCompat \"\" [checked]");
            // Turns the sound switch off; reopening settings shows it unchecked, so the choice was
            // kept.
            Ok("tap PlaySoundOnEachScanSwitch");
            Ok("back");
            Ok("menu settings");
            _host.Await("#PlaySoundOnEachScanSwitch SwitchCompat \"\"\n");
        }

        [Fact]
        public void EnterVisitorCodeSuggestsCodesAndRefusesAnUnknownOne()
        {
            OpenLine(1, 0, "Club entrance");
            _host.Await("Door");
            Ok("tap search");
            _host.Await("EnterVisitorCodeActivity");
            // Four nines fill the four cells with a code the server doesn't know.
            foreach (var key in new[] { "nine", "nine", "nine", "nine" })
                Ok($"tap {key}Button");
            // the server knows no such code: the page says so and stays
            _host.Await("dialog AlertDialog");
            Ok("dialog positive");
            // Clears the four cells; typing 4 and 0 then brings up a suggested code.
            for (var i = 0; i < 4; i++)
                Ok("tap removeButton");
            Ok("tap fourButton");
            Ok("tap zeroButton");
            _host.Await("#firstTipButton Button \"4001\"");
            Ok("tap firstTipButton");
            // Taking the suggestion opens the info page of that position.
            var info = _host.Await("PositionInfoActivity");
            Assert.Contains("#PositionNameFrame TextView \"Hugo Bernard\"", info);
        }

        [Fact]
        public void PositionActionsAskBeforeRemovingAndFinishTheService()
        {
            OpenLine(0, 0, "Cash desks");
            Item("customers_list", "Lea Dubois");
            _host.Await("dialog PositionActionsDialog");
            Ok("tap history_button");
            var info = _host.Await("PositionInfoActivity");
            Assert.Contains("#PositionReservationCodeFrame TextView \"Code 1236\"", info);
            Ok("tap PositActionsFrame");
            _host.Await("dialog PositionActionsDialog");
            Ok("tap remove_button");
            _host.Await("dialog ConfirmationDialog");
            // "No" keeps the visitor; the short wait gives a removal time to show before the state
            // is checked.
            Ok("tap noButton");
            _host.Run("wait 500");
            Assert.Equal(PositionState.ServiceStarted, Visitor("1236").PositionData.PositionState);
            // The enter button finishes the service.
            Ok("tap enter_button");
            Until(() => Visitor("1236").PositionData.PositionState == PositionState.ManualFinished);
        }

        [Fact]
        public void PositionActionsDialTheVisitorIndicateTheAvailabilityAndHoldTheReservation()
        {
            // the devices and the app's log print to the console
            var printed = new StringWriter();
            // Kept so both writers can be put back at the end of the test.
            var (console, log) = (Console.Out, Console.Error);
            var printer = TextWriter.Synchronized(printed);
            // Reads under the lock that the synchronized writer takes to write.
            string Printed() { lock (printer) return printed.ToString(); }
            Console.SetOut(printer);
            Console.SetError(Console.Out);
            Api.Request(x => x.JoinLine(new JoinLineRequest { StoreId = 1, LineId = 1, VisitorsCount = 1, PhoneNumber = "+33644444444", CustomerFirstName = "Marc", CustomerLastName = "Leroy", Mode = "Sms", ServiceId = 1 })).Wait();
            // Once the position has left the list, its state reads as Removed.
            PositionState State() => Application.Positions.SingleOrDefault(x => x.PositionData.Customer == "Marc Leroy")?.PositionData.PositionState ?? PositionState.Removed;
            // Opens the actions dialog from the visitor's row and taps one of its buttons.
            void Actions(string button)
            {
                Item("customers_list", "Marc Leroy");
                _host.Await("dialog PositionActionsDialog");
                Ok("tap " + button);
            }
            OpenLine(0, 0, "Cash desks");
            Actions("display_contact_button");
            // The contact button dials the visitor's phone number, which the device prints.
            Until(() => Printed().Contains("[dial tel:+33644444444]"));
            Ok("tap request_to_approach_button");
            _host.Await("dialog SelectCheckpointDialog");
            // Picks the second desk in the dialog.
            Ok("item List 1");
            Until(() => State() == PositionState.CalledToCheckPoint);
            // called, the staff says when they will be there: "I'm coming" in 3 minutes, at which desk
            Actions("show_vendor_availability_button");
            _host.Await("dialog CustomerAlertDialog");
            Ok("tap dialog_client_im_coming_button");
            _host.Await("dialog SelectAvailabilityDurationDialog");
            Ok("tap threeMinutesButton");
            _host.Await("dialog SelectCheckpointDialog");
            Ok("item List 1");
            // Accepting moves the visitor near the checkpoint and sends vendorAccepts to the
            // server, which shows in the printed log.
            Until(() => State() == PositionState.NearCheckPoint);
            Assert.Contains("/api/Monitoring/vendorAccepts", Printed());
            Actions("put_on_hold_button");
            // Putting the visitor on hold leaves the position in service.
            Until(() => State() == PositionState.ServiceStarted);
            Actions("remove_button");
            _host.Await("dialog ConfirmationDialog");
            Ok("tap okButton");
            Until(() => State() == PositionState.Removed);
            Console.SetOut(console);
            Console.SetError(log);
        }
    }
}
