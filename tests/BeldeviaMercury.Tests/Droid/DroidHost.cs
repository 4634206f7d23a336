// What the tests of the Android app need to drive it on the Android stand-in, as stubs/Android/Host
// does: a UI thread that owns the main looper, the activity started through Instrumentation, the page's
// calls to the exported bridge methods, and the lines the app prints (the stand-in's WebView prints
// every script it evaluates).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Beldevia.Mercury.Tests.Wallet;
using Beldevia.Mercury.Wallet;
using Beldevia.Mercury.Wallet.Droid;
using Java.Interop;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Beldevia.Mercury.Tests.Droid
{
    internal static class DroidHost
    {
        private static readonly BlockingCollection<Action> UiWork = new BlockingCollection<Action>();
        private static readonly Lazy<MainActivity> TheMain = new Lazy<MainActivity>(() => Launch(null, true));
        private static long _clock;
        private static int _nextId = 100000;

        static DroidHost()
        {
            Console.SetOut(new Tee(Console.Out));
            using var ready = new ManualResetEventSlim();
            new Thread(() =>
            {
                Looper.PrepareMainLooper();
                ready.Set();
                foreach (var work in UiWork.GetConsumingEnumerable())
                {
                    work();
                }
            }) { IsBackground = true }.Start();
            ready.Wait();
        }

        /// <summary>Every line written to the console since the first use (scripts, opened links, logged errors).</summary>
        public static ConcurrentQueue<string> Lines { get; } = new ConcurrentQueue<string>();

        /// <summary>The one long-lived activity, started without a link; its start time on the looper clock.</summary>
        public static MainActivity Main => TheMain.Value;

        public static long MainStart { get; private set; } = -1;

        public static long Clock => _clock;

        public static string Data => System.Environment.GetEnvironmentVariable("MERCURY_WALLET_DATA");

        /// <summary>Runs the action on the UI thread and waits for it, rethrowing what it threw.</summary>
        public static void OnUi(Action action)
        {
            ExceptionDispatchInfo error = null;
            using var done = new ManualResetEventSlim();
            UiWork.Add(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
                finally
                {
                    done.Set();
                }
            });
            done.Wait();
            error?.Throw();
        }

        /// <summary>Time passes on the main looper (only these tests move its clock).</summary>
        public static void Advance(long millis)
        {
            OnUi(() => Looper.MainLooper.AdvanceBy(millis));
            _clock += millis;
        }

        /// <summary>
        /// Starts a MainActivity as Android does (OnCreate with the link's intent, then OnResume). Each OnCreate
        /// adds the three crash handlers; only the main activity keeps them, so a crash is logged once.
        /// </summary>
        public static MainActivity Launch(string link, bool keepHandlers = false)
        {
            var activity = new MainActivity { Intent = new Intent(Intent.ActionView, link == null ? null : global::Android.Net.Uri.Parse(link)) };
            if (keepHandlers)
            {
                MainStart = _clock;
            }

            OnUi(() =>
            {
                var system = new Instrumentation();
                system.CallActivityOnCreate(activity, null);
                system.CallActivityOnResume(activity);
            });
            if (!keepHandlers)
            {
                AppDomain.CurrentDomain.UnhandledException -= Handler<UnhandledExceptionEventHandler>("CurrentDomainOnUnhandledException");
                TaskScheduler.UnobservedTaskException -= Handler<EventHandler<UnobservedTaskExceptionEventArgs>>("TaskSchedulerOnUnobservedTaskException");
                AndroidEnvironment.UnhandledExceptionRaiser -= Handler<EventHandler<RaiseThrowableEventArgs>>("AndroidEnvironmentOnUnhandledException");
            }

            return activity;
        }

        public static WebView View(MainActivity activity) => activity.FindViewById<WebView>(Resource.Id.activity_main_webview);

        /// <summary>As the page's script: the method exported under that name, strings as Java strings.</summary>
        public static void Page(MainActivity activity, string name, params object[] args)
        {
            var bridge = View(activity).JavascriptInterfaces["sharedObject"];
            var method = bridge.GetType().GetMethods().Single(m => m.GetCustomAttribute<ExportAttribute>()?.Name == name && m.IsDefined(typeof(JavascriptInterfaceAttribute)));
            method.Invoke(bridge, args.Select(a => a is string s ? new Java.Lang.String(s) : a).ToArray());
        }

        /// <summary>A page call through sharedObject.Call; returns the data of the nativeReply script that answers it.</summary>
        public static async Task<string> Call(string method, string data)
        {
            App.Instance.AppDelegate = Main;
            var id = Interlocked.Increment(ref _nextId);
            Page(Main, "Call", id, method, data);
            var prefix = $"javascript:window.MivitroApp.nativeReply({id}, ";
            string script = null;
            await WalletFixture.Until(() =>
            {
                OnUi(() => Looper.MainLooper.AdvanceBy(0));
                return (script = Lines.FirstOrDefault(l => l.StartsWith(prefix))) != null;
            });
            Assert.EndsWith(")", script);
            return script.Substring(prefix.Length, script.Length - prefix.Length - 1);
        }

        /// <summary>A JSON file of the wallet's durable folder (MERCURY_WALLET_DATA/files), null when absent.</summary>
        public static JToken Durable(string name)
        {
            for (var i = 0;; i++)
            {
                try
                {
                    var path = Path.Combine(Data, "files", name);
                    return File.Exists(path) ? JToken.Parse(File.ReadAllText(path)) : null;
                }
                catch (Exception) when (i < 20)
                {
                    Thread.Sleep(50); // being rewritten by the wallet
                }
            }
        }

        /// <summary>The error logs of the wallet's cache folder (MERCURY_WALLET_DATA/cache).</summary>
        public static string[] ErrorLogs() =>
            Directory.GetFiles(Path.Combine(Data, "cache"), "Error_*.json").Select(path =>
            {
                for (var i = 0;; i++)
                {
                    try
                    {
                        var text = File.ReadAllText(path);
                        if (text.Length > 0 || i >= 20)
                        {
                            return text;
                        }
                    }
                    catch (IOException) when (i < 20)
                    {
                    }

                    Thread.Sleep(50); // being written by the wallet
                }
            }).ToArray();

        private static T Handler<T>(string name) where T : Delegate =>
            (T)typeof(MainActivity).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static)!.CreateDelegate(typeof(T));

        private sealed class Tee : TextWriter
        {
            private readonly TextWriter _out;

            public Tee(TextWriter output) => _out = output;

            public override Encoding Encoding => _out.Encoding;

            public override void Write(char value) => _out.Write(value);

            public override void WriteLine(string value)
            {
                Lines.Enqueue(value);
                _out.WriteLine(value);
            }
        }
    }

    /// <summary>A link the page navigates to, as the WebView hands it to its client.</summary>
    internal sealed class Request : IWebResourceRequest
    {
        public Request(string url) => Url = global::Android.Net.Uri.Parse(url);

        public global::Android.Net.Uri Url { get; }
    }
}
