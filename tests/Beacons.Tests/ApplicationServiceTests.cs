/*
 * Drives the line monitoring page view model end to end against a running server. A staff user
 * logs in, picks a shop, subscribes to line and position changes and puts a fresh visitor in a
 * line. The test then presses the visitor's suggested action button step by step. After each press
 * it waits for the button to change, so every state change comes back through the subscriptions
 * before the next press. The nested view answers the page's checkpoint dialog by tapping its first
 * checkpoint, so a call needs no other input.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Core;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels.CheckpointManagement;
using Beacons.Core.ViewModels.CheckpointMonitoringPage;
using Beacons.Core.ViewModels.ChatPage;
using Beacons.Core.ViewModels.Confirmation;
using Beacons.Core.ViewModels.CreateNewVisitor;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Beacons.Core.ViewModels.LineMonitoringPage;
using Beacons.Core.ViewModels.MultiVisitorsCheckpoint;
using Beacons.Core.ViewModels.NightClubCheckpoint;
using Beacons.Core.ViewModels.PositionActions;
using Beacons.Core.ViewModels.PositionInfo;
using Beacons.Core.ViewModels.SelectCheckpoint;
using Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage;
using EnCore.Presentation;
using Models;
using Xunit;
using CustomerItemVM = Beacons.Core.ViewModels.LineMonitoringPage.CustomerItemVM;
using PositionState = Beacons.Core.ViewModels.CheckpointMonitoringPage.PositionState;

namespace Beacons.Tests
{
    public class ApplicationServiceTests
    {
        /// <summary> The line page's parts that these tests use; the dialogs it opens are bound and answered like a tap on their first item. </summary>
        class LineView : ILineMonitoringPageView
        {
            /// <summary>
            /// Bound only so the select-checkpoint view model has a view; closing it does nothing.
            /// </summary>
            class SelectView : ISelectCheckpointPageView
            {
                public void Close() { }
            }

            public void ShowSelectCheckpointPage(SelectCheckpointPageVM viewModel)
            {
                FrameBinder.Bind(new SelectView(), viewModel);
                // Taps the first listed checkpoint right after binding; First throws if the dialog
                // lists none, which fails the test.
                viewModel.Checkpoints.ItemClick(viewModel.Checkpoints.DataSource.First());
            }

            /// <summary>
            /// The other pages the line page can open do nothing here, so their view models are
            /// never bound.
            /// </summary>
            public void ShowCheckpointMonitoringPage(CheckpointMonitoringPageVM viewModel) { }
            public void ShowMultiVisitorsCheckpointPage(MultiVisitorsCheckpointPageVM viewModel) { }
            public void ShowSimpleMultiVisitorsCheckpointPage(SimpleMultiVisitorsCheckpointPageVM viewModel) { }
            public void ShowErrorMessage(string message) { }
            public void ShowCheckpointManagementPage(CheckpointManagementPageVM viewModel) { }
            public void ShowNightClubCheckpointPage(NightClubCheckpointPageVM viewModel) { }
            public void StartBackgroundServices(Beacons.Core.Models.LineDTO line) { }
            public void FinishBackgroundServices() { }
            /// <summary>
            /// Reports the background services as not started on every call.
            /// </summary>
            public bool IsBackgroundServicesStarted() => false;
            public void ShowAddVisitorPage(EnterVisitorCodePageVM viewModel) { }
            public void ShowCreateNewVisitorPage(CreateNewVisitorPageVM viewModel) { }
            public void ShowPositionInfoPage(PositionInfoPageVM viewModel) { }
            public void ShowPositionActionsPage(PositionActionsPageVM viewModel) { }
            public void ShowActivateMonitoringConfirmationMessage(ConfirmationPageVM viewModel) { }
            public void ShowChat(ChatPageVM viewModel) { }
        }

        [Fact]
        public async Task AVisitorCalledRegisteredAndFinishedFromTheLinePageMovesOnTheServer()
        {
            TestApp.StartWithServer();
            await Application.Login(new UserLoginDTO { Email = "staff@example.com", Password = "staff", Udid = "test-device" });
            Assert.True(Application.UserRights.CanGiveOpenAndCloseCheckpoints);
            var shops = await Api.Request(x => x.GetShopList());
            Application.ChangeCurrentShop(shops.Single(x => x.Name == "City Center"));
            await Application.SubscribeOnLinesChanged();
            Application.SubscribeOnPositionsChanged(Application.CurrentShop.MonitoringId);
            // Lines arrive through the subscription, so the test polls until at least one is known
            // instead of reading them right after subscribing.
            await TestApp.Until(() => Application.CurrentLines?.Count > 0);

            var line = Application.CurrentLines.Single(x => x.LineData.Name == "Cash desks");
            // A new GUID in "N" format (32 hex digits, no dashes) makes the surname unique, so
            // this visitor can be told apart from any others already on the server.
            var surname = Guid.NewGuid().ToString("N");
            await line.JoinLine(Beacons.Core.Servicies.LineJoinMode.ScreenCall, 1, null, null, "en", "Nora", surname, new long[] { 1 });
            var page = new LineMonitoringPageVM(line.LineData);
            FrameBinder.Bind(new LineView(), page);
            // Re-reads the page's items on each call, so it sees items added after binding;
            // SingleOrDefault gives null until the visitor's item appears and throws if two match.
            CustomerItemVM Visitor() => page.Items.DataSource.OfType<CustomerItemVM>().SingleOrDefault(x => x.Position.PositionData.Customer.Contains(surname));
            // Also waits for both checkpoint items, so the page has loaded its checkpoints before
            // the first action.
            await TestApp.Until(() => Visitor() != null && page.Items.DataSource.OfType<Beacons.Core.ViewModels.LineMonitoringPage.CheckpointItemVM>().Count() == 2);
            var visitor = Visitor();
            // The visitor item is bound on its own, with a bare object as its view, before its
            // button is read.
            FrameBinder.Bind(new object(), visitor);
            Assert.Equal(TranslationKey.NightClubCheckpoint_RequestToApproach, visitor.SuggestedActionButton.Key);

            // Each press is followed by a wait for the next expected label, so the loop checks the
            // order: request to approach, has approached, start service, finish service.
            foreach (var next in new[] { TranslationKey.Monitoring_CheckpointMonitoring_HasApproached, TranslationKey.Monitoring_CheckpointMonitoring_StartService, TranslationKey.Monitoring_CheckpointMonitoring_FinishService })
            {
                visitor.SuggestedActionButton.Execute();
                await TestApp.Until(() => visitor.SuggestedActionButton.Key == next);
            }
            // After the third press the visitor is in service and the button offers to finish it.
            Assert.Equal(PositionState.ServiceStarted, visitor.Position.PositionData.PositionState);
            visitor.SuggestedActionButton.Execute();
            // The fourth press finishes the service; the button is then hidden.
            await TestApp.Until(() => !visitor.SuggestedActionButton.IsVisible());

            // Reads the position straight from the server, so the check compares the local state
            // with what the server stored.
            var served = (await Api.Request(x => x.GetPositions(Application.CurrentShop.MonitoringId))).Single(x => x.PositionId == visitor.Position.PositionData.PositionId);
            Assert.Equal(visitor.Position.PositionData.PositionState, served.PositionState);
            // Unbinds the page before logging out, so its subscriptions don't outlive the session.
            FrameBinder.Unbind(page);
            await Application.Logout();
        }
    }
}
