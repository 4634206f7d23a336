// The carnet jobs of the wallet, as the page calls them (App.Instance.Call) against the NICS stand-in:
// download by number and PIN or by QR, voucher links, the list, deletion, synchronisation, details,
// refresh (also from a push notification), general list, attachments and the loading state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Beldevia.Mercury.Common.Notifications;
using Beldevia.Mercury.Wallet;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using static Beldevia.Mercury.Tests.Wallet.CarnetSteps;

namespace Beldevia.Mercury.Tests.Wallet
{
    /// <summary>
    /// Tests in one xUnit collection run one after another and share one WalletFixture, so the
    /// wallet's files and alice's server-side carnets carry over from test to test. Each test
    /// therefore resets them first with EmptyWallet or FreshCarnet.
    /// </summary>
    [Collection("Wallet")]
    public class CarnetJobTests
    {
        /// <summary>
        /// This fixture is shared by the whole "Wallet" collection, so it must be brought to a
        /// known state at the start of every test.
        /// </summary>
        private readonly WalletFixture _f;

        public CarnetJobTests(WalletFixture fixture) => _f = fixture;

        [Fact]
        public async Task DownloadCarnet_by_number_and_pin_stores_it_with_its_codes_and_travels()
        {
            // EmptyWallet logs in, syncs and deletes every carnet on both device and server, so
            // the download below is not refused with CarnetAlreadyExist.
            await _f.EmptyWallet();

            // Download uses Number and Pin by default, which is carnet 1001.
            Assert.True((bool)(await _f.Download())["Success"]);

            // StoredCarnets reads carnetList.json and returns its ids sorted, so this requires
            // exactly one carnet, 1001.
            Assert.Equal(new[] {Carnet}, StoredCarnets());
            // Each carnet is kept in its own file named carnet_{id}.json next to the list.
            var stored = Read("carnet_1001.json");
            Assert.Equal(Number, (string)stored["Carnet"]["Number"]);
            // The validation code, then 2 of each: export, re-import, import, re-export, transit in and out.
            Assert.Equal(13, stored["Codes"].Count());
            // Single() throws unless the download brought exactly one travel, and that travel must
            // be the seed's past one.
            Assert.Equal(SeedTravel, (Guid)stored["Travels"].Single()["Travel"]["Id"]);
            // The summary counts come from the codes and travels: 2 of each type, and the seed
            // travel's use of Export 1 and Import 1 leaves 1 of each. Re-export is untouched, so
            // it stays at 2 of 2.
            var carnet = (await _f.CallJson("Carnets")).Single();
            // Export 1 and Import 1 went to the seed's past travel.
            Assert.Equal((2, 1, 2, 1, 2, 2), ((int)carnet["TotalExport"], (int)carnet["RemainingExport"], (int)carnet["TotalImport"],
                (int)carnet["RemainingImport"], (int)carnet["TotalReExport"], (int)carnet["RemainingReExport"]));
        }

        /// <summary>
        /// Two refusals. A wrong PIN on an empty wallet gives CarnetNotFound. The right PIN for a
        /// carnet already held gives CarnetAlreadyExist.
        /// </summary>
        [Theory]
        [InlineData(Number, "9999", false, "CarnetNotFound")] // wrong PIN
        [InlineData(Number, Pin, true, "CarnetAlreadyExist")]
        public async Task DownloadCarnet_refused_leaves_the_wallet_as_it_was(string number, string pin, bool inWallet, string error)
        {
            await _f.EmptyWallet();
            // For the duplicate case the first download must succeed, so that the second one meets
            // a carnet already in the wallet.
            if (inWallet)
            {
                Assert.True((bool)(await _f.Download())["Success"]);
            }

            // Like checks only the members written here, and the doubled braces are literal braces
            // inside the interpolated string.
            Like($"{{'Success':false,'ErrorMessage':'{error}','Canceled':false}}", await _f.Download(number, pin));
            // A refused second download must keep the carnet from the first download. A refused
            // first download leaves the list empty.
            Assert.Equal(inWallet ? new[] {Carnet} : Array.Empty<long>(), StoredCarnets());
        }

        [Fact]
        public async Task ScanDownloadCarnetQr_downloads_the_scanned_carnet()
        {
            await _f.EmptyWallet();
            // The next scan returns this text, the same carnet id and PIN as Carnet and Pin,
            // written as JSON.
            _f.NextScan = "{\"CarnetId\":1001,\"PinCode\":\"1234\"}";

            // Canceled is false because the scan returned text.
            Like("{'Success':true,'Canceled':false}", await _f.CallJson("ScanDownloadCarnetQr"));
            Assert.Equal(new[] {Carnet}, StoredCarnets());
        }

