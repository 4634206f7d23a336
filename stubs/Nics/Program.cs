// Stand-in for the national NICS back office that the wallet talks to: an ASP.NET Core minimal API on
// loopback, one route per wallet operation of INicsProxy (/{country}/{Operation}), bodies in and out as
// Newtonsoft JSON with default settings, faults as a ServiceOperationFault body with a non-success
// status. State lives in memory, seeded from nics-data.json.
// Start: dotnet run --project stubs/Nics -- --urls http://127.0.0.1:5080
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;
using Beldevia.Mercury.Nics;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

var dataFile = Path.Combine(AppContext.BaseDirectory, "nics-data.json");
var state = new NicsState(JsonConvert.DeserializeObject<NicsData>(System.IO.File.ReadAllText(dataFile)));
var none = NicsState.Void;
string S(Call c, string name) => c.Arg<string>(name);
long L(Call c, string name) => c.Arg<long>(name);
object V(Action action)
{
    action();
    return none;
}

// POST operations: the body is a JSON object whose members are the INicsProxy parameter names.
var posts = new Dictionary<string, Func<Call, object>>
{
    ["RegisterWallet"] = c => V(() => state.RegisterWallet(c, c.Arg<Register>("register"))),
    ["Login"] = c => state.Login(c, S(c, "email"), S(c, "password")),
    ["ValidateSms"] = c => state.ValidateSms(c, S(c, "code")),
    ["ResendSms"] = c => V(() => state.ResendSms(c)),
    ["ChangePhone"] = c => V(() => state.ChangePhone(c, S(c, "newNumber"))),
    ["CheckIfPhoneIsValidated"] = c => state.CheckIfPhoneIsValidated(c),
    ["ResetPasswordSmsResponse"] = c => state.ResetPasswordSmsResponse(c, S(c, "token"), S(c, "code"), S(c, "newPassword")),
    ["UpdateContact"] = c => V(() => state.UpdateContact(c, c.Arg<Contact>("contact"), S(c, "oldPassword"), S(c, "newPassword"))),
    ["GetContact"] = c => state.GetContact(c),
    ["UpdateDevice"] = c => V(() => state.UpdateDevice(c)),
    ["DeleteAccount"] = c => V(() => state.DeleteAccount(c)),
    ["LogJsException"] = c => V(() => state.LogJsException(c, S(c, "log"))),
    ["GetCustoms"] = c => state.GetCustoms(c),
    ["WalletNews"] = c => state.WalletNews(c),
    ["WalletHelp"] = c => state.WalletHelp(c, c.Arg<DateTime?>("lastModificationDate")),
    ["DownloadCarnet"] = c => state.DownloadCarnet(c, S(c, "carnetId"), S(c, "pinCode"), c.Arg<ForwardSignature>("forwardSignature")),
    ["DownloadCarnetFromVoucher"] = c => state.DownloadCarnetFromVoucher(c, S(c, "voucherCountryId"), S(c, "voucherId"), c.Arg<ForwardSignature>("forwardSignature")),
    ["Refresh"] = c => state.Refresh(c, L(c, "carnetId")),
    ["DeleteCarnet"] = c => V(() => state.DeleteCarnet(c, L(c, "carnetId"))),
    ["GetSmartphoneUserCarnets"] = c => state.GetSmartphoneUserCarnets(c),
    ["DownloadAttachment"] = c => state.DownloadAttachment(c, L(c, "carnetId"), L(c, "attachmentId")),
    ["AskOtherCountry"] = c => state.AskOtherCountry(c, S(c, "otherCountry")),
    ["FromOtherCountry"] = c => V(() => state.FromOtherCountry(c, c.Arg<ForwardSignature>("forwardSignature"))),
    ["AddOtherCountryCarnet"] = c => V(() => state.AddOtherCountryCarnet(c, L(c, "carnetId"), S(c, "country"))),
    ["RemoveOtherCountryCarnet"] = c => V(() => state.RemoveOtherCountryCarnet(c, L(c, "carnetId"), S(c, "country"))),
    ["PrepareTravel"] = c => state.PrepareTravel(c, L(c, "carnetId")),
    ["UpdateTravel"] = c => state.UpdateTravel(c, c.Arg<Travel>("travel")),
    ["RemoveTravel"] = c => state.RemoveTravel(c, L(c, "carnetId"), c.Arg<Guid>("travelId")),
    ["ShareVoucherFromWallet"] = c => state.ShareVoucherFromWallet(c, c.Arg<ShareVoucherRequest>("request")),
    ["UpdatePreDeclaration"] = c => state.UpdatePreDeclaration(c, c.Arg<PreDeclaration>("preDeclaration")),
    ["DeletePreDeclaration"] = c => V(() => state.DeletePreDeclaration(c, L(c, "carnetId"), c.Arg<Guid>("preDeclarationId"))),
    ["UploadPreDeclarationFile"] = c => state.UploadPreDeclarationFile(c, L(c, "carnetId")),
};

