/*
 * Runs the stubs/Nics project as a child dotnet process on a free loopback port, once per test
 * process, and waits until it prints that it is listening. It then publishes the process's URL and
 * a new temp data folder through the MERCURY_NICS_URL and MERCURY_WALLET_DATA environment
 * variables. The fixture registers itself as App.Instance's delegate, so Call sends a numbered
 * page call and awaits the Reply carrying the same id. The child's output is kept in a shared
 * queue that SmsCode and NicsLines read.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Beldevia.Mercury.Wallet;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Beldevia.Mercury.Tests.Wallet
{
    /// <summary>
    /// Starts the NICS stand-in on a free loopback port, points the wallet at it and at a new data
    /// folder, and sends page calls to the real App.Instance the way the page does.
    /// </summary>
    public sealed class WalletFixture : IAppDelegate, IDisposable
    {
        /// <summary>
        /// Static, so every fixture instance in the test process shares one child process.
        /// </summary>
        private static readonly object StartLock = new object();
        private static Process _nics;
        /// <summary>
        /// Holds stdout and stderr lines in arrival order and is never cleared, so SmsCode searches
        /// the whole history.
        /// </summary>
        private static readonly ConcurrentQueue<string> NicsOutput = new ConcurrentQueue<string>();
        private readonly ConcurrentDictionary<int, TaskCompletionSource<string>> _replies = new ConcurrentDictionary<int, TaskCompletionSource<string>>();
        /// <summary>
        /// Static, so call ids stay unique across fixture instances; the first id is 1.
        /// </summary>
        private static int _nextId;

        /// <summary>
        /// Read once by OpenQrCodeScanner and then cleared.
        /// </summary>
        public string NextScan { get; set; }

        /// <summary>
        /// Replies whose id has no pending entry in _replies.
        /// </summary>
        public ConcurrentQueue<(int Id, string Data)> Unsolicited { get; } = new ConcurrentQueue<(int, string)>();

        public WalletFixture()
        {
            StartNics();
            App.Instance.AppDelegate = this;
        }

        /// <summary>
        /// Fails on First if the RepositoryRoot metadata is missing; it is the working directory
        /// that the relative project path resolves against.
        /// </summary>
        public static string Root { get; } = typeof(WalletFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .First(a => a.Key == "RepositoryRoot").Value;

        public static string NicsUrl { get; private set; }

        public static void StartNics()
        {
            lock (StartLock)
            {
                if (_nics != null)
                {
                    return;
                }

                // Port 0 makes the OS pick a free port. The listener is stopped so the child can
                // bind that port.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                NicsUrl = $"http://127.0.0.1:{port}";

                var info = new ProcessStartInfo("dotnet", $"run --no-build --project stubs/Nics -- --urls {NicsUrl}")
                {
                    WorkingDirectory = Root,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                };
                _nics = Process.Start(info)!;
                // Nothing is read before BeginOutputReadLine, so attaching the handlers first
                // loses no lines.
                _nics.OutputDataReceived += (_, e) => { if (e.Data != null) NicsOutput.Enqueue(e.Data); };
                _nics.ErrorDataReceived += (_, e) => { if (e.Data != null) NicsOutput.Enqueue(e.Data); };
                _nics.BeginOutputReadLine();
                _nics.BeginErrorReadLine();
                // Kill(true) ends the whole process tree; Dispose does nothing, so the child lives
                // until the test process exits.
                AppDomain.CurrentDomain.ProcessExit += (_, _) => _nics.Kill(true);

                var ready = DateTime.UtcNow.AddSeconds(60);
                // Polls every 100 ms for up to 60 s, and stops early if the child exits, putting
                // all captured output in the message.
                while (!NicsOutput.Any(l => l.Contains("Now listening on")))
                {
                    if (DateTime.UtcNow > ready || _nics.HasExited)
                    {
                        throw new InvalidOperationException("NICS stand-in did not start: " + string.Join("\n", NicsOutput));
                    }

                    Thread.Sleep(100);
                }

                System.Environment.SetEnvironmentVariable("MERCURY_NICS_URL", NicsUrl);
                System.Environment.SetEnvironmentVariable("MERCURY_WALLET_DATA",
                    Directory.CreateTempSubdirectory("mercury-wallet-tests").FullName);
            }
        }

        /// <summary>
        /// The lines the stand-in has printed so far.
        /// </summary>
        public static string[] NicsLines() => NicsOutput.ToArray();

        /// <summary>
        /// The last SMS code the stand-in printed for that phone number.
        /// </summary>
        public static string SmsCode(string phone)
        {
            // Up to 50 tries at 100 ms, about 5 s in all.
            for (var i = 0; i < 50; i++)
            {
                // LastOrDefault picks the newest code when one phone got several.
                var line = NicsOutput.LastOrDefault(l => l.Contains("SMS to " + phone));
                if (line != null)
                {
                    // Takes the digits that end the line, ignoring trailing whitespace; a line
                    // ending in 4821 gives "4821", and a line with no trailing digits gives an
                    // empty string.
                    return Regex.Match(line, @"(\d+)\s*$").Groups[1].Value;
                }

                Thread.Sleep(100);
            }

            throw new InvalidOperationException("No SMS printed for " + phone);
        }

        /// <summary>
        /// Sends a page call and returns the reply's JSON (null for an empty reply).
        /// </summary>
        public async Task<string> Call(string method, object data = null, int timeoutMs = 30000)
        {
            // Registered again on every call in case the delegate was changed since construction.
            App.Instance.AppDelegate = this;
            var id = Interlocked.Increment(ref _nextId);
            // The entry exists before App.Instance.Call, so a reply made during that call still
            // finds it.
            var reply = _replies.GetOrAdd(id, _ => new TaskCompletionSource<string>());
            // A string is passed as is; any other value, null included, is serialized to JSON.
            App.Instance.Call(id, method, data as string ?? JsonConvert.SerializeObject(data));
            // After a timeout the entry stays in _replies, so a late reply completes it instead of
            // going to Unsolicited.
            var done = await Task.WhenAny(reply.Task, Task.Delay(timeoutMs));
            if (done != reply.Task)
            {
                throw new TimeoutException($"No reply to {method}");
            }

            return reply.Task.Result;
        }

        public async Task<JToken> CallJson(string method, object data = null)
        {
            var reply = await Call(method, data);
            return reply == null ? null : JToken.Parse(reply);
        }

        /// <summary>
        /// Waits until the condition holds, for work the wallet does in the background.
        /// </summary>
        public static async Task Until(Func<bool> condition, int timeoutMs = 20000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                // The condition is checked at least once; the assert fails once the deadline has
                // passed.
                Assert.True(DateTime.UtcNow < end, "Condition not met in time");
                await Task.Delay(100);
            }
        }

        public string AppVersion() => "1.2.3";

        public Task<string> OpenQrCodeScanner()
        {
            var scan = NextScan;
            NextScan = null;
            return Task.FromResult(scan);
        }

        public Task<FileResult> PickAndShow(PickOptions options) => FilePicker.PickAsync(options);

        public void Reply(int id, string data)
        {
            // Ids with no pending call, such as a call that was never made here, go to
            // Unsolicited.
            if (_replies.TryGetValue(id, out var reply))
            {
                reply.TrySetResult(data);
            }
            else
            {
                Unsolicited.Enqueue((id, data));
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Lets tests in the Wallet collection share one WalletFixture.
    /// </summary>
    [CollectionDefinition("Wallet")]
    public class WalletCollection : ICollectionFixture<WalletFixture>
    {
    }
}
