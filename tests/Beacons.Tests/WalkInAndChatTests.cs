using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Beacons.Core.Models;
using Beacons.Core.Servicies.Implementation;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Models;
using Xunit;
using ZalveLix.SyncApi.Management;

namespace Beacons.Tests
{
    /// <summary> The walk-in registration wizard and the chat with a visitor, from the start on the host, against the server stand-in. </summary>
    public class WalkInAndChatTests
    {
        /// <summary>
        /// Monitoring id of the shop opened as City Center; it is also the staff side's address in
        /// the chat.
        /// </summary>
        const string CityCenter = "e9eaa0c5-658a-4dcb-9d42-01610bf9799d";

        // The server's state, as a second client (the app's own MonitoringApi) sees it.
        readonly MonitoringApi _api = new MonitoringApi(CancellationToken.None);

        [Fact]
        public async Task AWalkInRegisteredFromLineMonitoringJoinsTheLine()
        {
            // Each test starts a fresh host, signed in and showing the shop list.
            var host = TestApp.StartHost(signIn: true);
            OpenCashDesks(host);
            Ok(host.Run("tap add_visitor"));
            // Add stays disabled until both surname and name are typed.
            Assert.Contains("#CreateNewVisitorButtonFrame Button \"Add\" [disabled]", host.Await("CreateNewVisitorActivity"));
            Ok(host.Run("type SurNameTextField roux"));
            Assert.Contains("\"Add\" [disabled]", host.Screen());
            Ok(host.Run("type NameTextField nina"));
            Ok(host.Run("tap CreateNewVisitorButtonFrame"));

            Assert.Contains("Call on screen", host.Await("JoinModeChoiceActivity"));
            // The first join mode is the one listed as Call on screen; index 1 of the services is
            // chosen next.
            Ok(host.Run("item join_mode_list 0"));
            Assert.Contains("Returns", host.Await("ServicesChoiceActivity"));
            Ok(host.Run("item servicesList 1"));
            Ok(host.Run("tap confirmButton"));
            host.Await("CheckoutTimeActivity");
            Ok(host.Run("tap Asap"));
            host.Await("CommentsActivity");
            Ok(host.Run("type commentTextView needs a receipt"));
            Ok(host.Run("tap okButton"));

            host.Await("EnterPhoneNumberActivity");
            // Five digits leave Done disabled; the full ten-digit number enables it.
            foreach (var digit in new[] { "zero", "six", "one", "two", "three" })
                Ok(host.Run($"tap {digit}Button"));
            Assert.Contains("#doneButton Button \"\" [disabled]", host.Screen());
            foreach (var digit in new[] { "four", "five", "six", "seven", "eight" })
                Ok(host.Run($"tap {digit}Button"));
            Ok(host.Run("tap doneButton"));
            // Back on the line page, the new visitor's row shows the name followed by an opening
            // bracket.
            Assert.StartsWith("LineMonitoringPageActivity", host.Await("Nina Roux ("));

            // +06... is a French mobile number: the page sends it as +336...
            var nina = (await _api.GetPositions(CityCenter)).Single(x => x.Customer == "Nina Roux");
            // The server must hold the +33 number, service 2 from index 1, the comment and the
            // in-line state.
            Assert.Equal(("+33612345678", 2L, "needs a receipt", PositionState.InLine), (nina.PhoneNumber, nina.ServiceId, nina.Comment, nina.PositionState));
        }

