// The travel jobs of the wallet, as the page calls them (App.Instance.Call) against the NICS stand-in:
// prepare, get, save, delete, the travel's QR codes and their approval, the validation QR scan,
// sharing, pre-declarations with their documents, and the notifications.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Beldevia.Mercury.Common.Crypto;
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Common.Validators;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xunit;
using static Beldevia.Mercury.Tests.Wallet.CarnetSteps;

namespace Beldevia.Mercury.Tests.Wallet
{
    [Collection("Wallet")]
    public class TravelJobTests
    {
        private readonly WalletFixture _f;

        public TravelJobTests(WalletFixture fixture) => _f = fixture;

        private static string[] Codes(JToken qr) => qr["Codes"].Select(c => $"{c["Code"]["Type"]}/{c["Code"]["Index"]}").ToArray();

        private static JToken Edit(JToken preDeclarations, string code) => preDeclarations["PreDeclarations"].Single(p => (string)p["UniqueCode"] == code);

        private Task<JToken> PreDeclarations(JToken travel) => _f.CallJson("PreDeclarations", Json(TravelId(travel)));

        private async Task<JToken> PreDeclare(JToken travel, string code, string office)
        {
            var edit = Edit(await PreDeclarations(travel), code);
            (edit["CustomsOfficeCode"], edit["ArrivalDate"], edit["TransportMode"]) = (office, "2026-05-01T14:30:00Z", 1);
            return await _f.CallJson("UpdatePreDeclaration", edit.ToString());
        }

        [Fact]
        public async Task CarnetPrepareTravel_offers_the_carnets_territories()
        {
            await _f.FreshCarnet();

            var prepare = await _f.CallJson("CarnetPrepareTravel", Carnet);

            // The next travel starts where the seed's ended; the lists go by name, and a carnet usable out of
            // the chain adds the other country.
            Like("{'Success':true,'Id':1001,'Number':'BE20250001','PreviousCountry':'CH_CH','DomesticCountries':['BE_EU','FR_EU'],"
                 + "'TransitPossible':true,'TransitRemaining':true}", prepare);
            Assert.Equal(new[] {"BE_EU", "FR_EU", "CH_CH", "ZZ_ZZ"}, prepare["AllowedCountries"].Select(c => (string)c["Id"]));
            Assert.Equal(new[] {"BE_EU", "FR_EU", "CH_CH"}, prepare["TransitCountries"].Select(c => (string)c["Id"]));
        }

        [Fact]
        public async Task SaveTravel_new_travel_gets_its_codes_from_the_server()
        {
            await _f.FreshCarnet();

            var travel = await _f.NewTravel();

            // Leaving home takes the free Export code, arriving abroad the free Import code, the transit
            // one TransitIn and one TransitOut code.
            Like("{'Number':2,'FromId':'BE_EU','FromName':'Belgium (European Union)','ToName':'Switzerland','FromType':2,'FromIndex':2,"
                 + "'ToType':3,'ToIndex':2,'AllowTravelFullEdit':true}", travel);
            Like("{'ViaId':'CH_CH','InIndex':1,'OutIndex':1}", travel["Transits"].Single());
            Like("{'RemainingExport':0,'RemainingImport':0,'RemainingTransitIn':1,'RemainingTransitOut':1}", (await _f.CallJson("Carnets")).Single());
            Assert.Equal(2, Read("carnet_1001.json")["Travels"].Count());
        }

        [Fact]
        public async Task SaveTravel_without_a_transit_list_saves_a_direct_travel()
        {
            await _f.FreshCarnet();

            Like("{'Success':true}", await _f.CallJson("SaveTravel",
                new {CarnetId = Carnet, Name = "Direct", FromId = "BE_EU", ToId = "CH_CH", MeanOfTransport = 1, DeclaredGoods = "1-2"}));

            Assert.Empty((await _f.CallJson("CarnetDetails", Carnet))["Travels"].Single(t => (string)t["Name"] == "Direct")["Transits"]);
        }

