using System;
using System.Linq;
using Beacons.Core;
using Xunit;

namespace Beacons.Tests
{
    /// <summary> Terminals, the paper-roll alert and appointments, from the start on the host against the server stand-in. </summary>
    public class TerminalsAndAppointmentsTests
    {
        /// <summary>
        /// Each test instance gets a host already past login and showing the shop list.
        /// </summary>
        readonly AndroidHost.Host _host = TestApp.StartHost(signIn: true);

        /// <summary>
        /// Reads a terminal's enabled flag from store 1's terminal list on the server, blocking on
        /// the task.
        /// </summary>
        static bool Enabled(string terminal) => Api.Request(x => x.GetTerminalList("1")).Result.Single(x => x.Id == terminal).IsEnable;

        void Ok(string command) => Assert.Equal("ok", _host.Run(command));

        void Tile(string tile)
        {
            // Opens the first shop and waits for the tile's text before tapping it.
            Ok("item listView 0");
            _host.Await(tile);
            Ok("tap " + tile);
        }

        [Fact]
        public void TerminalsAreSwitchedWithConfirmationAndTheirCoinsSetOnTheKeypad()
        {
            Tile("Terminals Management");
            _host.Await("[1] Info pad");

            // Switching the kiosk off asks first; No keeps it on
            Ok("tap terminalListItemState_SwitchCompat");
            // The first switch tap only opens the confirmation; No must leave the terminal enabled
            // on the server.
            _host.Await("Are you sure you want to disable the terminal?");
            Ok("tap noButton");
            Assert.True(Enabled("1"));
            Ok("tap terminalListItemState_SwitchCompat");
            _host.Await("dialog ConfirmationDialog");
            Ok("tap okButton");
            // Disabling reaches the server asynchronously, so the check polls until terminal 1
            // reads as disabled.
            TestApp.Until(() => !Enabled("1")).Wait();
            // The next toggle waits until the loading progress bar is hidden again.
            _host.Await("#terminalLoading_ProgressBar ProgressBar [hidden]");
            Ok("tap terminalListItemState_SwitchCompat");
            // This tap awaits no dialog; it switches the terminal back on, and the server is
            // polled until it reads as enabled.
            TestApp.Until(() => Enabled("1")).Wait();

            // Opens the second terminal in the list, whose coins read 50 out of 500.
            Ok("item terminalListPage_ListView 1");
            _host.Await("50 coins out of 500");
            Ok("tap coinsFillingState_LinearLayout");
            _host.Await("dialog SetAmountDialog");
            Ok("tap setAmountValue_RelativeLayout");
            _host.Await("ChangeAmountPageActivity");
            // With nothing typed, Done can't be tapped.
            Assert.EndsWith("is not tappable", _host.Run("tap doneButton"));
            // Six key taps give 46000; two removes drop the last two digits, leaving 460.
            foreach (var key in new[] { "four", "six", "zero", "zero", "zero", "zero" })
                Ok($"tap {key}Button");
            Assert.Contains("#changeAmountCodeValue_TextView TextView \"46000\"", _host.Screen());
            Ok("tap removeButton");
            Ok("tap removeButton");
            Ok("tap doneButton");
            // After Done, the terminal page shows 460 of 500 and the full-state text.
            var screen = _host.Await("460 coins out of 500");
            Assert.StartsWith("TerminalPageActivity", screen);
            Assert.Contains("It's full", screen);
        }

        [Fact]
        public void ThePaperRollAlertOnACheckpointOpensTheTerminal()
        {
            Tile("Place monitoring");
            _host.Await("[0] Cash desks");
            Ok("item lines_list 0");
            // The desk's row index is the character after the opening bracket, e.g. "[3] Desk 1 |"
            // gives 3; only a single-digit index is read this way.
            var line = _host.Await("] Desk 1").Split('\n').First(x => x.Contains("] Desk 1"));
            Ok("item customers_list " + line.Trim()[1]);
            _host.Await("Entrance kiosk, paper roll alert");
            // Accepting the paper-roll alert opens the terminal page.
            Ok("tap yes_button");
            var screen = _host.Await("TerminalPageActivity");
            Assert.Contains("12 tickets out of 500", screen);
            Assert.Contains("It's running out", screen);
            // a consumable neither running out nor full reads as no alert
            _host.Await("#terminalCardsCountState_TextView TextView \"No alert\"");
        }

        [Fact]
        public void AnAppointmentIsMadeForANewCustomerThenMovedAndRemoved()
        {
            // The appointment is made for tomorrow, and the same date is used later to check that
            // the server holds none.
            var tomorrow = DateTime.Today.AddDays(1);
            Tile("Reports");
            _host.Await("Appointments");
            Ok("tap Appointments");
            _host.Await("[1] Guided tours");
            // Picks index 1 of row1 and sets the date through the host's date command.
            Ok("item row1 1");
            Ok("tap dateField");
            Ok($"date {tomorrow:yyyy-MM-dd}");
            Ok("tap addAppointmentLink");
            _host.Await("SelectAppointmentDateTimeActivity \"Guided tours\"");
            _host.Await("] 09:00-09:15");
            // Index 4 is the 09:00-09:15 slot awaited above, as the card later confirms; index 5
            // is chosen later for 09:15-09:30.
            Ok("item timeList 4");
            Ok("tap 3");
            Ok("type InternalCommentField Wheelchair");
            Ok("tap nextButton");

            // The search waits for four digits; no customer has this number
            _host.Await("SelectAppoitmentCustomerActivity");
            // Four digits start the search, which must find no customer.
            Ok("type PhoneField 0699");
            Assert.Contains("customerListView ListView 0 items", _host.Screen());
            Ok("tap createNewCustomerButton");
            _host.Await("CreateNewCustomerActivity");
            Ok("type name_text_field Jean");
            Ok("type last_name_text_field Dupont");
            Ok("type gender_text_field");
            Ok("popup 1");
            // An incomplete address keeps Create disabled, and so does clearing the field after a
            // valid one.
            Ok("type email_text_field jean.dupont@");
            Assert.EndsWith("is not tappable", _host.Run("tap createNewCustomerButton"));
            Ok("type email_text_field jean.dupont@example.com");
            Ok("type email_text_field");
            Assert.EndsWith("is not tappable", _host.Run("tap createNewCustomerButton"));
            Ok("type email_text_field jean.dupont@example.com");
            Ok("tap createNewCustomerButton");
            // The new appointment's card lists name, contact, service and time range.
            _host.Await("Jean Dupont | Email | jean.dupont@example.com | Phone | 0699 | Service | Tour | Time range | 09:00-09:15");
            Assert.StartsWith("AppointmentsActivity", _host.Screen());

            Ok("tap edit");
            _host.Await("] 09:15-09:30");
            Ok("item timeList 5");
            Ok("tap nextButton");
            _host.Await("Time range | 09:15-09:30 | Internal comments | Wheelchair");

            // Removing asks first; afterwards both the list and the server's appointments for that
            // day must be empty.
            Ok("tap remove");
            _host.Await("Delete the appointment?");
            Ok("tap okButton");
            _host.Await("recyclerLayout ListView 0 items");
            Assert.Empty(Api.Request(x => x.GetAppointments("1", "2", tomorrow)).Result);
        }
    }
}