        /// <summary>
        /// A null scan counts as cancelled. Plain text that is not carnet JSON gives
        /// ErrorDownloadCarnet. The right id with a wrong PIN gives the server's CarnetNotFound.
        /// </summary>
        [Theory]
        [InlineData(null, "{'Success':false,'Canceled':true}")]
        [InlineData("BE20250001 1234", "{'Success':false,'ErrorMessage':'ErrorDownloadCarnet','Canceled':false}")] // no carnet QR
        [InlineData("{\"CarnetId\":1001,\"PinCode\":\"0000\"}", "{'Success':false,'ErrorMessage':'CarnetNotFound','Canceled':false}")]
        public async Task ScanDownloadCarnetQr_without_a_carnet_stores_nothing(string scan, string expected)
        {
            await _f.EmptyWallet();
            _f.NextScan = scan;

            Like(expected, await _f.CallJson("ScanDownloadCarnetQr"));
            // None of the three cases may leave a carnet on the device.
            Assert.Empty(StoredCarnets());
        }

        [Fact]
        public async Task Voucher_link_of_the_users_country_downloads_the_carnet_read_only()
        {
            await _f.EmptyWallet();
            // Adding to the queue writes VoucherToDownload.json at once, before the wallet works
            // the queue.
            App.DownloadVouchersManager.Add(new DownloadVoucherItem("BE", "BEV1001"));
            Assert.Equal("BEV1001", (string)Read("VoucherToDownload.json").Single()["VoucherId"]); // kept for the next start

            // With no arguments, DrainVouchers queues nothing more. It calls AfterVoucherAdd and
            // waits until the queue file is empty or absent.
            await DrainVouchers();

            Assert.Equal(new[] {Carnet}, StoredCarnets());
            // A carnet that arrives through a voucher link is read-only.
            Assert.True((bool)(await _f.CallJson("CarnetDetails", Carnet))["IsReadOnly"]);
        }

        [Fact]
        public async Task Voucher_link_of_another_country_goes_through_a_device_kept_for_that_country()
        {
            await _f.EmptyWallet();

            // The voucher belongs to CH while the user logged in for BE.
            await DrainVouchers(("CH", "CHV2001"));

            var settings = Read("settings.json");
            // settings.json keeps one extra device id per foreign country under OtherDeviceIds.
            var device = (string)settings["OtherDeviceIds"]["CH"];
            Assert.True(Guid.TryParse(device, out _));
            // The CH device must be a new GUID, distinct from the user's own device id.
            Assert.NotEqual((string)settings["Device"]["DeviceId"], device);
            Assert.Equal(new[] {2001L}, StoredCarnets());
            // The details reflect the CH carnet's number and origin, not the user's BE data.
            Like("{'IsReadOnly':true,'Carnet':{'Number':'CH20250001','CountryOrigin':'CH'}}", await _f.CallJson("CarnetDetails", 2001));
            // The user's own NICS was told of it: it lists it until the carnet is deleted.
            Assert.Equal(new[] {2001L}, Ids(await _f.CallJson("SynchronizeCarnets")));
            // DeleteCarnet replies with the carnets left on the device, here none.
            Assert.Empty(await _f.CallJson("DeleteCarnet", new {carnetId = "2001"}));
            Assert.Empty(await _f.CallJson("SynchronizeCarnets"));
            // The CH device id outlives the deletion, so a later CH voucher would go through the
            // same device.
            Assert.Equal(device, (string)Read("settings.json")["OtherDeviceIds"]["CH"]);
        }

        /// <summary>
        /// Whether the refused voucher is for the user's own country or another, it must still
        /// leave the queue.
        /// </summary>
        [Theory]
        [InlineData("BE", "BEV9999")]
        [InlineData("CH", "CHV9999")]
        public async Task Voucher_link_the_server_refuses_leaves_the_queue(string country, string voucher)
        {
            await _f.EmptyWallet();

            // DrainVouchers returns only once the queue is empty, so a refusal that stayed queued
            // would make this wait fail.
            await DrainVouchers((country, voucher));

            Assert.Empty(StoredCarnets());
        }