// GET operations: those that take no Device.
var gets = new Dictionary<string, Func<Call, object>>
{
    ["CountriesAndCustomsTerritories"] = c => state.CountriesAndCustomsTerritories(),
    ["GetAvailableApk"] = c => state.GetAvailableApk(c),
    ["ResetPasswordSmsRequest"] = c => state.ResetPasswordSmsRequest(c, c.Query),
};

async Task Handle(HttpContext http, string country, string operation, bool get)
{
    var status = 200;
    string body;
    try
    {
        var call = new Call {Country = country.ToUpperInvariant(), BaseUrl = $"{http.Request.Scheme}://{http.Request.Host}"};
        if (!state.IsCountry(call.Country))
            throw NicsFault.NotFound(ErrorCode.UnknownError, $"There is no NICS for country '{country}'.");
        var table = get ? gets : posts;
        if (!table.TryGetValue(operation, out var op))
            throw (get ? posts : gets).ContainsKey(operation)
                ? new NicsFault(ErrorCode.UnknownError, 405, $"{operation} takes {(get ? "POST" : "GET")}.")
                : NicsFault.NotFound(ErrorCode.UnknownError, $"Unknown operation '{operation}'.");

        string json;
        if (get)
        {
            call.Query = http.Request.Query["email"].FirstOrDefault();
            json = null;
        }
        else if (http.Request.ContentType?.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase) == true)
        {
            var form = await http.Request.ReadFormAsync();
            json = form["data"].FirstOrDefault();
            var file = form.Files["file"];
            if (file != null)
            {
                using var memory = new MemoryStream();
                await file.CopyToAsync(memory);
                (call.FileName, call.FileContentType, call.FileData) = (file.FileName, file.ContentType, memory.ToArray());
            }
        }
        else
        {
            using var reader = new StreamReader(http.Request.Body);
            json = await reader.ReadToEndAsync();
        }

        if (!get)
            call.Body = JsonConvert.DeserializeObject<JToken>(string.IsNullOrWhiteSpace(json) ? "{}" : json) as JObject
                        ?? throw NicsFault.Invalid("Body", "The body must be a JSON object of the operation's parameters.");
        lock (state)
        {
            var result = op(call);
            body = ReferenceEquals(result, none) ? "" : JsonConvert.SerializeObject(result);
        }
    }
    catch (NicsFault f)
    {
        (status, body) = (f.Status, JsonConvert.SerializeObject(f.ToFault()));
    }
    catch (JsonException e)
    {
        var error = new ValidationError {PropertyName = (e as JsonSerializationException)?.Path ?? (e as JsonReaderException)?.Path, ErrorMessage = e.Message};
        (status, body) = (400, JsonConvert.SerializeObject(new ServiceOperationFault {Code = ErrorCode.ValidationFailed, ErrorMessage = e.Message, ValidationErrors = new[] {error}}));
    }
    catch (Exception e)
    {
        Console.WriteLine($"Error in {operation}: {e}");
        (status, body) = (500, JsonConvert.SerializeObject(new ServiceOperationFault {Code = ErrorCode.UnknownError, ErrorMessage = e.Message}));
    }

    Console.WriteLine($"{http.Request.Method} /{country}/{operation} -> {status}");
    http.Response.StatusCode = status;
    if (body.Length > 0)
    {
        http.Response.ContentType = "application/json; charset=utf-8";
        await http.Response.WriteAsync(body);
    }
}

app.MapGet("/{country}/{operation}", (HttpContext http, string country, string operation) => Handle(http, country, operation, true));
app.MapPost("/{country}/{operation}", (HttpContext http, string country, string operation) => Handle(http, country, operation, false));

// The page a shared voucher link opens, and the APK file GetAvailableApk points to.
app.MapGet("/voucher/{country}/{id}", (string country, string id) =>
{
    string page;
    lock (state)
        page = state.VoucherPage(country, id);
    return page == null ? Results.NotFound() : Results.Text(page);
});
app.MapGet("/apk/{name}", (string name) =>
{
    var data = state.ApkFile(name);
    return data == null ? Results.NotFound() : Results.File(data, "application/vnd.android.package-archive", name);
});

app.Lifetime.ApplicationStarted.Register(() =>
    Console.WriteLine($"NICS stand-in listening on {string.Join(", ", app.Urls)} (data: {dataFile})"));
app.Run();