        [Fact]
        public async Task Travel_gives_the_travel_with_its_carnets_choices_and_SaveTravel_edits_it()
        {
            await _f.FreshCarnet();
            var id = (Guid)(await _f.NewTravel())["Id"];

            var travel = await _f.CallJson("Travel", Json($"{Carnet}/{id:N}"));
            Like("{'Name':'Lyon fair','Carnet':{'Success':true,'PreviousCountry':'CH_CH'}}", travel);
            (travel["Name"], travel["DeclaredGoods"]) = ("Lyon fair, day 2", "1-3");
            Like("{'Success':true}", await _f.CallJson("SaveTravel", travel.ToString()));

            // The edit keeps the travel's number and codes.
            var saved = (await _f.CallJson("CarnetDetails", Carnet))["Travels"].Single(t => (Guid)t["Id"] == id);
            Like("{'Number':2,'Name':'Lyon fair, day 2','DeclaredGoods':'1-3','FromIndex':2,'ToIndex':2}", saved);
            Assert.Equal(2, Read("carnet_1001.json")["Travels"].Count());
        }

        [Theory]
        [InlineData(true, "BE_EU", "CH_CH", "1-2", null, null, "NoCodeRemaining")] // Export and Import codes all taken
        [InlineData(false, "BE_EU", "CH_CH", "1-2", "1", "1", "ArticleInDouble")] // imported for good and processed abroad
        [InlineData(false, "BE_EU", "CH_CH", "1", null, "2", "ArticleMustBeDeclared")]
        [InlineData(false, "BE_EU", "CH_CH", "7", null, null, "TravelSaveError")] // no article 7: no message of its own
        public async Task SaveTravel_the_server_refuses_gives_its_messages_and_stores_nothing(
            bool codesTaken, string from, string to, string declared, string definitive, string abroad, string error)
        {
            await _f.FreshCarnet();
            if (codesTaken)
            {
                await _f.NewTravel("First", transit: false);
            }

            var before = Read("carnet_1001.json");

            var reply = await _f.CallJson("SaveTravel", new
            {
                CarnetId = Carnet, Name = "Refused", FromId = from, ToId = to, MeanOfTransport = 1, DeclaredGoods = declared,
                DefinitiveImportationGoods = definitive, UndergoneProcesAbroadGoods = abroad, Transits = new object[0]
            });

            Like($"{{'Success':false,'ErrorMessages':['{error}']}}", reply);
            Assert.True(JToken.DeepEquals(before, Read("carnet_1001.json")));
        }

        [Fact]
        public async Task DeleteTravel_frees_its_codes()
        {
            await _f.FreshCarnet();
            var travel = await _f.NewTravel();

            var reply = await _f.CallJson("DeleteTravel", Json(TravelId(travel)));

            Assert.True((bool)reply["Success"]);
            Assert.Equal(new[] {SeedTravel}, reply["Carnet"]["Travels"].Select(t => (Guid)t["Id"]));
            Like("{'RemainingExport':1,'RemainingImport':1,'RemainingTransitIn':2,'RemainingTransitOut':2}", reply["Carnet"]["Carnet"]);
            Assert.Single(Read("carnet_1001.json")["Travels"]);
        }

        // The seed's travel had its codes used at customs.
        [Theory]
        [InlineData("DeleteTravel", "{'Success':false,'ErrorMessage':'TravelReadonly'}")]
        [InlineData("Travel", null)]
        [InlineData("SaveTravel", "{'Success':false,'ErrorMessages':['TravelNotFound']}")]
        public async Task Read_only_travel_cannot_change(string method, string expected)
        {
            await _f.FreshCarnet();
            var seed = (await _f.CallJson("CarnetDetails", Carnet))["Travels"].Single();
            var before = Read("carnet_1001.json");

            Like(expected, await _f.CallJson(method, method == "SaveTravel" ? seed.ToString() : Json(TravelId(seed))));

            Assert.True(JToken.DeepEquals(before, Read("carnet_1001.json")));
        }

