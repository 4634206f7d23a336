// The native jobs of the Android app through MainActivity, its page bridge and the push service on
// the Android stand-in: one test per job, then the branches they rest on.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Beldevia.Mercury.Tests.Wallet;
using Beldevia.Mercury.Wallet;
using Beldevia.Mercury.Wallet.Droid;
using Firebase.Messaging;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xunit;
using ZXing.Mobile;
using static Beldevia.Mercury.Tests.Droid.DroidHost;

namespace Beldevia.Mercury.Tests.Droid
{
    /// <summary>
    /// Drives the Android app's native entry points and checks their effects through the wallet's
    /// files on the phone, the lines the host prints, or the activity's state. The entry points are
    /// launch links, the back button, the web view's link handling, the scanner and file picker,
    /// push tokens and messages, the version, and crash logging. All tests share the "Wallet"
    /// collection, so they run one after another against one App.Instance and one data folder. For
    /// that reason each test that queues something either removes it again in a finally block or
    /// compares the whole queue before and after.
    /// </summary>
    [Collection("Wallet")]
    public class NativeJobTests : IDisposable
    {
        /// <summary>
        /// The exact script line the back test counts in Lines. A back press that stays in the page
        /// must add one more of these, so a renamed page function must be changed here too.
        /// </summary>
        private const string GoBack = "javascript:window.MivitroApp.goBack()";
        /// <summary>
        /// The namespace of the android: attributes. versionName and versionCode are read under it
        /// from the manifest root.
        /// </summary>
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private readonly WalletFixture _fixture;

        public NativeJobTests(WalletFixture fixture) => _fixture = fixture;

        /// <summary>Each launch makes its activity the wallet's delegate; the wallet tests get theirs back.</summary>
        public void Dispose() => App.Instance.AppDelegate = _fixture;

        /// <summary>
        /// Reloaded from the project's manifest on every read, so the expected version always
        /// follows the manifest file rather than a constant.
        /// </summary>
        private static XElement Manifest =>
            XDocument.Load(Path.Combine(WalletFixture.Root, "BeldeviaMercuryWalletDroid", "Properties", "AndroidManifest.xml")).Root;

        /// <summary>
        /// The serialized text of a queue file, or "[]" when the file is absent. Before and after
        /// comparisons therefore treat a missing file and an empty queue as equal.
        /// </summary>
        private static string Queue(string file) => Durable(file)?.ToString() ?? "[]";

        /// <summary>
        /// Null when settings.json, its Device object or its PushId is absent, through the
        /// null-conditional chain.
        /// </summary>
        private static string PushId() => (string)Durable("settings.json")?["Device"]?["PushId"];

        /// <summary>
        /// Each top-level JSON property becomes a string entry of the message data, so
        /// {"Type":"1","CarnetId":"42"} gives Type "1" and CarnetId "42". The message goes straight
        /// to the service's OnMessageReceived.
        /// </summary>
        private static void Push(string json) =>
            new AppFirebaseMessagingService().OnMessageReceived(new RemoteMessage.Builder("test")
                .SetData(JObject.Parse(json).Properties().ToDictionary(p => p.Name, p => (string)p.Value)).Build());

        [Fact]
        public void Launch_with_a_voucher_link_queues_its_download()
        {
            // V plus eight hex digits of a new GUID, so this run's entry cannot match one left by
            // another test.
            var voucher = "V" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var loggedIn = App.IsLoggedIn;
            App.IsLoggedIn = false; // so the wallet does not start the download and take the item off the queue
            try
            {
                // Authority voucher, then a country segment and an id segment. The queued entry
                // must carry BE and this id.
                Launch($"pririria://voucher/BE/{voucher}");
                Assert.Contains(Durable("VoucherToDownload.json"), t => (string)t["Country"] == "BE" && (string)t["VoucherId"] == voucher);
            }
            finally
            {
                // Runs even when the assertion failed, so the shared queue is back as it was for
                // later tests.
                App.DownloadVouchersManager.Remove(new DownloadVoucherItem("BE", voucher));
                App.IsLoggedIn = loggedIn;
            }
        }

