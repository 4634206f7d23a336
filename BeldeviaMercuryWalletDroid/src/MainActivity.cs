/*
 * Hosts the wallet's single screen, a WebView that loads the bundled HTML page and reaches native
 * code through a JavaScript bridge object. On creation it registers itself as the app delegate,
 * installs exception hooks, handles a voucher deep link from the launching intent, builds the
 * version string and schedules the push-token fetch. Native results return to the page by
 * evaluating calls on window.MivitroApp on the UI thread. The back button goes to the page while
 * the bridge object reports that the page can go back.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Extensions;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Firebase.Messaging;
using Beldevia.Mercury.Common.Services.DataContracts;
using Xamarin.Essentials;
using ZXing.Mobile;
using ZXing.Net.Mobile.Android;

namespace Beldevia.Mercury.Wallet.Droid
{
    [Activity(Label = "@string/applicationName", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.UserPortrait)]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "pririria", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    public class MainActivity : Activity, IAppDelegate
    {
        // Set in OnCreate, which throws if the view is missing, so CallJs can use it without a
        // null check.
        private WebView _webView;
        // Stays empty until OnCreate computes it, and AppVersion returns whatever is stored here.
        private string _appVersion = string.Empty;
        // Exposed to the page as sharedObject, and its CanGoBackValue decides how OnBackPressed
        // behaves.
        private SharedObject _sharedObject;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            MobileBarcodeScanner.Initialize(Application);

            _sharedObject = new SharedObject();

            App.Instance.AppDelegate = this;
            Platform.Init(this, savedInstanceState);
            // Managed, unobserved-task and Android-raised exceptions each go to a handler that
            // only records them through the app.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentOnUnhandledException;
            SetContentView(Resource.Layout.activity_main);

            //Parse Intent Data (link)
            var intentData = Intent?.Data;
            if (intentData != null)
            {
                // PathSegments can be null, so an empty list keeps the count check below valid.
                var path = intentData.PathSegments ?? new List<string>(0);
                var pathType = intentData.EncodedAuthority;

                switch (pathType)
                {
                    case "voucher":
                        // Voucher links with fewer than two segments are ignored without error,
                        // and segments after the second are never read.
                        if (path.Count < 2)
                        {
                            break;
                        }

                        var country = path[0];
                        var voucherId = path[1];
                        App.DownloadVouchersManager.Add(new DownloadVoucherItem(country, voucherId));
                        App.Instance.AfterVoucherAdd();
                        break;
                }
            }

            this.LoadVersion(out var versionName, out var versionCode);
            App.VersionCode = versionCode;
            // For version name 1.2.3 with CheckApkEnabled true, the stored value is 1.2.3-CN.
            // Otherwise it is just the name.
            _appVersion = versionName + (App.Instance.CheckApkEnabled ? "-CN" : string.Empty);

            // Throwing here stops creation instead of leaving a null view for later bridge calls.
            _webView = FindViewById<WebView>(Resource.Id.activity_main_webview) ?? throw new InvalidOperationException("WebView not found");
            _webView.SetWebViewClient(new AppWebViewClient());
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.AllowFileAccess = true;
            _webView.Settings.AllowFileAccessFromFileURLs = true;
            _webView.Settings.AllowUniversalAccessFromFileURLs = false;
            _webView.LoadUrl("file:///android_asset/index.html");
            // The page reaches native code through the name sharedObject.
            _webView.AddJavascriptInterface(_sharedObject, "sharedObject");

            var mainLooper = Looper.MainLooper;
            // Without a main looper only the delayed token fetch is skipped, because the rest of
            // startup has already run.
            if (mainLooper == null)
            {
                return;
            }

            // Runs on the main thread 30 seconds after startup. The token is fetched and reported,
            // and any failure is recorded instead of escaping the posted callback.
            new Handler(mainLooper).PostDelayed(async () =>
                {
                    try
                    {
                        var token = (await FirebaseMessaging.Instance.GetToken()).ToString();
                        App.Instance.PushTokenChanged(token, DeviceOS.Android);
                    }
                    catch (Exception e)
                    {
                        App.Instance.SaveException(e);
                    }
                }, 30000L);
        }

        private void CallJs(string call)
        {
            // The WebView must be used on the UI thread, so calls made from background tasks are
            // marshalled there. Evaluation errors are recorded, not thrown.
            RunOnUiThread(() =>
            {
                try
                {
                    _webView.EvaluateJavascript(call, null);
                }
                catch (Exception e)
                {
                    App.Instance.SaveException(e);
                }
            });
        }

        public void Reply(int id, string data)
        {
            // For id 7 and data {"ok":true}, this evaluates window.MivitroApp.nativeReply(7,
            // {"ok":true}). The data is inserted unquoted, so the caller must pass a JavaScript
            // literal.
            CallJs(string.Format("javascript:window.MivitroApp.{0}({1}, {2})", "nativeReply", id, data));
        }

        public async Task<string> OpenQrCodeScanner()
        {
            var scanner = new MobileBarcodeScanner
            {
                UseCustomOverlay = false
            };

            var result = await scanner.Scan();
            // A null scan result gives null text.
            return result?.Text;
        }

        public Task<FileResult> PickAndShow(PickOptions options)
        {
            return FilePicker.PickAsync(options);
        }

        public string AppVersion()
        {
            return _appVersion;
        }

        [Obsolete("To keep until the min version is >= API 33 (and migrate functionality)")]
        public override void OnBackPressed()
        {
            // While the page can go back, the press becomes the page's goBack call. Otherwise the
            // activity's default back handling runs.
            if (_sharedObject.CanGoBackValue)
            {
                CallJs("javascript:window.MivitroApp.goBack()");
            }
            else
            {
                base.OnBackPressed();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Forwards results to the scanner library's permission handler.
            PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Permissions are checked on every resume, before the app is told it is resuming.
            if (PermissionsHandler.NeedsPermissionRequest(this))
            {
                PermissionsHandler.RequestPermissionsAsync(this);
            }

            App.Instance.Resuming();
        }

        private static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            App.Instance.SaveException(e.Exception);
        }

        private static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            // Java exceptions are matched first. Exception objects of any other kind are not
            // recorded.
            if (unhandledExceptionEventArgs.ExceptionObject is Java.Lang.Exception javaException)
            {
                App.Instance.SaveException(javaException);
            }
            else if (unhandledExceptionEventArgs.ExceptionObject is Exception exception)
            {
                App.Instance.SaveException(exception);
            }
        }

        private static void AndroidEnvironmentOnUnhandledException(object sender, RaiseThrowableEventArgs e)
        {
            App.Instance.SaveException(e.Exception);
        }
    }
}