        [Fact]
        public async Task CarnetTravel_gives_the_travels_qr_codes_in_the_order_they_are_used()
        {
            await _f.FreshCarnet();
            var travel = await _f.NewTravel();

            var qr = await _f.CallJson("CarnetTravel", Json(TravelId(travel)));

            // Validation, departure, transit in and out, arrival.
            Assert.Equal(new[] {"1/1", "2/2", "6/1", "7/1", "3/2"}, Codes(qr));
            Assert.Equal(new[] {"BE_EU", "BE_EU", "CH_CH", "CH_CH", "CH_CH"}, qr["Codes"].Select(c => (string)c["CountryId"]));
            var generator = new EataCodeGenerator();
            foreach (var code in qr["Codes"])
            {
                var content = JObject.Parse((string)code["Qr"]);
                Like($"{{'CarnetNumber':'{Number}','TransactionCode':'{code["Code"]["TransactionCode"]}','Infos':{{'DeclaredGoods':'1-2'}}}}", content);
                // The transaction code names its own type and index.
                Assert.True(generator.IsValidCode((string)content["TransactionCode"], out var type, out var index, out var cancelation, out _));
                Assert.Equal($"{(int)type}/{index}", $"{code["Code"]["Type"]}/{code["Code"]["Index"]}");
                Assert.False(cancelation);
            }
        }

        [Theory]
        [InlineData(1, 1, true)] // the carnet's validation code
        [InlineData(2, 2, true)] // the travel's departure
        [InlineData(7, 1, true)] // its transit exit
        [InlineData(5, 2, false)] // a ReImport code no travel uses
        public async Task CodeApproved_marks_the_code_where_a_travel_uses_it(int type, int index, bool approved)
        {
            await _f.FreshCarnet();
            var travel = await _f.NewTravel();

            Assert.Equal(approved, (bool)await _f.CallJson("CodeApproved", new {carnetId = Carnet, type, index}));

            string[] Approved(JToken qr) => qr["Codes"].Where(c => (bool)c["HasBeenApproved"]).Select(c => $"{c["Code"]["Type"]}/{c["Code"]["Index"]}").ToArray();
            var expected = approved ? new[] {$"{type}/{index}"} : Array.Empty<string>();
            Assert.Equal(expected, Approved(await _f.CallJson("CarnetTravel", Json(TravelId(travel)))));
            await _f.CallJson("RefreshCarnet", Carnet); // a refresh keeps the approvals
            Assert.Equal(expected, Approved(await _f.CallJson("CarnetTravel", Json(TravelId(travel)))));
        }

        /// <summary>The validation QR customs give for a transaction, signed with the carnet's master key.</summary>
        private static string ValidationQr(TransactionType type, byte index, string declared, string signedGoods = null)
        {
            var key = Convert.FromBase64String((string)Read("carnet_1001.json")["MasterKey"]);
            var time = new DateTime(2026, 3, 1, 8, 5, 0, DateTimeKind.Utc);
            var code = new ConfirmationCodeComputer().Compute(key, Carnet, type, index, time, signedGoods ?? declared, null, out _);
            return Json(new QrCodeTransactionValidation
            {
                CarnetId = Carnet, ValidationCode = new EataCodeGenerator().GenerateValidationCode(code), DeclaredGoods = declared,
                TransactionType = type, Index = index, Time = time
            });
        }

