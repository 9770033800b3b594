/*
 * Tests two parts of the presentation library directly, without the app or a server. The first is
 * how a frame combines show, disable and hide rules set by named sources. The second is how the
 * frame binder runs the controllers registered for a page. Controllers are registered out of order
 * through a module that is also the controller filter. The test then checks their run order, that
 * the filtered one does not run, how the loader reports a failed download and retries it, and that
 * unbinding ends value subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using EnCore;
using EnCore.Legacy;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Xunit;

namespace Beacons.Tests
{
    public class EnCoreTests
    {
        [Fact]
        public void AFrameIsAsRestrictiveAsItsStrictestRule()
        {
            var frame = new TextFrame();
            var states = new List<FrameState>();
            frame.PropertyChanged += (s, e) => states.Add(frame.State);

            // Hidden by "request": a call with no source does not lift that rule.
            frame.Hide("request");
            frame.ShowAndEnable();
            Assert.False(frame.IsVisible());
            // "scan" only disables, so once "request" shows the frame again it is visible but
            // still disabled.
            frame.ShowButDisable("scan");
            frame.ShowAndEnable("request");
            Assert.True(frame.IsVisible());
            Assert.False(frame.IsEnabled());
            // Lifting the "scan" rule leaves none, so the frame becomes enabled.
            frame.SetHidden(false, "scan");
            Assert.True(frame.IsEnabled());
            // Five calls raise three changes: the calls that left the state as it was added
            // nothing to the list.
            Assert.Equal(new[] { FrameState.Hidden, FrameState.Disabled, FrameState.Visible }, states);
        }

        /// <summary>
        /// Records the order in which the controllers run; static because the binder, not the test,
        /// creates them.
        /// </summary>
        static readonly List<string> Log = new List<string>();

        class Page : DataPageVM<string>
        {
            /// <summary>
            /// Set by the test to choose what the next download returns or throws.
            /// </summary>
            public Func<Task<string>> Download;
        }

        [RunsAfterAll]
        class LastController : FrameController<Page>
        {
            protected override void Bind() => Log.Add("last");
        }

        class Loader : DataPageLoadController<Page, string>
        {
            protected override Task<string> DownloadData()
            {
                Log.Add("load");
                return Frame.Download();
            }

            /// <summary>
            /// The panel shows this text when the download fails with an HttpRequestException, as
            /// the test asserts.
            /// </summary>
            protected override string NoNetworkConnectionError => "offline";
        }

        [RunsBeforeAll]
        class FirstController : BindingController<string, Page>
        {
            protected override void Bind()
            {
                Log.Add("first");
                SubscribeOnValueChanged(Frame.Data, () => Log.Add("data " + Frame.Data.Value));
            }
        }

        class Skipped : FrameController<Page>
        {
            protected override void Bind() => Log.Add("skipped");
        }

        class Controllers : Module, IControllerFilter
        {
            public override void RegisterServices(ICompositionBatch batch)
            {
                // The module registers itself as the filter the binder consults for each
                // controller.
                batch.Register<IControllerFilter>(() => this);
                batch.RegisterController(() => new LastController());
                batch.RegisterController(() => new Loader());
                batch.RegisterController(() => new Skipped());
                batch.RegisterController(() => new FirstController());
            }

            public bool Skip(Type controllerType, Type viewType, Type frameType) => controllerType == typeof(Skipped);
        }

        [Fact]
        public void BinderOrdersAndFiltersControllersAndTheLoaderShowsErrorsAndRetries()
        {
            Bootstrapper.Run(new Controllers());
            // Cleared after bootstrapping, so only entries from the binding below are counted.
            Log.Clear();
            var page = new Page { Download = () => Task.FromException<string>(new HttpRequestException("refused")) };

            FrameBinder.Bind("view", page);
            // The attributes put FirstController before and LastController after the loader,
            // whatever the registration order; Skipped is filtered out and logs nothing.
            Assert.Equal(new[] { "first", "load", "last" }, Log);
            Assert.True(page.DataLoadErrorPanel.IsVisible());
            Assert.Equal("offline", page.DataLoadErrorPanel.ErrorMessage.Text);
            // The loading indicator is removed once the download has failed.
            Assert.False(page.DataLoadingIndicator.Exists);

            page.Download = () => Task.FromResult("shops");
            page.DataLoadErrorPanel.RetryCommand.Execute();
            Assert.False(page.DataLoadErrorPanel.IsVisible());
            // The retry downloads again and the value subscription logs the new data.
            Assert.Equal("data shops", Log[Log.Count - 1]);

            FrameBinder.Unbind("view");
            Assert.False(FrameBinder.IsViewBinded("view"));
            // After unbinding, a data change no longer reaches the subscription, so the last entry
            // stays the same.
            page.Data.Value = "later";
            Assert.Equal("data shops", Log[Log.Count - 1]);
        }
    }
}