        [Fact]
        public async Task LoadingDone_waits_for_the_first_sync_and_the_queued_vouchers()
        {
            await _f.EmptyWallet();
            await _f.Login();
            // Right after login, LoadingDone is false until a first SynchronizeCarnets has run.
            Assert.False((bool)await _f.CallJson("LoadingDone"));
            await _f.CallJson("SynchronizeCarnets");
            Assert.True((bool)await _f.CallJson("LoadingDone"));

            // A voucher still queued makes LoadingDone false again until the queue is drained.
            App.DownloadVouchersManager.Add(new DownloadVoucherItem("BE", "BEV1001"));
            Assert.False((bool)await _f.CallJson("LoadingDone"));
            await DrainVouchers();

            Assert.True((bool)await _f.CallJson("LoadingDone"));
        }

        [Fact]
        public async Task Carnets_lists_the_stored_carnets()
        {
            await _f.EmptyWallet();
            await _f.Download();
            // A second carnet, 1002, is downloaded with its own number and PIN.
            await _f.Download("BE20240002", "5678");

            var carnets = await _f.CallJson("Carnets");

            // Ids sorts, so the check does not depend on the order of the reply.
            Assert.Equal(new[] {Carnet, 1002L}, Ids(carnets));
            // Ordering by Id pairs each number with its carnet.
            Assert.Equal(new[] {Number, "BE20240002"}, carnets.OrderBy(c => (long)c["Id"]).Select(c => (string)c["Number"]));
        }

        [Fact]
        public async Task DeleteCarnet_removes_it_and_its_files_from_device_and_server()
        {
            await _f.EmptyWallet();
            await _f.Download();
            await _f.Download("BE20240002", "5678");
            // Fetching attachment 1 stores attachment_1001_1.bin, so the deletion can be seen to
            // remove it too.
            await _f.CallJson("GetFile", new {carnetId = Carnet, fileId = 1});

            // carnetId goes as a string, and the reply lists the carnets still held.
            Assert.Equal(new[] {1002L}, Ids(await _f.CallJson("DeleteCarnet", new {carnetId = "1001"})));

            Assert.False(File.Exists(Stored("carnet_1001.json")));
            Assert.False(File.Exists(Stored("attachment_1001_1.bin")));
            // The server no longer lists 1001 for alice.
            Assert.Equal(new[] {1002L}, Ids(await _f.CallJson("SynchronizeCarnets")));
        }

        [Fact]
        public async Task SynchronizeCarnets_fetches_what_the_server_lists_and_drops_the_rest()
        {
            await _f.EmptyWallet();
            await _f.Download();
            await _f.Download("BE20240002", "5678");
            // The device loses carnet 1001; alice's other phone deletes carnet 1002.
            File.WriteAllText(Stored("carnetList.json"), "[{\"Id\":1002}]");
            File.Delete(Stored("carnet_1001.json"));
            await OtherPhone("DeleteCarnet", new {carnetId = 1002});

            // The server lists only 1001, so the sync downloads 1001 again and drops 1002 from the
            // device.
            Assert.Equal(new[] {Carnet}, Ids(await _f.CallJson("SynchronizeCarnets")));

            Assert.Equal(new[] {Carnet}, StoredCarnets());
            Assert.Equal(Number, (string)Read("carnet_1001.json")["Carnet"]["Number"]);
            Assert.False(File.Exists(Stored("carnet_1002.json")));
        }

        [Fact]
        public async Task CarnetDetails_shows_travels_consolidated_transactions_and_allowed_territories()
        {
            // FreshCarnet leaves carnet 1001 alone on both sides, with only the seed's read-only
            // travel.
            await _f.FreshCarnet();

            var details = await _f.CallJson("CarnetDetails", Carnet);

            // The seed travel had codes used at customs, so AllowTravelFullEdit is false.
            Like($"{{'Id':'{SeedTravel}','FromName':'Belgium (European Union)','ToName':'Switzerland','AllowTravelFullEdit':false}}", details["Travels"].Single());
            var seed = Seed["Carnets"][0]["Transactions"];
            var transactions = details["Transactions"];
            // Transactions come in the seed's order, matched by MercuryProxyId.
            Assert.Equal(seed.Select(t => (string)t["MercuryProxyId"]), transactions.Select(t => (string)t["Original"]["MercuryProxyId"]));
            // BE allows no pre-export: each computed type is the type's number.
            Assert.Equal(new[] {"1", "2", "3"}, transactions.Select(t => (string)t["Original"]["ComputedType"]));
            // An absent cancellation is a JSON null token, not a C# null, so its Type is compared.
            Assert.All(transactions, t => Assert.Equal(JTokenType.Null, t["Cancellation"].Type));
            // Each territory is compared as "Id:Name", in the order given.
            Assert.Equal(new[] {"BE_EU:Belgium (European Union)", "FR_EU:France (European Union)", "CH_CH:Switzerland"},
                details["AllowedCustomsTerritories"].Select(a => $"{a["Id"]}:{a["Name"]}"));
        }