        [Fact]
        public async Task StartScanQrCode_stores_a_valid_validation_qr_and_QrCodeConfirmation_shows_it()
        {
            await _f.FreshCarnet();
            await _f.NewTravel();
            _f.NextScan = ValidationQr(TransactionType.Export, 2, "1-2");

            var scan = await _f.CallJson("StartScanQrCode");

            Like("{'Success':true,'Canceled':false}", scan);
            var confirmation = await _f.CallJson("QrCodeConfirmation", Json((string)scan["Id"]));
            Like("{'Carnet':{'Id':1001},'Code':{'Valid':true,'ErrorKey':null,'Content':{'TransactionType':2,'Index':2,'DeclaredGoods':'1-2'}}}", confirmation);
            Assert.Equal($"{Carnet}/{(Guid)confirmation["Code"]["Id"]:N}", (string)scan["Id"]);
            Assert.Equal((Guid)confirmation["Code"]["Id"], (Guid)Read("carnet_1001.json")["QrCodes"].Single()["Id"]);
        }

        [Theory]
        [InlineData(TransactionType.Export, 2, "1-2", "1-3", "ValidationErrorDifferentCode")] // signed for other goods
        [InlineData(TransactionType.ReImport, 2, "1-2", null, "ValidationErrorNoTravel")]
        [InlineData(TransactionType.Export, 2, "1-3", null, "ValidationErrorNotSameDeclaredGoods")]
        public async Task StartScanQrCode_keeps_an_invalid_validation_qr_with_its_reason(TransactionType type, int index, string declared, string signed, string error)
        {
            await _f.FreshCarnet();
            await _f.NewTravel();
            _f.NextScan = ValidationQr(type, (byte)index, declared, signed);

            var scan = await _f.CallJson("StartScanQrCode");

            Assert.True((bool)scan["Success"]);
            Like($"{{'Code':{{'Valid':false,'ErrorKey':'{error}'}}}}", await _f.CallJson("QrCodeConfirmation", Json((string)scan["Id"])));
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("not a validation qr", false)]
        public async Task StartScanQrCode_without_a_qr_stores_nothing(string scan, bool canceled)
        {
            await _f.FreshCarnet();
            _f.NextScan = scan;

            Like($"{{'Id':null,'Success':false,'Canceled':{canceled.ToString().ToLower()}}}", await _f.CallJson("StartScanQrCode"));
            Assert.Null(Read("carnet_1001.json")["QrCodes"]?.FirstOrDefault());
        }

        private async Task<string> Share(JToken travel, int codeType, byte? transitIndex = null)
        {
            var reply = await _f.CallJson("ShareTravel", new {CarnetId = Carnet, TravelId = (Guid)travel["Id"], CodeType = codeType, TransitIndex = transitIndex});
            Assert.True((bool)reply["Success"], reply.ToString());
            Assert.StartsWith($"{WalletFixture.NicsUrl}/voucher/BE/", (string)reply["Url"]);
            return (string)reply["Url"];
        }

        private static async Task<string> Page(string url)
        {
            using var http = new HttpClient();
            var response = await http.GetAsync(url);
            return response.StatusCode == HttpStatusCode.NotFound ? null : await response.Content.ReadAsStringAsync();
        }

        [Fact]
        public async Task ShareTravel_gets_a_link_for_a_transit_code_then_reuses_it()
        {
            await _f.FreshCarnet();
            var travel = await _f.NewTravel();

            var url = await Share(travel, 4, 0);

            Assert.Contains("the TransitIn code 1 of travel 2 (Lyon fair) of carnet BE20250001", await Page(url));
            Assert.Equal(url, await Share(travel, 4, 0));
            Assert.Equal(url, (string)Read("carnet_1001.json")["Shares"].Single()["Url"]);
        }

        // A code shared without a transit index gets a new link each time.
        [Theory]
        [InlineData(1, "Validation code 1")]
        [InlineData(2, "Export code 2")]
        [InlineData(3, "Import code 2")]
        public async Task ShareTravel_without_a_transit_index_asks_the_server_each_time(int codeType, string shared)
        {
            await _f.FreshCarnet();
            var travel = await _f.NewTravel();

            var first = await Share(travel, codeType);
            var second = await Share(travel, codeType);

            Assert.NotEqual(first, second);
            Assert.Contains($"the {shared} of travel 2 (Lyon fair)", await Page(second));
            Assert.Equal(2, Read("carnet_1001.json")["Shares"].Count());
        }

