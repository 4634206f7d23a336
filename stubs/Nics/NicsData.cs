// Stand-in for the national NICS back office: the shapes of its seed data file (nics-data.json), the
// request context of one call, and the fault a call ends with.
using System;
using System.Collections.Generic;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;
using Newtonsoft.Json.Linq;

namespace Beldevia.Mercury.Nics;

public sealed class NicsData
{
    public List<Country> Countries = new();
    public List<CustomsTerritory> CustomsTerritories = new();
    public List<CustomsOfficeElement> CustomsOffices = new();
    public List<SeedAccount> Accounts = new();
    public List<SeedCarnet> Carnets = new();
    public List<SeedVoucher> Vouchers = new();
    public List<SeedNews> News = new();
    public SeedHelp Help = new();
    public SeedApk Apk;
}

/// <summary>An account; the password is hashed when the data is loaded.</summary>
public sealed class SeedAccount
{
    public Contact Contact;
    public string Password;
    public bool PhoneValidated;
    public List<long> Carnets = new();
}

/// <summary>A carnet with its PIN; past travels and transactions mark their codes used.</summary>
public sealed class SeedCarnet
{
    public Carnet Carnet;
    public string Pin;
    public Contact IssuingOffice;
    public DateTime? ReturnDate;
    public List<SeedAttachment> Attachments = new();
    public List<Travel> Travels = new();
    public List<Transaction> Transactions = new();
}

public sealed class SeedAttachment
{
    public long Id;
    public WalletAttachmentType Type;
    public string FileName, ContentType, DisplayName;
    public byte[] Data;
}

public sealed class SeedVoucher
{
    public string Country, Id;
    public long CarnetId;
}

/// <summary>Countries null = news for every country.</summary>
public sealed class SeedNews
{
    public List<string> Countries;
    public News News;
}

public sealed class SeedHelp
{
    public DateTime LastModification;
    public WalletHelpInfos Infos = new();
}

public sealed class SeedApk
{
    public Apk Apk;
    public string FileName;
    public byte[] Data;
}

/// <summary>One call: the country of the route, the JSON object body, the uploaded file if any.</summary>
public sealed class Call
{
    public string Country, BaseUrl, Query;
    public JObject Body;
    public string FileName, FileContentType;
    public byte[] FileData;

    public T Arg<T>(string name)
    {
        var token = Body?.GetValue(name, StringComparison.OrdinalIgnoreCase);
        try
        {
            return token == null || token.Type == JTokenType.Null ? default : token.ToObject<T>();
        }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException or ArgumentException)
        {
            throw NicsFault.Invalid(name, $"'{token}' is not a valid {name}: {e.Message}");
        }
    }
}

/// <summary>Becomes a ServiceOperationFault body with a non-success status.</summary>
public sealed class NicsFault : Exception
{
    public ErrorCode Code { get; }
    public int Status { get; }
    public List<ValidationError> Errors { get; }

    public NicsFault(ErrorCode code, int status, string message, List<ValidationError> errors = null) : base(message)
    {
        Code = code;
        Status = status;
        Errors = errors;
    }

    public static ValidationError E(string property, string message) => new() {PropertyName = property, ErrorMessage = message};
    public static NicsFault Denied(string message) => new(ErrorCode.PermissionDenied, 400, message);
    public static NicsFault Invalid(List<ValidationError> errors) => new(ErrorCode.ValidationFailed, 400, string.Join(" ", errors.ConvertAll(e => e.ErrorMessage)), errors);
    public static NicsFault Invalid(string property, string message) => Invalid(new List<ValidationError> {E(property, message)});
    public static NicsFault NotFound(ErrorCode code, string message) => new(code, 404, message);
    public static NicsFault Conflict(ErrorCode code, string property, string message) => new(code, 409, message, new List<ValidationError> {E(property, message)});

    public ServiceOperationFault ToFault() => new() {Code = Code, ErrorMessage = Message, ValidationErrors = Errors};
}