        [Theory]
        [InlineData("pririria://voucher/BE")] // too few segments
        [InlineData("pririria://carnet/BE/ABC123")] // another authority
        [InlineData(null)] // no link
        public void Launch_with_another_link_queues_nothing(string? link)
        {
            // The whole serialized queue is compared, so any entry added by the launch fails the
            // test, not only one for a particular voucher.
            var before = Queue("VoucherToDownload.json");
            Launch(link);
            Assert.Equal(before, Queue("VoucherToDownload.json"));
        }

        [Fact]
        public async Task Page_call_reaches_the_wallet_and_its_reply_comes_back_as_a_script()
        {
            // Version answers "<app version> (<environment>)"; the wallet's environment is always Prod.
            Assert.Equal($"\"{(string)Manifest.Attribute(AndroidNs + "versionName")} (Prod)\"", await Call("Version", "null"));
        }

        [Fact]
        public void Back_goes_to_the_page_while_it_can_go_back_and_leaves_otherwise()
        {
            // Lines holds every line printed so far in the run, so the GoBack count is taken first
            // and later counts are compared against it.
            var activity = Launch(null);
            var sent = Lines.Count(l => l == GoBack);
            Page(activity, "CanGoBack", "True");
            // With CanGoBack True the press must send exactly one GoBack script and keep the
            // activity open.
            OnUi(activity.OnBackPressed);
            Assert.Equal(sent + 1, Lines.Count(l => l == GoBack));
            Assert.False(activity.IsFinishing);

            Page(activity, "CanGoBack", "False");
            // With False no further script may be sent, and the activity must finish.
            OnUi(activity.OnBackPressed);
            Assert.Equal(sent + 1, Lines.Count(l => l == GoBack));
            Assert.True(activity.IsFinishing);
        }

        /// <summary>
        /// The cases expect surrounding spaces and letter case to be ignored, and a null answer to
        /// count as not able to go back.
        /// </summary>
        [Theory]
        [InlineData(" TRUE ", true)]
        [InlineData(null, false)]
        public void Only_a_true_text_from_the_page_keeps_back_in_the_page(string? canGoBack, bool inPage)
        {
            var activity = Launch(null);
            Page(activity, "CanGoBack", canGoBack);
            OnUi(activity.OnBackPressed);
            Assert.Equal(!inPage, activity.IsFinishing);
        }

        [Fact]
        public void Web_and_mail_links_open_outside_the_page()
        {
            var view = View(Main);
            // Both requests must be claimed by the client (true). The printed lines show the web
            // link went to the browser in SystemPreferred mode and the mail link to the launcher.
            Assert.True(view.WebViewClient.ShouldOverrideUrlLoading(view, new Request("https://example.org/help")));
            Assert.True(view.WebViewClient.ShouldOverrideUrlLoading(view, new Request("mailto:help@example.org")));
            Assert.Contains("[browser] open https://example.org/help (SystemPreferred)", Lines);
            Assert.Contains("[launcher] open mailto:help@example.org", Lines);
        }

        /// <summary>
        /// An upper-case scheme is still taken outside, while a local asset URL and the empty
        /// string stay in the view.
        /// </summary>
        [Theory]
        [InlineData("HTTPS://EXAMPLE.ORG/", true)]
        [InlineData("file:///android_asset/index.html", false)]
        [InlineData("", false)]
        public void Only_web_and_mail_links_are_taken_from_the_web_view(string url, bool outside)
        {
            var view = View(Main);
            Assert.Equal(outside, view.WebViewClient.ShouldOverrideUrlLoading(view, new Request(url)));
            // The request overload and the string overload must give the same answer for each URL.
            Assert.Equal(outside, view.WebViewClient.ShouldOverrideUrlLoading(view, url)); // the pre-API-24 overload
        }

        [Theory]
        [InlineData("{\"CarnetId\":7,\"PinCode\":\"1234\"}", "/sdcard/Download/invoice.pdf")]
        public async Task Scanner_and_file_picker_give_the_wallet_what_the_user_chose(string? scan, string? pick)
        {
            // NextScan and NextPick preset what the next scan and pick return. The wallet's calls
            // must hand them back unchanged, the pick as its FullPath.
            MobileBarcodeScanner.NextScan = scan;
            FilePicker.NextPick = pick;
            Assert.Equal(scan, await Main.OpenQrCodeScanner());
            Assert.Equal(pick, (await Main.PickAndShow(new PickOptions()))?.FullPath);
        }