        [Fact]
        public async Task ShareTravel_a_transit_code_of_another_travel_gets_its_own_link()
        {
            await _f.FreshCarnet();
            var lyon = await _f.NewTravel();
            var lyonUrl = await Share(lyon, 4, 0);
            Assert.True((bool)(await _f.CallJson("DeleteTravel", Json(TravelId(lyon))))["Success"]);
            var basel = await _f.NewTravel("Basel fair");

            var url = await Share(basel, 4, 0);

            Assert.NotEqual(lyonUrl, url);
            Assert.Null(await Page(lyonUrl)); // went with its travel
            Assert.Contains("(Basel fair)", await Page(url));
        }

        [Fact]
        public async Task PreDeclarations_offer_one_for_each_code_of_the_travel()
        {
            await _f.FreshCarnet();
            var travel = await _f.NewTravel();

            var reply = await PreDeclarations(travel);

            Like($"{{'Success':true,'CarnetId':1001,'CarnetNumber':'{Number}','TravelId':'{travel["Id"]}'}}", reply);
            var edits = reply["PreDeclarations"];
            Assert.Equal(new[] {"Export_2", "TransitIn_1", "TransitOut_1", "Import_2"}, edits.Select(p => (string)p["UniqueCode"]));
            // New ones, filled from the travel, offering the customs offices of the country each code is used in.
            Assert.All(edits, p => Like("{'IsNew':true,'MeanOfTransport':1,'Identification':'Truck AB-123'}", p));
            Assert.Equal(new[] {"BE001 BE002", "CH001", "CH001", "CH001"}, edits.Select(p => string.Join(" ", ((JObject)p["Customs"]).Properties().Select(c => c.Name))));
        }

        [Fact]
        public async Task UpdatePreDeclaration_new_then_edited_is_kept_with_the_travel()
        {
            await _f.FreshCarnet();
            var travel = await _f.NewTravel();

            Like("{'Success':true}", await PreDeclare(travel, "Import_2", "CH001"));

            var saved = Edit(await PreDeclarations(travel), "Import_2");
            Like("{'IsNew':false,'CustomsOfficeCode':'CH001','CustomsOfficeName':'Geneva airport customs','FormDate':'2026-05-01','FormTime':'14:30:00'}", saved);
            saved["ShipmentNumber"] = "SHP-7";
            Like("{'Success':true}", await _f.CallJson("UpdatePreDeclaration", saved.ToString()));
            Like($"{{'Id':'{saved["Id"]}','ShipmentNumber':'SHP-7'}}", Edit(await PreDeclarations(travel), "Import_2"));

            // The server keeps it: a carnet downloaded again shows it at its code.
            await _f.CallJson("DeleteCarnet", new {carnetId = "1001"});
            await _f.Download();
            Like($"{{'IsNew':false,'Id':'{saved["Id"]}','ShipmentNumber':'SHP-7'}}", Edit(await PreDeclarations(travel), "Import_2"));
        }

        [Theory]
        [InlineData("Export_2", "CH001")] // an office of CH for a code used in BE
        public async Task UpdatePreDeclaration_the_server_refuses_the_office(string code, string office)
        {
            await _f.FreshCarnet();
            var travel = await _f.NewTravel();

            Like("{'Success':false,'ErrorMessages':['NoCodeRemaining']}", await PreDeclare(travel, code, office));

            Assert.True((bool)Edit(await PreDeclarations(travel), code)["IsNew"]);
        }

