// The account jobs of the wallet through App.Instance.Call against the NICS stand-in: start state,
// dictionary, page errors, first login, registration and its SMS steps, password reset, PIN login, settings,
// contact, countries, version, loading state, notifications, help and account deletion; one test a job,
// then the error paths they rest on. Expected values come from the wallet's rules and the stand-in's data.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Beldevia.Mercury.Wallet;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Beldevia.Mercury.Tests.Wallet
{
    /// <summary>
    /// Exercises the wallet's account page calls through the shared fixture. Each reply is checked
    /// together with what the NICS server prints, what it holds, and the files the wallet keeps on
    /// the phone. All tests share the "Wallet" collection, hence one App.Instance and one data
    /// folder. LogIn and Register set up the account a test needs, and Background waits until the
    /// login's background calls have been served before any phone file is read. Restart loads a
    /// second copy of the wallet in its own load context to see what a fresh start makes of those
    /// files. Direct Nics calls, signed with the phone's DeviceId, read or change the server side
    /// without going through the wallet.
    /// </summary>
    [Collection("Wallet")]
    public class AccountTests
    {
        /// <summary>
        /// An account the server already holds as validated in BE. LogIn and several tests use it.
        /// </summary>
        private const string Alice = "alice@example.test", AlicePassword = "Alice2025", AlicePhone = "+32470000001";
        private const string Password = "Secret2025";
        private const string PasswordRule = "The password must have at least 8 characters, with letters and digits.";
        /// <summary>
        /// Values of init's Status field, naming the screen the wallet opens on. 0 is not among
        /// them; one test stores it to stand for an unset status.
        /// </summary>
        private const int FirstLoginStatus = 1, PinStatus = 2, WallStatus = 3, LoadingStatus = 4, ValidatePhoneStatus = 5;
        /// <summary>
        /// The news type that notifications of transactions carry; the notifications test leaves it
        /// out.
        /// </summary>
        private const int TransactionNews = 4;
        /// <summary>
        /// One shared client for calls made straight to the NICS server.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();
        private readonly WalletFixture _fixture;

        public AccountTests(WalletFixture fixture) => _fixture = fixture;

        /// <summary>
        /// Replies come back parsed. A null reply means the call had nothing to return or failed.
        /// </summary>
        private Task<JToken> Call(string method, object data = null) => _fixture.CallJson(method, data);

        private static string Json(object value) => JsonConvert.SerializeObject(value);

        private static bool Success(JToken reply) => (bool)reply["Success"];

        /// <summary>
        /// Calls init every time, so the current screen is read fresh each time.
        /// </summary>
        private async Task<int> Status() => (int)(await Call("init"))["Status"];

        private Task<JToken> FirstLogin(string user = Alice, string password = AlicePassword, string pin = "1111", string country = "BE")
            => Call("firstLogin", new { Country = country, UserName = user, Password = password, PinCode = pin });

        /// <summary>
        /// Alice's first login on this phone with PIN 1111, once the work it starts in the background (the
        /// contact, news and help) has landed on the phone, so that reading the phone's files does not race
        /// those writes.
        /// </summary>
        private async Task LogIn()
        {
            // The server's line count before the login, so Background looks only at lines the
            // login caused.
            var before = WalletFixture.NicsLines().Length;
            Assert.True(Success(await FirstLogin()));
            await Background(before);
        }

        private static async Task Background(int before)
        {
            // A call counts as served when a line after the saved count starts with "POST
            // /BE/<operation> -> 200"; all three operations must appear.
            bool Served(string operation) => WalletFixture.NicsLines().Skip(before).Any(l => l.StartsWith($"POST /BE/{operation} -> 200"));
            await WalletFixture.Until(() => Served("GetContact") && Served("WalletNews") && Served("WalletHelp"));
            // Extra time for the answers to be written to the phone after the server printed them.
            await Task.Delay(300);
        }

        /// <summary>
        /// Draws from 1000000 to 9999999, so always seven digits; for example 4123456 gives
        /// +32494123456.
        /// </summary>
        private static string NewPhone() => "+3249" + Random.Shared.Next(1000000, 10000000);

        /// <summary>
        /// A type 1 contact with the given e-mail and phone; registration sets the PIN 1212.
        /// </summary>
        private static object Registration(string email, string phone, string password = Password, string country = "BE")
            => new { Contact = new { Type = 1, FirstName = "Test", LastName = "User", Email = email, Phone = phone, Country = country }, Password = password, PinCode = "1212" };

        /// <summary>
        /// Registers a new BE account on this phone; validated: its phone too, which logs in (see LogIn).
        /// </summary>
        private async Task<(string Email, string Phone)> Register(bool validated = false)
        {
            // The GUID in N format makes the e-mail unique for each call.
            var (email, phone) = ($"u{Guid.NewGuid():N}@example.test", NewPhone());
            Assert.True(Success(await Call("register", Registration(email, phone))));
            if (validated)
            {
                var before = WalletFixture.NicsLines().Length;
                // validateSms answers a bare true on success. Validation logs in, so Background
                // then waits for the login's work.
                Assert.True((bool)await Call("validateSms", new { ValidationCode = await Sms(phone) }));
                await Background(before);
            }

            return (email, phone);
        }

        /// <summary>The code of the count-th SMS the stand-in printed for the phone, once printed.</summary>
        private static async Task<string> Sms(string phone, int count = 1)
        {
            string[] codes = null;
            // All lines are re-read on every poll. codes is assigned inside the lambda, so once
            // Until returns it holds the last read, with at least count codes.
            await WalletFixture.Until(() => (codes = WalletFixture.NicsLines().Where(l => l.StartsWith($"SMS to {phone}: ")).ToArray()).Length >= count);
            // The count is 1-based, so count 2 reads codes[1]; the code is the text after ": ".
            return codes[count - 1].Split(": ")[1];
        }

        /// <summary>
        /// The data folder comes from MERCURY_WALLET_DATA, and the wallet's files sit in its files
        /// subfolder.
        /// </summary>
        private static string DataFile(string name) => Path.Combine(System.Environment.GetEnvironmentVariable("MERCURY_WALLET_DATA"), "files", name);

        /// <summary>A file the wallet keeps on the phone (null if absent).</summary>
        private static JToken Durable(string name)
        {
            // Retries every 50 ms while the read fails with an IOException or JsonException.
            // Attempts 0 to 19 are caught, so the 21st failure is thrown to the test.
            for (var i = 0;; i++)
            {
                try
                {
                    // Null only when the file does not exist.
                    return File.Exists(DataFile(name)) ? JToken.Parse(File.ReadAllText(DataFile(name))) : null;
                }
                catch (Exception e) when (i < 20 && e is IOException or JsonException)
                {
                    Thread.Sleep(50); // being written
                }
            }
        }

        /// <summary>An operation of the stand-in called as this phone, to see or change what the server holds.</summary>
        private static async Task<(bool Ok, JToken Body)> Nics(string operation, object args = null)
        {
            // The arguments become a JObject. A device field with this phone's DeviceId from
            // settings.json is added, so the server sees the call as this phone's.
            var body = JObject.FromObject(args ?? new { });
            body["device"] = new JObject { ["DeviceId"] = Durable("settings.json")["Device"]["DeviceId"] };
            // Always under /BE, the same path shape the login's calls show in the server lines.
            using var response = await Http.PostAsync($"{WalletFixture.NicsUrl}/BE/{operation}", new StringContent(body.ToString(), Encoding.UTF8, "application/json"));
            var text = await response.Content.ReadAsStringAsync();
            // An empty body gives null. The status is returned separately as Ok, so callers can
            // check either one.
            return (response.IsSuccessStatusCode, text.Length == 0 ? null : JToken.Parse(text));
        }

        /// <summary>
        /// Up to 100 misses 100 ms apart, about ten seconds; the 101st miss fails the test.
        /// </summary>
        private async Task<JToken> Poll(string method, Func<JToken, bool> done)
        {
            for (var i = 0;; i++)
            {
                var reply = await Call(method);
                if (done(reply))
                {
                    return reply;
                }

                Assert.True(i < 100, $"{method} did not come");
                await Task.Delay(100);
            }
        }

        /// <summary>
        /// The app started anew on this phone: a second copy of the wallet assembly in a load context of its
        /// own, hence a new App.Instance whose Init reads the data folder as at a start. Page calls as above.
        /// </summary>
        private sealed class Restart
        {
            private readonly object _app;
            private readonly MethodInfo _call;
            private readonly ConcurrentDictionary<int, TaskCompletionSource<string>> _replies;
            /// <summary>
            /// Taken when the restart is built, so Settled waits only for lines that come after it.
            /// </summary>
            private readonly int _before = WalletFixture.NicsLines().Length;
            private int _nextId;

            private Restart()
            {
                // The delegate's type is loaded there too, so that its proxy implements that copy's IAppDelegate.
                var context = new AssemblyLoadContext("restart");
                // Loading the same wallet file again gives types distinct from the test's own,
                // each with its own static App.Instance that starts from the data folder.
                var wallet = context.LoadFromAssemblyPath(typeof(App).Assembly.Location);
                var replies = context.LoadFromAssemblyPath(typeof(Replies).Assembly.Location).GetType(typeof(Replies).FullName!, true);
                Type T(string name) => wallet.GetType("Beldevia.Mercury.Wallet." + name, true);
                _app = T("App").GetProperty("Instance")!.GetValue(null);
                // The interface and the proxy type are passed as Types. Every IAppDelegate call of
                // that copy then goes to Replies.Invoke.
                var proxy = DispatchProxy.Create(T("IAppDelegate"), replies);
                // Waiting is read by reflection because the proxy is the other context's Replies,
                // which cannot be cast to this one. The dictionary type comes from the framework
                // that both contexts share, so the cast does work.
                _replies = (ConcurrentDictionary<int, TaskCompletionSource<string>>)replies.GetProperty(nameof(Replies.Waiting))!.GetValue(proxy);
                // Set through IApp's declaration, so that copy's delegate is the proxy from now
                // on.
                T("IApp").GetProperty("AppDelegate")!.SetValue(_app, proxy);
                _call = T("ISharedObject").GetMethod("Call");
            }

            /// <summary>The restarted app once its Init has settled.</summary>
            public static async Task<Restart> Start()
            {
                var app = new Restart();
                // Loops while init reports LoadingStatus, up to 100 checks 100 ms apart.
                for (var i = 0; await app.Status() == LoadingStatus; i++)
                {
                    Assert.True(i < 100, "Init did not settle");
                    await Task.Delay(100);
                }

                return app;
            }

            public async Task<int> Status() => (int)(await Call("init"))["Status"];

            /// <summary>Once it has logged in: after the login's work in the background (see LogIn).</summary>
            public Task Settled() => Background(_before);

            public async Task<JToken> Call(string method, object data = null)
            {
                // Interlocked keeps ids unique even when calls overlap.
                var id = Interlocked.Increment(ref _nextId);
                // The entry exists before Call is invoked. A reply that arrives during Invoke
                // finds the same source, because either side may create it first through GetOrAdd.
                var reply = _replies.GetOrAdd(id, _ => new TaskCompletionSource<string>());
                // A string is sent as is, taken to be JSON already; anything else is serialized.
                // So Json("1111") sends the quoted text.
                _call.Invoke(_app, new object[] { id, method, data as string ?? Json(data) });
                // Fails after 30 s without a reply instead of hanging.
                Assert.Same(reply.Task, await Task.WhenAny(reply.Task, Task.Delay(30000)));
                // A null reply stays null instead of being parsed.
                return reply.Task.Result == null ? null : JToken.Parse(reply.Task.Result);
            }
        }

        /// <summary>The restarted app's IAppDelegate: collects its replies.</summary>
        public class Replies : DispatchProxy
        {
            public ConcurrentDictionary<int, TaskCompletionSource<string>> Waiting { get; } = new ConcurrentDictionary<int, TaskCompletionSource<string>>();

            protected override object Invoke(MethodInfo method, object[] args)
            {
                // Only Reply carries results, with the id as the first argument and the JSON text
                // as the second. Every other delegate call is ignored and returns null.
                if (method.Name == "Reply")
                {
                    // TrySetResult ignores a second reply for the same id.
                    Waiting.GetOrAdd((int)args[0], _ => new TaskCompletionSource<string>()).TrySetResult((string)args[1]);
                }

                return null;
            }
        }

        // ---- start state, dictionary, page errors, version

        [Theory]
        [InlineData("init")]
        [InlineData("Init")]
        public async Task Init_gives_the_screen_to_start_on_and_the_language(string method)
        {
            // Both spellings of init must give the wall after the login, with the language en.
            await LogIn();
            var init = await Call(method);
            Assert.Equal(WallStatus, (int)init["Status"]);
            Assert.Equal("en", (string)init["Lang"]);
        }

        [Fact]
        public async Task Dictionary_lists_the_languages_gives_every_text_and_takes_the_page_words()
        {
            Assert.Equal(new[] { "EN" }, (await Call("dictLanguages")).ToObject<string[]>());
            var key = "Word" + Guid.NewGuid().ToString("N");
            // dictAdd answers null. Adding the same key twice keeps the second value, as the dict
            // read below shows.
            Assert.Null(await Call("dictAdd", new Dictionary<string, string> { [key] = "first" }));
            Assert.Null(await Call("dictAdd", new Dictionary<string, string> { [key] = "second" }));

            var dict = (JObject)await Call("dict", "EN");
            Assert.Equal("Add document", (string)dict["AddDocument"]);
            Assert.StartsWith("A holder wants to share an ATA Carnet voucher with you. \r\n\r\nCarnet ID/Nr : {0}/{1}\r\n", (string)dict["ShareText"]);
            Assert.Equal("second", (string)dict[key]);
            // No text of the English dictionary may be empty.
            Assert.All(dict.Properties(), p => Assert.False(string.IsNullOrEmpty((string)p.Value)));
        }

        [Theory]
        [InlineData("DE", "[AddDocument]")] // no texts in that language: the bracketed key
        public async Task Dictionary_in_a_language(string language, string text)
        {
            var dict = (JObject)await Call("dict", language);
            Assert.Equal(text, (string)dict["AddDocument"]);
            // Compares two bools. When the expected text is bracketed, every entry except the Word
            // keys added by dictAdd must be its own key in brackets.
            Assert.Equal(text.StartsWith("["), dict.Properties().All(p => p.Name.StartsWith("Word") || (string)p.Value == $"[{p.Name}]"));
        }

        [Fact]
        public async Task SaveExceptions_sends_each_page_error_to_the_server_in_order()
        {
            await LogIn();
            var logs = new[] { "TypeError " + Guid.NewGuid(), "RangeError " + Guid.NewGuid() };
            await Call("resetPasswordSendSms", new { Country = "CN", UserName = Alice }); // the last NICS called does not answer
            // The errors are sent in the background, so the test waits until both are printed. It
            // then checks their order and that each names this device and BE.
            Assert.Null(await Call("saveExceptions", logs));

            string[] Printed() => WalletFixture.NicsLines().Where(l => logs.Any(l.EndsWith)).ToArray();
            await WalletFixture.Until(() => Printed().Length == 2);
            var device = Durable("settings.json")["Device"]["DeviceId"];
            Assert.Equal(logs.Select(l => $"JS exception from device {device} (BE): {l}"), Printed());
        }

        [Theory]
        [InlineData("login", "{")]
        [InlineData("Login", "{")] // the IJsApp dispatcher
        [InlineData("NoSuchCall", "{}")]
        public async Task A_page_call_that_fails_gets_an_empty_reply_and_the_app_goes_on(string method, string data)
        {
            // Malformed JSON or an unknown method must give a null reply within 5000 ms.
            Assert.Null(await _fixture.Call(method, data, 5000));
            // A later call still being answered shows that the failure left the dispatcher
            // working.
            Assert.Equal("1.2.3 (Prod)", (string)await Call("Version"));
        }

        [Fact]
        public async Task Version_is_the_app_version_with_the_environment()
            => Assert.Equal("1.2.3 (Prod)", (string)await Call("Version")); // the fixture's app version; the wallet always runs in Prod

        // ---- first login, registration, SMS steps

        [Fact]
        public async Task FirstLogin_of_a_validated_account_opens_the_wall()
        {
            var reply = await FirstLogin();
            Assert.True(Success(reply));
            // A validated account does not ask for the SMS.
            Assert.False((bool)reply["ValidatePhone"]);
            Assert.Equal(WallStatus, await Status());
            // The PIN chosen at the first login works at once.
            Assert.True((bool)await Call("login", new { PinCode = "1111" }));
        }

        [Fact]
        public async Task FirstLogin_of_an_account_whose_phone_is_not_validated_asks_for_the_sms()
        {
            var (email, _) = await Register();
            var reply = await FirstLogin(email, Password, "2323");
            Assert.True(Success(reply));
            Assert.True((bool)reply["ValidatePhone"]);
            Assert.Equal(ValidatePhoneStatus, await Status());
            Assert.False((bool)await Call("login", new { PinCode = "2323" })); // no PIN screen before the SMS check
        }

        [Theory]
        [InlineData("BE", Alice, "Alice2024")] // wrong password
        public async Task FirstLogin_refused_by_the_server_changes_nothing(string country, string user, string password)
        {
            await LogIn();
            var reply = await FirstLogin(user, password, "9999", country);
            Assert.False(Success(reply));
            // A refused login reports ValidatePhone false as well.
            Assert.False((bool)reply["ValidatePhone"]);
            // The earlier session stays: the status is still the wall, and the contact is still
            // the one logged in.
            Assert.Equal(WallStatus, await Status());
            Assert.Equal(Alice, (string)(await Call("contact"))["Email"]);
        }

        [Theory]
        [InlineData("contact")]
        [InlineData("Contact")]
        public async Task Contact_is_the_account_of_the_login(string method)
        {
            await LogIn();
            var contact = await Call(method);
            // Six contact fields are compared in order against the account's known data.
            Assert.Equal(new[] { Alice, "Alice", "Martin", "Brussels", "BE", AlicePhone },
                new[] { "Email", "FirstName", "LastName", "City", "Country", "Phone" }.Select(f => (string)contact[f]));
        }

        [Fact]
        public async Task Register_creates_the_account_and_sends_the_sms()
        {
            var (email, phone) = ($"u{Guid.NewGuid():N}@example.test", NewPhone());
            var reply = await Call("register", Registration(email, phone));
            Assert.True(Success(reply));
            Assert.False((bool)reply["IsServerFault"]);
            // Waits for the server's printed line. The SMS code must then be six digits, and the
            // contact already carries the new phone.
            await WalletFixture.Until(() => WalletFixture.NicsLines().Contains($"Account {email} registered in BE"));
            Assert.Matches(@"^\d{6}$", await Sms(phone));
            Assert.Equal(phone, (string)(await Call("contact"))["Phone"]);
        }

        [Theory]
        [InlineData("bad-mail", "+32491234567", Password, "BE", "The e-mail is not valid.")]
        public async Task Register_refused_by_validation_gives_the_server_messages(string email, string phone, string password, string country, string message)
        {
            // The ?? supplies a fresh e-mail only for a null case; the given text is used here.
            var reply = await Call("register", Registration(email ?? $"u{Guid.NewGuid():N}@example.test", phone, password, country));
            Assert.False(Success(reply));
            Assert.False((bool)reply["IsServerFault"]);
            Assert.Equal(new[] { message }, reply["ErrorMessages"].ToObject<string[]>());
        }

        [Fact]
        public async Task Register_failing_otherwise_is_a_server_fault()
        {
            var reply = await Call("register", Registration($"u{Guid.NewGuid():N}@example.test", NewPhone(), Password, "XX")); // no NICS there
            Assert.False(Success(reply));
            // The other error path: no validation messages, and IsServerFault true.
            Assert.True((bool)reply["IsServerFault"]);
        }

        [Theory]
        [InlineData("validateSms")]
        [InlineData("ValidateSms")]
        public async Task ValidateSms_with_the_code_sent_validates_the_phone_and_opens_the_wall(string method)
        {
            var (_, phone) = await Register();
            // The lower-case method takes an object with ValidationCode, while the capitalised one
            // takes the code as a bare JSON string.
            object Code(string code) => method == "validateSms" ? new { ValidationCode = code } : Json(code);
            // A wrong code is refused, and the phone is still not validated afterwards.
            Assert.False((bool)await Call(method, Code("abc")));
            Assert.False((bool)await Call("validateSmsCheckDone"));
            Assert.True((bool)await Call(method, Code(await Sms(phone))));
            Assert.Equal(WallStatus, await Status());
            // Once the phone is validated, validateSmsCheckDone answers true.
            Assert.True((bool)await Call("validateSmsCheckDone"));
        }

        [Theory]
        [InlineData("resendSms")]
        [InlineData("ResendSms")]
        public async Task ResendSms_sends_a_new_code_that_replaces_the_first(string method)
        {
            var (_, phone) = await Register();
            var first = await Sms(phone);
            Assert.Null(await Call(method));
            var second = await Sms(phone, 2);
            // Codes are random, so the second may equal the first. Only when they differ can the
            // first be checked as no longer accepted.
            if (first != second)
            {
                Assert.False((bool)await Call("validateSms", new { ValidationCode = first }));
            }

            Assert.True((bool)await Call("validateSms", new { ValidationCode = second }));
        }

        [Theory]
        [InlineData("validateSmsCheckDone")]
        [InlineData("CheckIfPhoneIsValidated")]
        public async Task CheckIfPhoneIsValidated_opens_the_wall_once_the_server_has_the_phone_validated(string method)
        {
            var (email, phone) = await Register();
            // The first login of the unvalidated account puts the wallet on the SMS screen.
            Assert.True((bool)(await FirstLogin(email, Password, "3434"))["ValidatePhone"]);
            Assert.False((bool)await Call(method));
            Assert.Equal(ValidatePhoneStatus, await Status());

            Assert.True((bool)(await Nics("ValidateSms", new { code = await Sms(phone) })).Body); // validated outside the wallet
            Assert.True((bool)await Call(method));
            Assert.Equal(WallStatus, await Status());
        }

        [Theory]
        [InlineData("changePhone")]
        [InlineData("ChangePhone")]
        public async Task ChangePhone_moves_the_account_to_the_new_number_and_sends_it_a_code(string method)
        {
            await Register(validated: true);
            var phone = NewPhone();
            // Each spelling takes its own data shape: an object with NewNumber, or the number as a
            // bare JSON string.
            Assert.True((bool)await Call(method, method == "changePhone" ? new { NewNumber = phone } : Json(phone)));
            Assert.Equal(phone, (string)(await Call("contact"))["Phone"]);
            Assert.Equal(phone, (string)(await Nics("GetContact")).Body["Phone"]);
            // The new number stays unvalidated until its own code is entered.
            Assert.False((bool)await Call("validateSmsCheckDone"));
            Assert.True((bool)await Call("validateSms", new { ValidationCode = await Sms(phone) }));
        }

        [Theory]
        [InlineData("12ab")]
        public async Task ChangePhone_to_a_number_the_server_refuses_keeps_the_old_one(string number)
        {
            var (_, phone) = await Register(validated: true);
            // A refused change must leave the old phone both in the wallet and on the server.
            Assert.False((bool)await Call("changePhone", new { NewNumber = number }));
            Assert.Equal(phone, (string)(await Call("contact"))["Phone"]);
            Assert.Equal(phone, (string)(await Nics("GetContact")).Body["Phone"]);
        }

        // ---- password reset

        [Fact]
        public async Task Password_reset_with_the_sms_code_sets_the_new_password_and_pin_and_logs_in()
        {
            var (email, phone) = await Register(validated: true);
            Assert.True(Success(await Call("resetPasswordSendSms", new { Country = "BE", UserName = email })));
            var before = WalletFixture.NicsLines().Length;
            // Sms(phone, 2) is used because the first SMS validated the registration, so the reset
            // code is the phone's second.
            var reply = await Call("resetPasswordValidateSms", new { Country = "BE", UserName = email, Password = "Reset2025", Sms = await Sms(phone, 2), PinCode = "4545" });
            Assert.True(Success(reply));
            Assert.Equal(WallStatus, await Status());
            await Background(before); // logged in: the login's work runs

            // A restart must ask for the new PIN 4545. Afterwards only the new password logs in on
            // the server.
            var restarted = await Restart.Start();
            Assert.Equal(PinStatus, await restarted.Status());
            Assert.True((bool)await restarted.Call("login", new { PinCode = "4545" }));
            await restarted.Settled();
            Assert.False(Success(await FirstLogin(email, Password)));
            Assert.True(Success(await FirstLogin(email, "Reset2025")));
        }

        [Fact]
        public async Task Password_reset_for_an_unknown_user_says_so()
        {
            var reply = await Call("resetPasswordSendSms", new { Country = "BE", UserName = "nobody@example.test" });
            Assert.False(Success(reply));
            // ErrorMessage is a key name, not a display text.
            Assert.Equal("ResetPasswordUserUnknown", (string)reply["ErrorMessage"]);
        }

        [Theory]
        [InlineData(false, "Reset2025")] // wrong code
        [InlineData(true, "short")] // the server refuses the password
        public async Task Password_reset_refused_keeps_the_old_password(bool rightCode, string password)
        {
            var (email, phone) = await Register(validated: true);
            Assert.True(Success(await Call("resetPasswordSendSms", new { Country = "BE", UserName = email })));
            // This is again the phone's second SMS; the first validated the registration.
            var code = await Sms(phone, 2);
            var reply = await Call("resetPasswordValidateSms", new { Country = "BE", UserName = email, Password = password, Sms = rightCode ? code : "abc", PinCode = "4545" });
            Assert.False(Success(reply));
            Assert.Equal("ResetPasswordFail", (string)reply["ErrorMessage"]);
            // The old password still logs in after the refusal.
            Assert.True(Success(await FirstLogin(email, Password)));
        }

        // ---- PIN login at a start

        [Fact]
        public async Task Login_at_a_start_takes_the_pin_of_the_first_login()
        {
            await LogIn();
            var restarted = await Restart.Start();
            Assert.Equal(PinStatus, await restarted.Status());
            // A wrong PIN leaves the restarted app on the PIN screen.
            Assert.False((bool)await restarted.Call("login", new { PinCode = "1112" }));
            Assert.Equal(PinStatus, await restarted.Status());
            // The capitalised Login takes the PIN as a bare JSON string.
            Assert.True((bool)await restarted.Call("Login", Json("1111")));
            Assert.Equal(WallStatus, await restarted.Status());
            await restarted.Settled();
        }

        [Theory]
        [InlineData(WallStatus)] // the wall is never restored without the PIN
        [InlineData(0)] // unset, as in an older file
        public async Task Start_with_a_stored_wall_or_unset_status_asks_for_the_pin(int stored)
        {
            await LogIn();
            var pin = Durable("pin.json");
            // Status in pin.json is overwritten directly, as a start would find it on the phone.
            pin["Status"] = stored;
            File.WriteAllText(DataFile("pin.json"), pin.ToString());

            var restarted = await Restart.Start();
            Assert.Equal(PinStatus, await restarted.Status());
            Assert.True((bool)await restarted.Call("login", new { PinCode = "1111" }));
            await restarted.Settled();
        }

        // ---- settings

        [Fact]
        public async Task SaveSettings_sends_the_profile_to_the_server()
        {
            var (email, _) = await Register(validated: true);
            var profile = new Dictionary<string, string> { ["Title"] = "Dr", ["FirstName"] = "Ada", ["LastName"] = "Byron", ["Street1"] = "Rue 2", ["Zip"] = "1050", ["City"] = "Ixelles", ["State"] = "Brussels" };
            var data = JObject.FromObject(profile);
            // PushNotification is sent with every saveSettings call in these tests.
            data["PushNotification"] = true;
            Assert.True(Success(await Call("saveSettings", data)));

            var server = (await Nics("GetContact")).Body;
            var settings = await Call("getSettings");
            // Each profile field must reach the server and come back from getSettings, while the
            // e-mail is kept.
            Assert.All(profile, p => Assert.Equal(p.Value, (string)server[p.Key]));
            Assert.All(profile, p => Assert.Equal(p.Value, (string)settings[p.Key]));
            Assert.Equal(email, (string)server["Email"]);
        }

        [Fact]
        public async Task SaveSettings_switches_push_notifications()
        {
            await LogIn();
            foreach (var push in new[] { false, true })
            {
                Assert.True(Success(await Call("SaveSettings", new { PushNotification = push })));
                // Each value saved must be the one getSettings reports right after.
                Assert.Equal(push, (bool)(await Call("GetSettings"))["PushNotification"]);
            }
        }

        [Fact]
        public async Task SaveSettings_turns_auto_login_on_and_off_with_a_new_pin()
        {
            await LogIn();
            Assert.True(Success(await Call("saveSettings", new { PushNotification = true, AutoLogin = true })));
            Assert.True((bool)(await Call("getSettings"))["AutoLogin"]);
            var restarted = await Restart.Start();
            Assert.Equal(WallStatus, await restarted.Status()); // no PIN asked at the start
            await restarted.Settled();

            // Turning auto-login off comes with NewPinCode, and 5656 is then the PIN asked at the
            // next start.
            Assert.True(Success(await Call("saveSettings", new { PushNotification = true, AutoLogin = false, NewPinCode = "5656" })));
            Assert.False((bool)(await Call("getSettings"))["AutoLogin"]);
            restarted = await Restart.Start();
            Assert.Equal(PinStatus, await restarted.Status());
            Assert.True((bool)await restarted.Call("login", new { PinCode = "5656" }));
            await restarted.Settled();
        }

        [Fact]
        public async Task SaveSettings_changes_the_pin()
        {
            await LogIn();
            // The old PIN must match before the new one is set; the restart proves the new PIN is
            // the one stored.
            Assert.True(Success(await Call("saveSettings", new { PushNotification = true, OldPinCode = "1111", NewPinCode = "7777" })));
            var restarted = await Restart.Start();
            Assert.False((bool)await restarted.Call("login", new { PinCode = "1111" }));
            Assert.True((bool)await restarted.Call("login", new { PinCode = "7777" }));
            await restarted.Settled();
        }

        [Theory]
        [InlineData(false, "1112", "BadOldPin")] // PIN change with a wrong old PIN
        [InlineData(true, null, "MissingNewPin")] // auto-login off without a new PIN
        public async Task SaveSettings_refuses_a_pin_change_without_the_right_pins(bool autoLogin, string oldPin, string message)
        {
            await LogIn();
            if (autoLogin)
            {
                Assert.True(Success(await Call("saveSettings", new { PushNotification = true, AutoLogin = true })));
            }

            // AutoLogin is not sent here. In the second case oldPin is null, so both PINs are null
            // and the change has no new PIN.
            var reply = await Call("saveSettings", new { PushNotification = true, OldPinCode = oldPin, NewPinCode = oldPin == null ? null : "7777" });
            Assert.False(Success(reply));
            Assert.Equal(message, (string)reply["ErrorMessage"]);
            // The refused save leaves AutoLogin as it was. A restart then opens on the wall with
            // auto-login, or asks for the unchanged PIN 1111 without it.
            Assert.Equal(autoLogin, (bool)(await Call("getSettings"))["AutoLogin"]);
            var restarted = await Restart.Start();
            Assert.Equal(autoLogin ? WallStatus : PinStatus, await restarted.Status());
            if (!autoLogin)
            {
                Assert.True((bool)await restarted.Call("login", new { PinCode = "1111" }));
            }

            await restarted.Settled();
        }

        [Fact]
        public async Task SaveSettings_changes_the_password_on_the_server()
        {
            var (email, _) = await Register(validated: true);
            // The old password must be sent for the change; afterwards only the new password logs
            // in.
            Assert.True(Success(await Call("saveSettings", new { PushNotification = true, OldPassword = Password, NewPassword = "Changed2025" })));
            Assert.False(Success(await FirstLogin(email, Password)));
            Assert.True(Success(await FirstLogin(email, "Changed2025")));
        }

        [Theory]
        [InlineData("Wrong2025", "Changed2025", "")] // wrong old password: a refusal without messages
        [InlineData(Password, "short", PasswordRule)]
        public async Task SaveSettings_password_change_refused_by_the_server_keeps_everything(string oldPassword, string newPassword, string message)
        {
            var (email, _) = await Register(validated: true);
            // City is sent along with the refused change to show that no part of the save is kept,
            // neither on the phone nor on the server.
            var reply = await Call("saveSettings", new { PushNotification = true, City = "Namur", OldPassword = oldPassword, NewPassword = newPassword });
            Assert.False(Success(reply));
            // A wrong old password gives an empty message, while a weak new password gives the
            // password rule.
            Assert.Equal(message, (string)reply["ErrorMessage"]);
            Assert.Null((string)(await Call("getSettings"))["City"]);
            Assert.Null((string)(await Nics("GetContact")).Body["City"]);
            Assert.True(Success(await FirstLogin(email, Password)));
        }

        // ---- countries, loading state, notifications, help

        [Fact]
        public async Task RegisterCountries_first_schedules_the_download_then_lists_the_countries_open_to_registration()
        {
            await LogIn();
            // With the file gone, the first call answers null while the download runs, and Poll
            // then waits for the list.
            File.Delete(DataFile("CountriesAndCustomsTerritories.json"));
            Assert.Null(await Call("RegisterCountries"));
            var countries = await Poll("RegisterCountries", c => c != null);
            Assert.Equal(new[] { "BE Belgium", "CH Switzerland" }, countries.Select(c => $"{c["Id"]} {c["Name"]}")); // not FR
        }

        [Fact]
        public async Task Notifications_are_the_active_news_for_the_country_in_the_phone_language()
        {
            await LogIn();
            // Transaction news are left out, so only the news set up on the server are compared.
            var news = (await Call("Notifications")).Where(n => (int)n["Type"] != TransactionNews).ToList();
            // Newest first: the release news of every country, then BE's welcome in English (not its French
            // one); CH's news is withdrawn.
            Assert.Equal(new[] { "Version 2.5 is out", "Welcome to the carnet wallet" }, news.Select(n => (string)n["Title"]));
            // Freshly fetched news are all unread.
            Assert.All(news, n => Assert.True((bool)n["UnRead"]));
        }

        [Fact]
        public async Task Help_comes_with_the_login_and_is_served_by_kind()
        {
            // help.json is deleted before the login, so the help must come from the login's own
            // download.
            File.Delete(DataFile("help.json"));
            await LogIn();
            var categories = await Poll("HelpFaqCategories", c => c.Any());
            Assert.Equal(new[] { "Carnets", "Travels" }, categories.Select(c => (string)c["Title"]));
            // The second category's Uid is passed as a JSON string. An unknown GUID must give an
            // empty list.
            var entries = await Call("HelpFaqEntries", Json(categories[1]["Uid"]));
            Assert.Equal(new[] { "Can I share a code?", "Why is a travel read-only?" }, entries.Select(e => (string)e["Title"]));
            Assert.Empty(await Call("HelpFaqEntries", Json(Guid.NewGuid())));
            // Files, links and videos must each hold exactly one entry.
            Assert.Equal("https://help.example.test/guide.pdf", (string)(await Call("HelpFiles")).Single()["DocumentUrl"]);
            Assert.Equal("https://help.example.test/ata", (string)(await Call("HelpLinks")).Single()["Url"]);
            Assert.Equal("https://help.example.test/travel.mp4", (string)(await Call("HelpVideos")).Single()["VideoUrl"]);
        }

        [Fact]
        public async Task A_new_phone_gets_the_users_carnets_of_every_country_at_its_first_sync()
        {
            // Starts from an empty wallet holding one CH voucher whose download succeeds, so the
            // user has carnets in BE and CH.
            await _fixture.EmptyWallet();
            await CarnetSteps.DrainVouchers(("CH", "CHV2001"));
            Assert.True(Success(await _fixture.Download()));
            var phone = Path.GetDirectoryName(DataFile("settings.json"));
            // Moving the data folder aside makes the restarted app start on an empty phone. The
            // finally block deletes what the new phone wrote and puts the first folder back.
            Directory.Move(phone, phone + ".first");
            try
            {
                var newPhone = await Restart.Start();
                Assert.True(Success(await newPhone.Call("firstLogin", new { Country = "BE", UserName = Alice, Password = AlicePassword, PinCode = "1111" })));
                await newPhone.Settled();
                // Carnets of both countries, ids 1001 and 2001, even though the login was made in
                // BE.
                Assert.Equal(new[] { 1001L, 2001L }, CarnetSteps.Ids(await newPhone.Call("SynchronizeCarnets")));
                Assert.True((bool)await newPhone.Call("LoadingDone"));
            }
            finally
            {
                Directory.Delete(phone, true);
                Directory.Move(phone + ".first", phone);
            }
        }

        // ---- account deletion

        [Fact]
        public async Task DeleteAccount_removes_the_account_from_the_server_and_the_phone()
        {
            var (email, _) = await Register(validated: true);
            Assert.True(Success(await Call("DeleteAccount")));
            // The server's printed line confirms the deletion before the phone's state is checked.
            await WalletFixture.Until(() => WalletFixture.NicsLines().Contains($"Account {email} deleted from BE"));
            Assert.Equal(FirstLoginStatus, await Status());
            // The phone no longer holds a contact.
            Assert.Null(await Call("contact"));
            Assert.True((bool)await Call("LoadingDone")); // nobody logged in
            // The account is gone on the server, so its old password no longer logs in.
            Assert.False(Success(await FirstLogin(email, Password)));
        }

        [Fact]
        public async Task DeleteAccount_refused_by_the_server_keeps_the_phone_data()
        {
            var (email, _) = await Register(validated: true);
            Assert.True((await Nics("DeleteAccount")).Ok); // gone from the server already
            var reply = await Call("DeleteAccount");
            Assert.False(Success(reply));
            // The refusal gives the plain "Error" text, and the phone keeps its contact and wall.
            Assert.Equal("Error", (string)reply["ErrorMessage"]);
            Assert.Equal(email, (string)(await Call("contact"))["Email"]);
            Assert.Equal(WallStatus, await Status());
        }
    }
}
