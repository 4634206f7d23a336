// The start of the Android app on the Android stand-in. It does what Android and the page's
// script would: starts MainActivity with the launch link from the command line (OnCreate, OnResume),
// then reads one line at a time from standard input:
//   <Method> <json data>     a page call: sharedObject.Call(id, method, data), ids counting from 1
//   CanGoBack True|False     the page says whether it can go back (sharedObject.CanGoBack)
//   back                     the back button
//   push <json object>       a push message, its data the object's fields
//   token <t>                the push token rotates to t
//   scan <text>              what the next QR scan reads ("scan" alone: the next scan is cancelled)
//   pick <path>              the file the next file pick returns ("pick" alone: cancelled)
//   link <url>               the page navigates to url (the WebView client decides)
//   wait <seconds>           that much time passes (e.g. "wait 30" brings the push-token post)
// Standard output gets every script the app sends to the page, as soon as it is sent; before the next
// line the host waits until each page call so far has had its reply (at most 30 s; an id left without
// one is noted), and at the end of input likewise before it exits. Notes of the host go to standard error.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using Beldevia.Mercury.Wallet.Droid;
using Firebase.Messaging;
using Java.Interop;
using Xamarin.Essentials;
using ZXing.Mobile;

namespace Android.Host
{
    public static class Program
    {
        /// <summary>The ids of the page calls whose reply has not been printed yet.</summary>
        private static readonly ConcurrentDictionary<int, bool> Pending = new();

        public static int Main(string[] args)
        {
            Console.SetOut(new ReplyWatcher(Console.Out));
            Looper.PrepareMainLooper();
            var looper = Looper.MainLooper;
            var activity = new MainActivity
                           {
                               Intent = args.Length > 0
                                   ? new Intent(Intent.ActionView, Net.Uri.Parse(args[0]))
                                   : new Intent("android.intent.action.MAIN", null),
                           };
            var instrumentation = new Instrumentation();
            instrumentation.CallActivityOnCreate(activity, null);
            instrumentation.CallActivityOnResume(activity);
            var webView = activity.FindViewById<WebView>(Resource.Id.activity_main_webview);

            const string assets = "file:///android_asset/";
            var appFolder = Path.GetDirectoryName(typeof(MainActivity).Assembly.Location)!;
            if (webView.Url?.StartsWith(assets) != true || !File.Exists(Path.Combine(appFolder, "Assets", webView.Url.Substring(assets.Length))))
            {
                Console.Error.WriteLine($"# the page {webView.Url} is not in the app's Assets/");
                return 1;
            }

            var sharedObject = webView.JavascriptInterfaces["sharedObject"];
            var nextId = 1;
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string read;
                while ((read = Console.ReadLine()) != null)
                {
                    lines.Add(read);
                }

                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            Pump(looper);
            while (true)
            {
                string line;
                while (!lines.TryTake(out line, 10) && !lines.IsCompleted)
                {
                    looper.AdvanceBy(0);
                }

                if (line == null)
                {
                    break;
                }

                var parts = line.Trim().Split(' ', 2);
                var word = parts[0];
                var rest = parts.Length > 1 ? parts[1].Trim() : null;
                switch (word)
                {
                    case "":
                        continue;
                    case "back":
#pragma warning disable CS0618
                        activity.OnBackPressed();
#pragma warning restore CS0618
                        break;
                    case "push":
                        var data = JsonDocument.Parse(rest ?? "{}").RootElement.EnumerateObject()
                                               .ToDictionary(p => p.Name, p => p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText());
                        new AppFirebaseMessagingService().OnMessageReceived(new RemoteMessage.Builder("host").SetData(data).Build());
                        break;
                    case "token":
                        FirebaseMessaging.Instance.Token = rest;
                        new AppFirebaseMessagingService().OnNewToken(rest);
                        break;
                    case "scan":
                        MobileBarcodeScanner.NextScan = rest;
                        break;
                    case "pick":
                        FilePicker.NextPick = rest;
                        break;
                    case "link":
                        if (!webView.WebViewClient.ShouldOverrideUrlLoading(webView, new Request(Net.Uri.Parse(rest))))
                        {
                            Console.Error.WriteLine($"# the WebView loads {rest}");
                        }

                        break;
                    case "wait":
                        looper.AdvanceBy((long)(double.Parse(rest, CultureInfo.InvariantCulture) * 1000));
                        break;
                    case "CanGoBack":
                        CallPage(sharedObject, "CanGoBack", rest);
                        break;
                    default:
                        Pending[nextId] = true;
                        CallPage(sharedObject, "Call", nextId++, word, rest);
                        break;
                }

                Pump(looper);
                if (activity.IsFinishing)
                {
                    Console.Error.WriteLine("# the activity finished");
                    return 0;
                }
            }

            Pump(looper);
            return 0;
        }

        /// <summary>
        /// As the page's script: the method exported to the page under that name, called on a thread of
        /// its own (a phone's bridge thread), strings passed as Java strings.
        /// </summary>
        private static void CallPage(Java.Lang.Object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethods().Single(m => m.GetCustomAttribute<ExportAttribute>()?.Name == name
                                                                    && m.GetCustomAttribute<JavascriptInterfaceAttribute>() != null);
            var values = method.GetParameters()
                               .Select((p, i) => args[i] == null || p.ParameterType != typeof(Java.Lang.String)
                                                     ? args[i]
                                                     : new Java.Lang.String((string)args[i]))
                               .ToArray();
            var bridge = new Thread(() =>
            {
                try
                {
                    method.Invoke(target, values);
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine($"# the page's call {name} threw {e.InnerException}");
                }
            });
            bridge.Start();
            bridge.Join();
        }

        /// <summary>
        /// Runs the UI thread until the app is idle: every page call answered, nothing on the main looper
        /// and no pool thread busy for 300 ms (at most 30 s), so the replies of a call are printed before
        /// the next line is handled.
        /// </summary>
        private static void Pump(Looper looper)
        {
            var quiet = Stopwatch.StartNew();
            var total = Stopwatch.StartNew();
            while ((quiet.ElapsedMilliseconds < 300 || !Pending.IsEmpty) && total.ElapsedMilliseconds < 30000)
            {
                ThreadPool.GetAvailableThreads(out var available, out _);
                ThreadPool.GetMaxThreads(out var max, out _);
                if (looper.AdvanceBy(0) > 0 || available < max || ThreadPool.PendingWorkItemCount > 0)
                {
                    quiet.Restart();
                }

                Thread.Sleep(10);
            }

            foreach (var id in Pending.Keys.OrderBy(id => id))
            {
                Console.Error.WriteLine($"# the page call {id} got no reply");
                Pending.TryRemove(id, out _);
            }
        }

        /// <summary>Standard output that strikes a page call off <see cref="Pending"/> once its reply is printed.</summary>
        private sealed class ReplyWatcher : TextWriter
        {
            private readonly TextWriter _out;

            public ReplyWatcher(TextWriter @out) => _out = @out;

            public override Encoding Encoding => _out.Encoding;

            public override void Write(char value) => _out.Write(value);

            public override void WriteLine(string value)
            {
                _out.WriteLine(value);
                var reply = Regex.Match(value ?? "", @"MivitroApp\.nativeReply\((\d+),");
                if (reply.Success)
                {
                    Pending.TryRemove(int.Parse(reply.Groups[1].Value), out _);
                }
            }
        }

        private sealed class Request : IWebResourceRequest
        {
            public Request(Net.Uri url) => Url = url;

            public Net.Uri Url { get; }
        }
    }
}