        [Fact]
        public async Task DeletePreDeclaration_removes_it_from_the_travel()
        {
            await _f.FreshCarnet();
            var travel = await _f.NewTravel();
            await PreDeclare(travel, "Import_2", "CH001");
            var id = (string)Edit(await PreDeclarations(travel), "Import_2")["Id"];

            Like("{'Success':true}", await _f.CallJson("DeletePreDeclaration", new {carnetId = "1001", preDeclarationId = id}));

            Assert.True((bool)Edit(await PreDeclarations(travel), "Import_2")["IsNew"]);
            await _f.CallJson("RefreshCarnet", Carnet); // gone from the server too
            Assert.Empty((await _f.CallJson("CarnetDetails", Carnet))["Travels"].Single(t => (Guid)t["Id"] == (Guid)travel["Id"])["PreDeclarations"]);
        }

        private static long[] DocumentIds(JToken reply) => reply["Attachments"].Select(a => (long)a["Id"]).ToArray();

        [Fact]
        public async Task PreDeclarationsAddFile_uploads_the_picked_pdf_and_RemovePreDeclarationFile_drops_it()
        {
            await _f.FreshCarnet();
            // Only pre-declaration documents are listed (not the seed's power of attorney).
            var before = await _f.CallJson("PreDeclarationDocuments", Carnet);
            Like("{'Success':true,'CarnetId':1001,'CarnetAttachments':[]}", before);
            var pdf = Path.Combine(Directory.CreateTempSubdirectory("mercury-pick").FullName, "invoice.pdf");
            File.WriteAllText(pdf, "%PDF-1.4\n%%EOF\n");
            FilePicker.NextPick = pdf;

            var added = await _f.CallJson("PreDeclarationsAddFile", Carnet);

            var document = added["Attachments"].Single(a => !DocumentIds(before).Contains((long)a["Id"]));
            Like("{'Type':3,'FileName':'invoice.pdf','ContentType':'application/pdf','DisplayName':'invoice'}", document);
            Assert.Contains((long)document["Id"], Read("carnet_1001.json")["Carnet"]["Attachments"].Select(a => (long)a["Id"]));
            var removed = await _f.CallJson("RemovePreDeclarationFile", new {carnetId = Carnet, fileId = (long)document["Id"]});
            Assert.Equal(DocumentIds(before), DocumentIds(removed));
        }

        [Theory]
        [InlineData(null, null)] // cancelled pick
        [InlineData("notes.txt", "{'Success':false,'ErrorMessage':'Error'}")] // the server takes PDFs only
        public async Task PreDeclarationsAddFile_without_a_pdf_stores_nothing(string file, string expected)
        {
            await _f.FreshCarnet();
            var before = Read("carnet_1001.json");
            if (file != null)
            {
                FilePicker.NextPick = Path.Combine(Directory.CreateTempSubdirectory("mercury-pick").FullName, file);
                File.WriteAllText(FilePicker.NextPick, "plain text");
            }

            Like(expected, await _f.CallJson("PreDeclarationsAddFile", Carnet));

            Assert.True(JToken.DeepEquals(before, Read("carnet_1001.json")));
        }

        [Fact]
        public async Task Notifications_show_the_news_and_the_carnets_transactions()
        {
            await _f.FreshCarnet();

            var news = await _f.CallJson("Notifications");

            // One notice per transaction of the carnet, newest first, among the English news for holders of BE.
            var transactions = Seed["Carnets"][0]["Transactions"].OrderByDescending(t => (DateTime)t["Time"]).Select(t => (string)t["MercuryProxyId"]);
            Assert.Equal(transactions, news.Where(n => (int)n["Type"] == 4).Select(n => (string)n["Uid"]));
            Assert.All(news.Where(n => (int)n["Type"] == 4), n => Like($"{{'Title':'{Number}','UnRead':true}}", n));
            Assert.Equal(new[] {"Version 2.5 is out", "Welcome to the carnet wallet"}, news.Where(n => (int)n["Type"] != 4).Select(n => (string)n["Title"]));
            Assert.True(JToken.DeepEquals(news, Read("news.json")));
        }
    }
}