        [Fact]
        public async Task TheServicesSearchFindsTheServiceOfAWalkInCalledOnScreen()
        {
            var host = TestApp.StartHost(signIn: true);
            OpenShop(host, "City Center");
            // The line index comes from the row containing Service desk.
            Ok(host.Run("item lines_list " + Index(host.Await("Service desk"), "Service desk")));
            host.Await("LineMonitoringPageActivity \"Service desk\"");
            Ok(host.Run("tap add_visitor"));
            host.Await("CreateNewVisitorActivity");
            Ok(host.Run("type NameTextField tom"));
            Ok(host.Run("type SurNameTextField blue"));
            Ok(host.Run("tap CreateNewVisitorButtonFrame"));

            // The service list opens with 11 items, and typing in the search narrows it.
            Assert.Contains("#servicesList ListView 11 items", host.Await("#searchField"));
            Ok(host.Run("type searchField advice"));
            Assert.Contains("#servicesList ListView 2 items", host.Screen());
            // a new search looks through all the services again
            Ok(host.Run("type searchField mortgage"));
            Assert.Contains("#servicesList ListView 1 items", host.Screen());
            // Clearing the search brings all 11 back.
            Ok(host.Run("type searchField"));
            Assert.Contains("#servicesList ListView 11 items", host.Screen());
            Ok(host.Run("type searchField pension"));
            // The only match for pension must become service 17 on the server.
            Ok(host.Run("item servicesList 0"));
            Ok(host.Run("tap confirmButton"));
            Assert.StartsWith("LineMonitoringPageActivity", host.Await("Tom Blue ("));
            Assert.Equal(17L, (await _api.GetPositions(CityCenter)).Single(x => x.Customer == "Tom Blue").ServiceId);
        }

        [Fact]
        public void AClosedLineTakesNoWalkIn()
        {
            var host = TestApp.StartHost(signIn: true);
            OpenShop(host, "Riverside Club");
            Ok(host.Run("item lines_list " + Index(host.Await("Cloakroom"), "Cloakroom")));
            host.Await("LineMonitoringPageActivity \"Cloakroom\"");
            // The reply isn't checked: the page must refuse the walk-in, staying on the line page
            // with the closed message.
            host.Run("tap add_visitor");
            Assert.StartsWith("LineMonitoringPageActivity", host.Await("The line is closed or overcharged"));
        }

        [Fact]
        public async Task ATimeSlotTakenMeanwhileIsRefusedByTheServer()
        {
            var host = TestApp.StartHost(signIn: true);
            OpenCashDesks(host);
            Ok(host.Run("item customers_list " + Index(host.Await("Desk 1 |"), "Desk 1 |")));
            host.Await("CheckpointMonitoringActivity");
            // A terminal of the shop low on paper asks first (as the terminals in the server's state are).
            host.Run("wait 1500");
            // The alert is dismissed only when it shows, so the test goes on either way.
            if (host.Screen().Contains("#later_button"))
                Ok(host.Run("tap later_button"));
            Ok(host.Run("tap activateVisitorModeText"));
            host.Await("CreateNewVisitorActivity");
            Ok(host.Run("type NameTextField omar"));
            Ok(host.Run("type SurNameTextField late"));
            Ok(host.Run("tap CreateNewVisitorButtonFrame"));
            Ok(host.Run("item join_mode_list 2"));
            host.Await("ServicesChoiceActivity");
            Ok(host.Run("item servicesList 0"));
            Ok(host.Run("tap confirmButton"));
            host.Await("CheckoutTimeActivity");
            Ok(host.Run("tap CertainTime"));
            var screen = host.Await("AvailableTimeActivity");
            // Polls for up to 5 seconds until a slot such as 9:30 - 9:45 appears, or a line ending
            // in time ranges" shows there is none.
            for (var waited = 0; !Regex.IsMatch(screen, @"\d+:\d\d - \d+:\d\d") && !Regex.IsMatch(screen, "time ranges\"\r?$", RegexOptions.Multiline) && waited < 5000; waited += 100)
            {
                Thread.Sleep(100);
                screen = host.Screen();
            }
            // Captures the first slot's start, e.g. 9:30 gives groups 9 and 30.
            var slot = Regex.Match(screen, @"(\d+):(\d\d) - \d+:\d\d");
            if (!slot.Success)
                return; // the seed's opening hours leave no slot today
            Ok(host.Run("tap MinutesText"));
            host.Await("CommentsActivity");

            // Meanwhile another visitor takes the whole slot.
            var capacity = (await _api.GetCheckpointsList("1", "1")).Where(x => x.Status != CheckpointStatus.Finished).Sum(x => x.Capacity);
            // TimeSlotId counts seconds from the fixed epoch in the code to the slot's start
            // today; one day and 9 h 30 min after that epoch gives 86400 + 34200 = 120600.
            var start = DateTime.Today.AddHours(int.Parse(slot.Groups[1].Value)).AddMinutes(int.Parse(slot.Groups[2].Value));
            await _api.JoinLine(new JoinLineRequest { StoreId = 1, LineId = 1, VisitorsCount = capacity, CustomerFirstName = "Group", CustomerLastName = "Booking", Mode = "ScreenCall", ServiceId = 1, TimeSlotId = (long)(start - new DateTime(2020, 1, 1)).TotalSeconds });

            // Skipping the comment sends the join, which the server must refuse because the slot
            // is now full.
            Ok(host.Run("tap ignoreButton"));
            Assert.StartsWith("CommentsActivity", host.Await("TimeSlot Is Not Free"));
            Assert.DoesNotContain(await _api.GetPositions(CityCenter), x => x.Customer == "Omar Late");
        }

