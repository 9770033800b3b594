using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Xunit;

namespace Beacons.Tests
{
    /// <summary> The program as it starts: BeaconMonitoringApplication on the Android host stand-in, typed commands, the queue-server stand-in on http://127.0.0.1. </summary>
    public class StartTests
    {
        readonly AndroidHost.Host _host = new AndroidHost.Host();

        public StartTests()
        {
            // TestApp runs the server stand-in once per process; the host's start then runs the app's own modules.
            TestApp.StartWithServer();
            _host.Start(Path.Combine(Path.GetTempPath(), "beacons-start-" + Guid.NewGuid().ToString("N")));
        }

        [Fact]
        public void SignInOpensTheShopsAndTheirMonitoringAndLogoutReturnsToLogin()
        {
            Until("LoginPageActivity", "#login_button");
            Tap("settings_button");
            Until("SettingsActivity");
            Ok(_host.Run("back"));
            Until("LoginPageActivity");

            SignIn("staff");
            Until("ShopListPageActivity", "City Center", "Riverside Club");
            // Opens the first shop in the list view.
            Ok(_host.Run("item listView 0"));
            // The seed's user has every right: every tile shows.
            Until("ChooseMonitoringActivity", "City Center", Text(TranslationKey.Monitoring_ChooseMonitoringPage_ShopMonitoring),
                Text(TranslationKey.Monitoring_ChooseMonitoringPage_BeaconMonitoring), Text(TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools),
                Text(TranslationKey.Monitoring_ChooseMonitoringPage_TerminalManagement), Text(TranslationKey.Monitoring_ChooseMonitoringPage_Reports));
            // Admin Tools opens the server's address, typed on Login, in the device's browser
            var (console, printed) = (Console.Out, new StringWriter());
            // The app may print from other threads, so the console is swapped for a synchronized
            // writer, and Printed locks that same wrapper so a read never overlaps a write.
            var printer = TextWriter.Synchronized(printed);
            string Printed() { lock (printer) return printed.ToString(); }
            Console.SetOut(printer);
            Tap(Text(TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools));
            // Waits until a browser line carrying the server URL has been printed; only then is
            // the original console restored.
            TestApp.Until(() => Printed().Contains("[browser " + TestApp.ServerUrl)).GetAwaiter().GetResult();
            Console.SetOut(console);
            Until("ChooseMonitoringActivity");
            Ok(_host.Run("back"));
            Until("ShopListPageActivity");

            Tap("logout_button");
            // Logout asks first: the shop list stays on top with the confirmation dialog shown.
            Until("ShopListPageActivity", "dialog ConfirmationDialog");
            Tap("okButton");
            Until("LoginPageActivity");
        }

        [Fact]
        public void AWrongPasswordShowsItsMessageAndAnEmptyLoginStaysOnLogin()
        {
            Until("LoginPageActivity", "#login_button");
            SignIn("wrong");
            Until("LoginPageActivity", Text(TranslationKey.Monitoring_LoginPage_WrongLogin));
            // Dismisses the error dialog with its positive button.
            Ok(_host.Run("dialog positive"));

            // A type command with no text leaves the login field empty.
            Ok(_host.Run("type login_field"));
            Tap("login_button");
            // An empty login must keep the field's hint on screen and add no dialog line to the
            // dump.
            Assert.DoesNotContain("\ndialog ", Until("LoginPageActivity", "#login_field AppCompatEditText hint"));
        }

        /// <summary>
        /// Fills the server URL, email and given password, then taps login; waiting for the outcome
        /// is left to the caller.
        /// </summary>
        void SignIn(string password)
        {
            Ok(_host.Run("type server_url_field " + TestApp.ServerUrl));
            Ok(_host.Run("type login_field staff@example.com"));
            Ok(_host.Run("type password_field " + password));
            Tap("login_button");
        }

        void Tap(string view) => Ok(_host.Run("tap " + view));

        /// <summary>
        /// Host commands print ok on success; any other reply is the failure text, which the
        /// assertion shows.
        /// </summary>
        static void Ok(string printed) => Assert.Equal("ok", printed);

        /// <summary>
        /// Resolves a translation key in the current language, so assertions follow whatever
        /// language the app starts in.
        /// </summary>
        static string Text(TranslationKey key) => LanguagePackExtentionMessage.Translate(Service<ILanguageService>.GetInstance().CurrentLanguage, key);

        // Waits for the activity on top and texts on screen, as the app loads in the background.
        string Until(string activity, params string[] texts)
        {
            var watch = Stopwatch.StartNew();
            string screen;
            // The activity name must be followed by a space, so a name that is only a prefix of
            // another activity's name does not match.
            while (!(screen = _host.Screen()).StartsWith(activity + " ") || !texts.All(screen.Contains))
            {
                // After 20 seconds the assertion fails, with the last screen in its message.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), $"waited for {activity} {string.Join(", ", texts)}; the screen:\n{screen}");
                Thread.Sleep(100);
            }
            return screen;
        }
    }
}