        [Fact]
        public async Task Push_token_reaches_the_wallet_30_s_after_start_not_before()
        {
            // Init comes first so that settings.json exists to receive the PushId.
            await _fixture.Call("init"); // the wallet has its settings
            // Main is read only for its side effect, before MainStart is used below.
            _ = Main;
            var token = "token-" + Guid.NewGuid().ToString("N");
            FirebaseMessaging.Instance.Token = token;
            // This lands the clock on MainStart + 29999. For example, with MainStart 1000 and
            // Clock 1200 it advances 29799 to 30999, one short of 30 s, so the token must not be
            // stored yet.
            Advance(MainStart + 29999 - Clock);
            Assert.NotEqual(token, PushId());
            Advance(1);
            Assert.Equal(token, PushId());
        }

        [Fact]
        public async Task Rotated_push_token_reaches_the_wallet_at_once()
        {
            await _fixture.Call("init");
            var token = "rotated-" + Guid.NewGuid().ToString("N");
            FirebaseMessaging.Instance.Token = token;
            // There is no clock advance here, so OnNewToken must store the PushId before it
            // returns.
            new AppFirebaseMessagingService().OnNewToken(token);
            Assert.Equal(token, PushId());
        }

        [Fact]
        public void Push_message_queues_a_carnet_refresh()
        {
            try
            {
                // Push data values are strings, yet CarnetId "42" must end up as the number 42 in
                // CarnetToUpdate.json.
                Push("{\"Type\":\"1\",\"CarnetId\":\"42\"}");
                Assert.Contains(Durable("CarnetToUpdate.json"), t => (long)t == 42);
            }
            finally
            {
                // Takes 42 off the shared queue even when the assertion failed.
                App.RefreshCarnetsManager.Remove(42);
            }
        }

        [Theory]
        [InlineData("{}")] // no data: dropped
        [InlineData("{\"Type\":\"2\",\"CarnetId\":\"43\"}")] // not a refresh
        public void Push_message_of_another_kind_queues_nothing(string data)
        {
            var before = Queue("CarnetToUpdate.json");
            Push(data);
            Assert.Equal(before, Queue("CarnetToUpdate.json"));
        }

        [Fact]
        public void Version_is_the_manifest_one_without_the_CN_suffix_while_apk_checks_are_off()
        {
            // The version assertions below hold only while apk checks are off, so that is asserted
            // first.
            Assert.False(App.Instance.CheckApkEnabled);
            Assert.Equal((string)Manifest.Attribute(AndroidNs + "versionName"), Main.AppVersion());
            // VersionCode must equal the manifest's versionCode read as a long.
            Assert.Equal((long)Manifest.Attribute(AndroidNs + "versionCode"), App.VersionCode);
        }

        [Fact]
        public void Exception_escaping_a_ui_message_is_logged_before_the_crash()
        {
            var message = "crash-" + Guid.NewGuid();
            AssertLogged(message, () =>
            {
                Main.RunOnUiThread(() => throw new InvalidOperationException(message)); // not the UI thread: posted
                // Advance(0) is expected to run the posted action, so the exception comes out
                // here, and the log must be written before it does.
                Assert.Throws<InvalidOperationException>(() => Advance(0));
            });
        }

        [Fact]
        public void Unobserved_task_exception_is_logged()
        {
            _ = Main;
            var message = "unobserved-" + Guid.NewGuid();
            AssertLogged(message, () =>
            {
                // The faulted task is dropped at once. Collecting and then waiting for finalizers
                // is what lets the runtime raise UnobservedTaskException, which the app must log.
                Abandon(message);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            });
        }

        /// <summary>
        /// SaveException names its file by the second, so an error of the wallet's own background work in the
        /// same second can take the log's place; the crash is repeated until its log stays.
        /// </summary>
        private static void AssertLogged(string message, Action crash)
        {
            // At most ten tries, 300 ms apart, so about three seconds in all before the test
            // fails.
            for (var i = 0; i < 10; i++)
            {
                crash();
                // Only the unique message is searched for, so other error logs in the folder do
                // not matter.
                if (ErrorLogs().Any(log => log.Contains(message)))
                {
                    return;
                }

                Thread.Sleep(300);
            }

            Assert.Fail("No Error_*.json holds " + message);
        }

        /// <summary>
        /// Keeping this method out of the caller means no local of the test method holds the task,
        /// so the collection below can reclaim it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Abandon(string message) => Task.FromException(new InvalidOperationException(message));
    }
}