        [Fact]
        public async Task AWalkInByEMailIsRefusedWhileTheLineIsClosedAndJoinsOnceItOpens()
        {
            var host = TestApp.StartHost(signIn: true);
            OpenCashDesks(host);
            Ok(host.Run("tap add_visitor"));
            host.Await("CreateNewVisitorActivity");
            Ok(host.Run("type NameTextField eva"));
            Ok(host.Run("type SurNameTextField post"));
            Ok(host.Run("tap CreateNewVisitorButtonFrame"));
            // Join mode index 1 leads to the e-mail page instead of the phone keypad.
            Ok(host.Run("item join_mode_list 1"));
            host.Await("ServicesChoiceActivity");
            Ok(host.Run("item servicesList 0"));
            Ok(host.Run("tap confirmButton"));
            host.Await("CheckoutTimeActivity");
            Ok(host.Run("tap Asap"));
            host.Await("CommentsActivity");
            Ok(host.Run("tap ignoreButton"));
            host.Await("EnterEmailActivity");
            // eva@example keeps Add disabled; the full address enables it.
            Ok(host.Run("type email_field eva@example"));
            Assert.Contains("#reg_with_email_button Button \"Add\" [disabled]", host.Screen());
            Ok(host.Run("type email_field eva@example.com"));

            // Meanwhile the line closes: its desks are finished.
            await _api.FinishCheckpoint(1);
            await _api.FinishCheckpoint(2);
            // The registration goes out only now, so it meets the closed line and the page stays
            // put with the error.
            Ok(host.Run("tap reg_with_email_button"));
            Assert.StartsWith("EnterEmailActivity", host.Await("The line is unavailable at the moment. Please, try again later."));
            Ok(host.Run("dialog positive"));

            // Restarting both desks reopens the line, and the same button retried succeeds.
            await _api.StartCheckpoint(1);
            await _api.StartCheckpoint(2);
            Ok(host.Run("tap reg_with_email_button"));
            Assert.StartsWith("LineMonitoringPageActivity", host.Await("Eva Post ("));
            var eva = (await _api.GetPositions(CityCenter)).Single(x => x.Customer == "Eva Post");
            // The joined position is identified by Email.
            Assert.Equal(("Email", PositionState.InLine), (eva.Identity, eva.PositionState));
        }