        [Fact]
        public async Task GeneralList_gives_the_carnets_articles()
        {
            await _f.FreshCarnet();

            var list = await _f.CallJson("GeneralList", Carnet);

            // The articles must match the seed's general list by position and name, in the same
            // order.
            Assert.Equal(Seed["Carnets"][0]["Carnet"]["GeneralList"].Select(i => $"{i["Position"]} {i["Name"]}"), list.Select(i => $"{i["Position"]} {i["Name"]}"));
        }

        [Fact]
        public async Task RefreshCarnet_replaces_the_stored_copy_with_the_servers()
        {
            await _f.FreshCarnet();
            // With the stored travels emptied, the refresh's effect becomes visible.
            ForgetTravels();
            Assert.Empty((await _f.CallJson("CarnetDetails", Carnet))["Travels"]);

            // RefreshCarnet replies with the same details shape as CarnetDetails.
            var details = await _f.CallJson("RefreshCarnet", Carnet);

            Assert.Equal(SeedTravel, (Guid)details["Travels"].Single()["Id"]);
            // The refresh also rewrites the stored file, not just the reply.
            Assert.Single(Read("carnet_1001.json")["Travels"]);
        }

        [Fact]
        public async Task RefreshCarnet_the_server_refuses_gives_the_stored_details()
        {
            await _f.FreshCarnet();
            ForgetTravels();
            // Once the carnet is gone from the server the refresh is refused, and the reply falls
            // back to the stored copy, still without travels.
            await OtherPhone("DeleteCarnet", new {carnetId = Carnet});

            var details = await _f.CallJson("RefreshCarnet", Carnet);

            Assert.Equal(Number, (string)details["Carnet"]["Number"]);
            Assert.Empty(details["Travels"]);
        }

        /// <summary>The stored copy of carnet 1001 loses its travels.</summary>
        private static void ForgetTravels()
        {
            // Read retries while the wallet may be writing the file.
            var stored = Read("carnet_1001.json");
            stored["Travels"] = new JArray();
            // The next CarnetDetails call reads this rewritten file.
            File.WriteAllText(Stored("carnet_1001.json"), stored.ToString());
        }

        [Theory]
        [InlineData("firstLogin")]
        [InlineData("login")]
        public async Task Refresh_queue_filled_by_a_push_is_worked_at_login(string login)
        {
            await _f.FreshCarnet();
            ForgetTravels();
            foreach (var id in new[] {"1001", "4242"}) // 4242 is in no wallet
            {
                // A Type "1" notification only queues the carnet id in CarnetToUpdate.json;
                // nothing is fetched yet, as the next two asserts show.
                App.BackgroundApp.ProcessNotification(NotificationData.Parse(new Dictionary<string, string> {["CarnetId"] = id, ["Type"] = "1"}));
            }

            // The queue's order is not part of the rule, so it is sorted before comparing.
            Assert.Equal(new[] {1001L, 4242L}, Read("CarnetToUpdate.json").Values<long>().OrderBy(i => i));
            Assert.Empty(Read("carnet_1001.json")["Travels"]);

            // Both firstLogin and login must work the queue.
            await _f.Login(login);
            // Drained needs the queue empty, so 4242, held in no wallet, must leave it as well.
            await WalletFixture.Until(() => Drained("CarnetToUpdate.json"));

            Assert.Equal(SeedTravel, (Guid)Read("carnet_1001.json")["Travels"].Single()["Travel"]["Id"]);
            // Working 4242 adds no carnet.
            Assert.Equal(new[] {Carnet}, StoredCarnets());
        }

        [Fact]
        public async Task Refresh_queue_keeps_a_carnet_the_server_refuses_and_the_app_goes_on()
        {
            await _f.FreshCarnet();
            await OtherPhone("DeleteCarnet", new {carnetId = Carnet});
            App.BackgroundApp.ProcessNotification(NotificationData.Parse(new Dictionary<string, string> {["CarnetId"] = "1001", ["Type"] = "1"}));
            // This counts the server's refresh log lines before login, so a new refresh attempt
            // can be detected.
            var refreshes = WalletFixture.NicsLines().Count(l => l.Contains("/Refresh ->"));

            await _f.Login("login");
            // The wait lasts until at least one more refresh line appears than before login.
            await WalletFixture.Until(() => WalletFixture.NicsLines().Count(l => l.Contains("/Refresh ->")) > refreshes);

            // A carnet the server refuses stays queued.
            Assert.Equal(new[] {Carnet}, Read("CarnetToUpdate.json").Values<long>());
            // The app still answers calls after the refusal.
            Assert.NotNull(await _f.CallJson("Version"));
            // Unqueuing 1001 keeps the shared queue from reaching later tests.
            App.RefreshCarnetsManager.Remove(Carnet);
        }

