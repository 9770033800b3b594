using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Beacons.Core;
using Beacons.Core.Servicies;
using Beacons.Core.Servicies.Implementation;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using ConnectionBase;
using ConnectionBase.Entities;
using ConnectionBase.Services;
using EnCore;
using Models;
using Xunit;
using ZalveLix.MobileApi.V2;
using ZalveLix.SyncApi.Management;

namespace Beacons.Tests
{
    /// <summary> The app's own MonitoringApi and ConnectionService against the queue-server stand-in, run in-process on http://127.0.0.1 (port 80). </summary>
    public class ServerStandInTests
    {
        const string CityCenter = "e9eaa0c5-658a-4dcb-9d42-01610bf9799d";
        const string Club = "a6f96f7c-c500-42ca-8b01-02b878d487e6";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own client and runs
        /// the constructor's start first.
        /// </summary>
        readonly MonitoringApi _api = new MonitoringApi(CancellationToken.None);

        public ServerStandInTests()
        {
            TestApp.StartWithServer();
        }

        Task SignIn() => _api.Login(new UserLoginDTO { Email = "staff@example.com", Password = "staff", Udid = "test-device" });

        [Fact]
        public async Task AWalkInJoinedAfterSignInIsInTheLineWithANewCode()
        {
            await SignIn();
            Assert.False(string.IsNullOrEmpty(AppSettings.Sid));
            // Positions and the line's person count are read before joining, so the new position
            // can be told apart by id and the count difference checked.
            var before = await _api.GetPositions(CityCenter);
            var persons = (await _api.GetLinesList("1")).Single(x => x.Id == "1").Persons;

            await _api.JoinLine(new JoinLineRequest { StoreId = 1, LineId = 1, VisitorsCount = 2, CustomerFirstName = "Walk", CustomerLastName = "In", Mode = "ScreenCall", ServiceId = 2 });

            // The joined position is the one whose PositionId was not in the earlier snapshot;
            // Single fails if any other position appeared meanwhile.
            var joined = (await _api.GetPositions(CityCenter)).Single(x => before.All(b => b.PositionId != x.PositionId));
            Assert.Equal(PositionState.InLine, joined.PositionState);
            Assert.Matches("^[0-9]{4}$", joined.ReservationCode);
            Assert.DoesNotContain(before, x => x.ReservationCode == joined.ReservationCode);
            // VisitorsCount 2 must raise the line's Persons by exactly 2, e.g. 5 before gives 7
            // after.
            Assert.Equal(persons + 2, (await _api.GetLinesList("1")).Single(x => x.Id == "1").Persons);
            // Looking up the new four-digit code must lead back to the same position and report
            // its two visitors.
            var check = await _api.CheckReservationCode(new CheckReservationCodeRequest { MonitoringId = CityCenter, CheckpointId = 1, Code = joined.ReservationCode, Source = "EntryCode" });
            Assert.Equal(joined.PositionId, check.PositionId);
            Assert.Equal(2, check.PositionCount);
        }

        [Fact]
        public async Task ACallIsPushedOnThePositionsWebsocket()
        {
            await SignIn();
            // A random surname makes the visitor's row unique among positions left by earlier
            // tests in the same server process.
            var surname = Guid.NewGuid().ToString("N");
            await _api.JoinLine(new JoinLineRequest { StoreId = 1, LineId = 1, VisitorsCount = 1, CustomerFirstName = "Call", CustomerLastName = surname, Mode = "ScreenCall", ServiceId = 1 });
            var pushes = new BlockingCollection<MonitoringPositionDTO[]>();
            // Each push adds a whole positions array to the collection; the error and completion
            // callbacks do nothing.
            await _api.SubscribeOnPositions(CityCenter, pushes.Add, e => { }, () => { });
            var visitor = Next(pushes).Single(x => x.Customer.Contains(surname));

            await _api.ForceCall(new ForceCallServiceRequest { MonitoringId = CityCenter, LineId = visitor.LineId, PositionId = visitor.PositionId, CheckpointId = 2 });

            MonitoringPositionDTO called;
            // Pushes can still show the position in line before the call takes effect, so arrays
            // are taken until its state changes, each wait bounded by Next.
            do
                called = Next(pushes).Single(x => x.PositionId == visitor.PositionId);
            while (called.PositionState == PositionState.InLine);
            Assert.Equal(PositionState.CalledToCheckPoint, called.PositionState);
            // CheckoutId must match the checkpoint 2 given to ForceCall.
            Assert.Equal(2, called.CheckoutId);
            Assert.NotNull(called.CallTime);
        }

        [Fact]
        public async Task RefusalsComeAsTheErrorsTheClientUnderstands()
        {
            // Before sign-in, a call needing a session fails with a plain Exception whose message
            // is Unauthorized.
            Assert.Equal("Unauthorized", (await Assert.ThrowsAsync<Exception>(() => _api.GetShopList())).Message);
            await Assert.ThrowsAsync<Exception>(() => _api.Login(new UserLoginDTO { Email = "staff@example.com", Password = "wrong" }));
            await SignIn();

            // Code 0000 must match no CityCenter position; the refusal arrives as
            // InvalidArgumentsException with its reason.
            var unknown = await Assert.ThrowsAsync<InvalidArgumentsException>(() => _api.CheckReservationCode(new CheckReservationCodeRequest { MonitoringId = CityCenter, Code = "0000" }));
            Assert.Equal(InvalidRequestArgumentsReason.UnknownPositionReservationCode, unknown.Reason);
            var served = await Assert.ThrowsAsync<InvalidArgumentsException>(() => _api.CheckReservationCode(new CheckReservationCodeRequest { MonitoringId = Club, Code = "4002" }));
            Assert.Equal(InvalidRequestArgumentsReason.PositionAlreadyServed, served.Reason);
            var closed = await Assert.ThrowsAsync<InvallidStateException>(() => _api.JoinLine(new JoinLineRequest { StoreId = 2, LineId = 5, VisitorsCount = 1, Mode = "ScreenCall" }));
            Assert.Equal(InvalidStateReason.Line_QueueAlreadyStarted, closed.Reason);
        }

        /// <summary>
        /// Waits up to 10 seconds for the next pushed array and turns silence into a
        /// TimeoutException, so a test fails instead of hanging.
        /// </summary>
        static MonitoringPositionDTO[] Next(BlockingCollection<MonitoringPositionDTO[]> pushes) =>
            pushes.TryTake(out var positions, TimeSpan.FromSeconds(10)) ? positions : throw new TimeoutException("no push from the server");
    }
}