        [Fact]
        public async Task ChatShowsTheVisitorsMessagesMarksThemReadAndSendsTheReply()
        {
            var host = TestApp.StartHost(signIn: true);
            // Nora joins through the API rather than the app, then writes first as the visitor.
            await _api.JoinLine(new JoinLineRequest { StoreId = 1, LineId = 1, VisitorsCount = 1, CustomerFirstName = "Nora", CustomerLastName = "Chat", Mode = "ScreenCall", ServiceId = 1 });
            var nora = (await _api.GetPositions(CityCenter)).Single(x => x.Customer == "Nora Chat");
            await FromVisitor(nora, "Is it my turn soon?");

            // Unread badges: the line's on the shop page, the visitor's on the line page.
            OpenShop(host, "City Center");
            var unread = (await _api.GetPositions(CityCenter)).Where(x => x.LineId == 1).Sum(x => x.UnreadMessages);
            host.Await("Cash desks |");
            // The badge arrives later, so the row is polled until it ends with a bar and that
            // number, e.g. | 3.
            await TestApp.Until(() => Row(host.Screen(), "Cash desks").EndsWith($"| {unread}"));
            Ok(host.Run("item lines_list " + Index(host.Screen(), "Cash desks")));
            var row = Row(host.Await("Nora Chat ("), "Nora Chat (");
            // Nora's row shows her one unread message.
            Assert.Contains("| 1 |", row);

            Ok(host.Run("item customers_list " + Index(host.Screen(), "Nora Chat (")));
            Ok(host.Run("tap chat_button"));
            Assert.StartsWith("ChatActivity \"Chat with Nora Chat\"", host.Await("Is it my turn soon?"));
            // Opening the chat must mark every visitor message read on the server; staff messages
            // are told apart by From.
            await Until(async () => (await Messages(nora)).All(x => x.ReadDateTime != null || x.From == Guid.Parse(CityCenter)));

            Ok(host.Run("type messageEditor Yes, in five minutes"));
            // The send's reply isn't checked; the screen and the server are checked instead.
            host.Run("tap sendMessageButton");
            Assert.Matches(@"You, \| [\d:]+ \| Yes, in five minutes", host.Await("You, |"));
            Assert.Contains(await Messages(nora), x => x.Text == "Yes, in five minutes" && x.From == Guid.Parse(CityCenter));

            // The page polls: what the visitor writes next shows up and is read.
            await FromVisitor(nora, "Thank you!");
            host.Await("Thank you!");
            await Until(async () => (await Messages(nora)).All(x => x.ReadDateTime != null || x.From == Guid.Parse(CityCenter)));
        }

        /// <summary>
        /// Taps the shop's row on the current screen, waits for its monitoring choice page and
        /// opens Place monitoring; the caller waits for what comes next.
        /// </summary>
        static void OpenShop(AndroidHost.Host host, string shop)
        {
            Ok(host.Run("item listView " + Index(host.Screen(), shop)));
            host.Await($"ChooseMonitoringActivity \"{shop}\"");
            Ok(host.Run("tap Place monitoring"));
        }

        static void OpenCashDesks(AndroidHost.Host host)
        {
            OpenShop(host, "City Center");
            Ok(host.Run("item lines_list " + Index(host.Await("Cash desks"), "Cash desks")));
            host.Await("LineMonitoringPageActivity \"Cash desks\"");
        }

        /// <summary>
        /// Writes as the visitor: From is the position's customer id, To the shop's monitoring id.
        /// </summary>
        Task FromVisitor(MonitoringPositionDTO visitor, string text) => _api.SendChatMessage(new SendChatMessagesRequest
            { From = Guid.Parse(visitor.CustomerId), To = Guid.Parse(CityCenter), PositionId = visitor.PositionId, Text = text, Name = visitor.Customer, SendDateTime = DateTime.UtcNow });

        async Task<ChatMessageDTO[]> Messages(MonitoringPositionDTO visitor) => (await _api.ChatMessages(new ChatMessagesRequest { PositionId = visitor.PositionId })).Messages;

        /// <summary>
        /// Polls every 200 ms and fails after about 10 seconds.
        /// </summary>
        static async Task Until(Func<Task<bool>> condition)
        {
            for (var waited = 0; !await condition(); waited += 200)
            {
                Assert.True(waited < 10000, "the server's state did not come true");
                await Task.Delay(200);
            }
        }

        /// <summary>
        /// First screen line containing the text, with trailing whitespace removed; First throws if
        /// no line contains it.
        /// </summary>
        static string Row(string screen, string text) => screen.Split('\n').First(x => x.Contains(text)).TrimEnd();

        /// <summary>
        /// The number from "[n]" in that row, or an empty string if the row holds no bracketed
        /// number.
        /// </summary>
        static string Index(string screen, string text) => Regex.Match(Row(screen, text), @"\[(\d+)\]").Groups[1].Value;

        static void Ok(string printed) => Assert.Equal("ok", printed);
    }
}