        [Fact]
        public async Task GetFile_downloads_the_attachment_once_then_reads_it_from_the_device()
        {
            await _f.FreshCarnet();
            // The seed gives the attachment as base64.
            var seed = (string)Seed["Carnets"][0]["Attachments"][0]["Data"];

            Assert.Equal(seed, (string)await _f.CallJson("GetFile", new {carnetId = Carnet, fileId = 1}));

            // The device keeps the decoded bytes.
            Assert.Equal(Convert.FromBase64String(seed), File.ReadAllBytes(Stored("attachment_1001_1.bin")));
            var local = "kept on the device"u8.ToArray();
            File.WriteAllBytes(Stored("attachment_1001_1.bin"), local);
            // The reply matches the overwritten local bytes, not the seed's, which proves the
            // second call reads the device.
            Assert.Equal(Convert.ToBase64String(local), (string)await _f.CallJson("GetFile", new {carnetId = Carnet, fileId = 1}));
        }

        // Calls naming a carnet, travel, code or file the wallet does not hold.
        [Theory]
        [InlineData("CarnetDetails", "4242", null)]
        [InlineData("RefreshCarnet", "4242", null)]
        [InlineData("GeneralList", "4242", "[]")]
        [InlineData("GetFile", "{'carnetId':1001,'fileId':99}", null)]
        [InlineData("CodeApproved", "{'carnetId':4242,'type':1,'index':1}", "false")]
        [InlineData("CarnetPrepareTravel", "4242", "{'Success':false,'ErrorMessage':'CarnetNotFound'}")]
        [InlineData("Travel", "'1001/00000000000000000000000000000042'", null)]
        [InlineData("Travel", "'not a travel'", null)]
        [InlineData("CarnetTravel", "'4242/00000000000000000000000000000042'", null)]
        [InlineData("SaveTravel", "{'CarnetId':4242,'Transits':[]}", "{'Success':false,'ErrorMessages':['CarnetNotFound']}")]
        [InlineData("SaveTravel", "{'CarnetId':1001,'Id':'00000000-0000-0000-0000-000000000042','Transits':[]}", "{'Success':false,'ErrorMessages':['TravelNotFound']}")]
        [InlineData("DeleteTravel", "'1001/00000000000000000000000000000042'", "{'Success':false,'ErrorMessage':'CarnetNotFound'}")]
        [InlineData("ShareTravel", "{'CarnetId':4242,'CodeType':1}", "{'Success':false,'ErrorMessage':'CarnetNotFound'}")]
        [InlineData("QrCodeConfirmation", "'1001/00000000000000000000000000000042'", null)]
        [InlineData("PreDeclarations", "'not a travel'", "{'Success':false,'ErrorMessage':'TravelNotFound'}")]
        [InlineData("UpdatePreDeclaration", "{'CarnetId':4242}", "{'Success':false,'ErrorMessages':['CarnetNotFound']}")]
        [InlineData("DeletePreDeclaration", "{'carnetId':'1001','preDeclarationId':'00000000-0000-0000-0000-000000000042'}", "{'Success':false,'ErrorMessages':['TravelNotFound']}")]
        [InlineData("PreDeclarationDocuments", "4242", null)]
        [InlineData("RemovePreDeclarationFile", "{'carnetId':1001,'fileId':99}", "{'Success':false,'ErrorMessage':'Error'}")]
        public async Task Calls_on_what_the_wallet_does_not_hold_say_so(string method, string data, string expected)
        {
            await _f.FreshCarnet();
            // The file text is kept so any write, even an identical-looking one, is caught.
            var before = File.ReadAllText(Stored("carnet_1001.json"));

            // The single-quoted data is parsed and sent again as compact standard JSON, the way
            // the page sends it.
            Like(expected, await _f.CallJson(method, JToken.Parse(data).ToString(Formatting.None)));

            // The text must be identical, so the call did not touch carnet 1001's file.
            Assert.Equal(before, File.ReadAllText(Stored("carnet_1001.json")));
            // The carnet list must still hold 1001 alone, so the call added or dropped no carnet.
            Assert.Equal(new[] {Carnet}, StoredCarnets());
        }
    }
}
