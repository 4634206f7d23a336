// Steps the carnet and travel job tests share: alice's login, her wallet brought to a known state,
// and what the wallet keeps on the device (the files under MERCURY_WALLET_DATA/files).
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Beldevia.Mercury.Wallet;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Beldevia.Mercury.Tests.Wallet
{
    internal static class CarnetSteps
    {
        public const long Carnet = 1001;
        public const string Number = "BE20250001", Pin = "1234";

        /// <summary>The seed's past travel of carnet 1001 (Export 1 and Import 1 used at customs).</summary>
        public static readonly Guid SeedTravel = Guid.Parse("5b0f6a9e-1001-4000-8000-000000000001");

        public static JObject Seed { get; } = JObject.Parse(File.ReadAllText(Path.Combine(WalletFixture.Root, "stubs/Nics/nics-data.json")));

        public static string Stored(string name) => Path.Combine(System.Environment.GetEnvironmentVariable("MERCURY_WALLET_DATA")!, "files", name);

        /// <summary>The content of a stored file (null when absent), read again while the wallet may write it.</summary>
        public static JToken Read(string name)
        {
            for (var i = 0; ; i++)
            {
                try
                {
                    return File.Exists(Stored(name)) ? JToken.Parse(File.ReadAllText(Stored(name))) : null;
                }
                catch (Exception e) when (i < 20 && e is IOException or JsonException)
                {
                    Task.Delay(50).Wait();
                }
            }
        }

        public static long[] StoredCarnets() => Ids(Read("carnetList.json"));

        public static long[] Ids(JToken list) => list?.Select(c => (long)c["Id"]).OrderBy(i => i).ToArray() ?? Array.Empty<long>();

        public static bool Drained(string queue) => !(Read(queue)?.Any() ?? false);

        /// <summary>Queues the voucher links and waits until the wallet has worked the queue.</summary>
        public static async Task DrainVouchers(params (string Country, string Id)[] vouchers)
        {
            foreach (var (country, id) in vouchers)
            {
                App.DownloadVouchersManager.Add(new DownloadVoucherItem(country, id));
            }

            App.Instance.AfterVoucherAdd();
            await WalletFixture.Until(() => Drained("VoucherToDownload.json"));
        }

        /// <summary>A string argument as the page sends it: JSON-encoded, quotes included.</summary>
        public static string Json(object value) => JsonConvert.SerializeObject(value);

        public static string TravelId(JToken travel, long carnet = Carnet) => $"{carnet}/{(Guid)travel["Id"]:N}";

        public static async Task Login(this WalletFixture f, string method = "firstLogin")
        {
            var reply = method == "login"
                ? await f.CallJson("login", new { PinCode = "1111" })
                : (await f.CallJson("firstLogin", new { Country = "BE", UserName = "alice@example.test", Password = "Alice2025", PinCode = "1111" }))["Success"];
            Assert.True((bool)reply);
        }

        public static Task<JToken> Download(this WalletFixture f, string number = Number, string pin = Pin)
            => f.CallJson("DownloadCarnet", new { carnetNumber = number, carnetPin = pin });

        /// <summary>
        /// Alice logged in with only carnet 1001, fresh from the server, whose travels are back to the
        /// seed's read-only one.
        /// </summary>
        public static async Task FreshCarnet(this WalletFixture f)
        {
            await f.Login();
            await f.DeleteAll();
            Assert.True((bool)(await f.Download())["Success"]);
            foreach (var travel in (await f.CallJson("CarnetDetails", Carnet))["Travels"].Where(t => (bool)t["AllowTravelFullEdit"]))
            {
                Assert.True((bool)(await f.CallJson("DeleteTravel", Json(TravelId(travel))))["Success"]);
            }
        }

        /// <summary>Alice logged in with an empty wallet, holding no carnet on the server either.</summary>
        public static async Task EmptyWallet(this WalletFixture f)
        {
            await f.FreshCarnet();
            await f.DeleteAll();
        }

        /// <summary>Makes the device hold what the server lists, then deletes every carnet from both.</summary>
        private static async Task DeleteAll(this WalletFixture f)
        {
            foreach (var id in Ids(await f.CallJson("SynchronizeCarnets")))
            {
                await f.CallJson("DeleteCarnet", new { carnetId = id.ToString() });
            }

            Assert.Empty(await f.CallJson("Carnets"));
        }

        /// <summary>A new travel from home to Switzerland, with one transit through Switzerland if asked.</summary>
        public static async Task<JToken> NewTravel(this WalletFixture f, string name = "Lyon fair", bool transit = true)
        {
            var transits = transit ? new object[] { new { ViaId = "CH_CH", ViaLocation = "Basel", Transport = 1 } } : new object[0];
            var reply = await f.CallJson("SaveTravel", new
            {
                CarnetId = Carnet, Name = name, FromId = "BE_EU", ToId = "CH_CH", MeanOfTransport = 1, DeclaredGoods = "1-2",
                Remarks = "Truck AB-123", Transits = transits
            });
            Assert.True((bool)reply["Success"], reply.ToString());
            return (await f.CallJson("CarnetDetails", Carnet))["Travels"].Single(t => (string)t["Name"] == name);
        }

        /// <summary>A call of alice's other phone to the NICS of BE (it logs in first).</summary>
        public static async Task OtherPhone(string operation, object data)
        {
            using var http = new HttpClient();
            var device = new JObject { ["DeviceId"] = "alice-other-phone" };

            async Task Post(string op, JObject body)
            {
                body["device"] = device;
                var content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
                (await http.PostAsync($"{WalletFixture.NicsUrl}/BE/{op}", content)).EnsureSuccessStatusCode();
            }

            await Post("Login", new JObject { ["email"] = "alice@example.test", ["password"] = "Alice2025" });
            await Post(operation, JObject.FromObject(data));
        }

        /// <summary>Each member of expected equals the reply's, objects member by member (the rest compare whole).</summary>
        public static void Like(string expected, JToken actual) => Like(expected == null ? null : JToken.Parse(expected), actual, "reply");

        private static void Like(JToken expected, JToken actual, string path)
        {
            if (expected is JObject o && actual is JObject)
            {
                foreach (var p in o.Properties())
                {
                    Like(p.Value, actual[p.Name], path + "." + p.Name);
                }
            }
            else
            {
                Assert.True(JToken.DeepEquals(expected, actual), $"{path}: {actual?.ToString() ?? "null"}");
            }
        }
    }
}
