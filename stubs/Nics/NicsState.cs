// Stand-in for the national NICS back office: its in-memory state (seeded from nics-data.json) and the
// wallet operations of INicsProxy computed on it. One instance serves every country of the data; the
// caller locks it around each call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Beldevia.Mercury.Common.Crypto;
using Beldevia.Mercury.Common.CustomsTerritories;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;
using Beldevia.Mercury.Common.Validators;
using static Beldevia.Mercury.Nics.NicsFault;
using Models = Beldevia.Mercury.Common.Models;
using TT = Beldevia.Mercury.Common.Services.DataContracts.TransactionType;

namespace Beldevia.Mercury.Nics;

public sealed class Account
{
    public string Country, PasswordHash, SmsCode;
    public Contact Contact;
    public bool PhoneValidated;
    /// <summary>Carnet id → held read-only (through a voucher).</summary>
    public Dictionary<long, bool> Holdings = new();
    /// <summary>Carnets of other countries the user told its own country about.</summary>
    public HashSet<(long CarnetId, string Country)> Others = new();
}

/// <summary>A device known to one country's NICS; Forwarded: bound through a forward signature.</summary>
public sealed class DeviceRecord
{
    public Device Device;
    public Account Account;
    public bool Forwarded;
}

public sealed class CarnetState
{
    public Carnet Carnet;
    public string Pin;
    public Contact IssuingOffice;
    public DateTime? ReturnDate;
    public byte[] MasterKey;
    public List<CarnetToken> Tokens = new();
    public List<Transaction> Transactions;
    public List<Travel> Travels;
    public List<(WalletAttachment Info, byte[] Data)> Files = new();
    public string Country => (Carnet.Origin?.Country ?? Carnet.CountryOrigin).ToUpperInvariant();
}

/// <summary>A voucher id of a country that downloads a carnet read-only; shares also name the code shared.</summary>
public sealed class Voucher
{
    public string Country, Id;
    public long CarnetId;
    public Guid? TravelId;
    public CarnetToken Token;
}

public sealed class NicsState
{
    public static readonly object Void = new();
    private const string OtherCountry = "ZZ";
    private const string PasswordRule = "The password must have at least 8 characters, with letters and digits.";

    private readonly NicsData _data;
    private readonly Dictionary<string, Country> _countries;
    private readonly List<Account> _accounts = new();
    private readonly Dictionary<string, DeviceRecord> _devices = new();
    private readonly Dictionary<long, CarnetState> _carnets = new();
    private readonly List<Voucher> _vouchers = new();
    private readonly List<(Account Account, string To)> _forwards = new();
    private readonly List<(string Token, string Code, Account Account)> _resets = new();
    private long _nextAttachmentId = 1;

    private readonly IPasswordValidator _passwords = new PasswordValidator();
    private readonly IEataTransactionCodeCrypto _crypto = new EataTransactionCodeCrypto();
    private readonly IEataCodeGenerator _codes = new EataCodeGenerator();
    private readonly ICustomsTerritoryUtilities _territories = new CustomsTerritoryUtilities();
    private readonly ICarnetNumberValidator _numbers = new CarnetNumberValidator();
    private readonly IEataArticleParser _articles = new EataArticleParser();

    public NicsState(NicsData data)
    {
        _data = data;
        _countries = data.Countries.ToDictionary(c => c.Id.ToUpperInvariant());
        foreach (var s in data.Carnets)
        {
            var c = new CarnetState
            {
                Carnet = s.Carnet, Pin = s.Pin, IssuingOffice = s.IssuingOffice, ReturnDate = s.ReturnDate,
                MasterKey = _crypto.GenerateMasterKey(), Travels = s.Travels, Transactions = s.Transactions
            };
            AddSlots(c, TT.Validation, 1);
            AddSlots(c, TT.Export, c.Carnet.ExportReimport);
            AddSlots(c, TT.ReImport, c.Carnet.ExportReimport);
            AddSlots(c, TT.Import, c.Carnet.ImportReexport);
            AddSlots(c, TT.ReExport, c.Carnet.ImportReexport);
            AddSlots(c, TT.TransitIn, c.Carnet.Transit);
            AddSlots(c, TT.TransitOut, c.Carnet.Transit);
            Issue(c, c.Tokens[0]);
            foreach (var t in c.Travels.SelectMany(Slots).Select(x => Token(c, x.Type, x.Index)).Where(t => t != null))
            {
                t.Reserved = true;
                Issue(c, t);
            }

            foreach (var t in c.Transactions.Select(x => Token(c, x.Type, x.Index)).Where(t => t != null))
            {
                (t.Used, t.Reserved) = (true, false);
                if (t.Code == null) Issue(c, t);
            }

            foreach (var a in s.Attachments)
            {
                c.Files.Add((new WalletAttachment {Id = a.Id, Type = a.Type, FileName = a.FileName, ContentType = a.ContentType, DisplayName = a.DisplayName}, a.Data));
                _nextAttachmentId = Math.Max(_nextAttachmentId, a.Id + 1);
            }

            _carnets[c.Carnet.Id] = c;
        }

        foreach (var s in data.Accounts)
        {
            s.Contact.UID ??= NewId();
            _accounts.Add(new Account
            {
                Country = s.Contact.Country.ToUpperInvariant(), Contact = s.Contact, PasswordHash = _passwords.HashPassword(s.Password),
                PhoneValidated = s.PhoneValidated, Holdings = s.Carnets.ToDictionary(id => id, _ => false)
            });
        }

        _vouchers.AddRange(data.Vouchers.Select(v => new Voucher {Country = v.Country.ToUpperInvariant(), Id = v.Id, CarnetId = v.CarnetId}));
    }

    public bool IsCountry(string country) => _countries.ContainsKey(country);

    private static string NewId() => Guid.NewGuid().ToString("N");
    private static bool Eq(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
    private static string Key(Call c, Device d) => c.Country + "|" + d.DeviceId;
    private static bool Now(DateTime from, DateTime? to, DateTime now) => from <= now && (to == null || to >= now);

    /// <summary>The error on a new e-mail of the country, or null.</summary>
    private ValidationError EmailError(string country, string e)
    {
        var at = (e = e?.Trim() ?? "").IndexOf('@');
        if (e.Length == 0) return E("Email", "The e-mail is required.");
        if (at <= 0 || e.IndexOf('.', at) <= at + 1 || e.EndsWith(".") || e.Contains(' ')) return E("Email", "The e-mail is not valid.");
        return FindAccount(country, e) != null ? E("Email", "This e-mail is already used by another account.") : null;
    }

    private static ValidationError PhoneError(string p)
        => string.IsNullOrWhiteSpace(p) ? E("Phone", "The phone number is required.")
            : p.Trim().TrimStart('+').Replace(" ", "").All(char.IsDigit) && p.Count(char.IsDigit) >= 6 ? null : E("Phone", "The phone number is not valid.");
    private static bool StrongPassword(string p) => p != null && p.Length >= 8 && p.Any(char.IsLetter) && p.Any(char.IsDigit);
    private static string NewSmsCode() => RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");

    /// <summary>The stand-in sends no SMS: it prints it.</summary>
    private static void SendSms(string phone, string code) => Console.WriteLine($"SMS to {phone}: {code}");

    private static void SendSms(Account a) => SendSms(a.Contact.Phone, a.SmsCode = NewSmsCode());

    private static Device DeviceOf(Call c)
    {
        var d = c.Arg<Device>("device");
        return string.IsNullOrWhiteSpace(d?.DeviceId) ? throw Invalid("DeviceId", "The device and its DeviceId are required.") : d;
    }

    private DeviceRecord Bind(Call c, Device d, Account a, bool forwarded = false)
        => _devices[Key(c, d)] = new DeviceRecord {Device = d, Account = a, Forwarded = forwarded};

    /// <summary>
    /// The user of the calling device. An unknown device sending a forward signature is bound to the
    /// user whose own country last asked for one for this country.
    /// </summary>
    private (Account Account, DeviceRecord Record) Caller(Call c, ForwardSignature forward = null)
    {
        var d = DeviceOf(c);
        if (_devices.TryGetValue(Key(c, d), out var rec) && rec.Account != null && _accounts.Contains(rec.Account))
            return (rec.Account, rec);
        var f = forward == null ? default : _forwards.LastOrDefault(x => x.To == c.Country && _accounts.Contains(x.Account));
        if (f.Account == null)
            throw Denied("This device is not bound to an account of this NICS.");
        _forwards.Remove(f);
        return (f.Account, Bind(c, d, f.Account, true));
    }

    private Account User(Call c) => Caller(c).Account;

    private Account FindAccount(string country, string email) => _accounts.FirstOrDefault(a => a.Country == country && Eq(a.Contact.Email, email));

    private static bool IsReadOnly(CarnetState c, bool heldReadOnly)
        => heldReadOnly || c.Carnet.Status is not (CarnetStatus.Activated or CarnetStatus.Issued) || c.Carnet.ExpirationDate < DateTime.UtcNow;

    /// <summary>A carnet of the route's country that the user holds (UnknownCarnet otherwise).</summary>
    private CarnetState Held(Call c, Account a, long carnetId, bool write = false)
    {
        if (!_carnets.TryGetValue(carnetId, out var cs) || cs.Country != c.Country || !a.Holdings.TryGetValue(carnetId, out var ro))
            throw NotFound(ErrorCode.UnknownCarnet, $"Carnet {carnetId} is not in this wallet.");
        return write && IsReadOnly(cs, ro) ? throw Conflict(ErrorCode.CarnetReadonly, "CarnetId", $"Carnet {cs.Carnet.Number} is read-only.") : cs;
    }

    private static void AddSlots(CarnetState c, TT type, int count)
    {
        var first = c.Tokens.Where(t => t.Type == type).Select(t => (int) t.Index).DefaultIfEmpty(0).Max() + 1;
        for (var i = first; i < first + count && i <= byte.MaxValue; i++)
            c.Tokens.Add(new CarnetToken {Type = type, Index = (byte) i});
    }

    private static CarnetToken Token(CarnetState c, TT type, byte index) => c.Tokens.FirstOrDefault(t => t.Type == type && t.Index == index);

    /// <summary>Makes the transaction code of a token with the Common library's crypto and code classes.</summary>
    private void Issue(CarnetState c, CarnetToken t)
    {
        _crypto.Generate(c.MasterKey, out var code, out var derivedKey, out var salt, out var version);
        _crypto.GenerateCancelation(out var cancelation, out var hash);
        var type = (Models.TransactionType) (int) t.Type;
        t.Code = _codes.GenerateCode(type, t.Index, false, code);
        t.Salt = Convert.ToBase64String(salt);
        t.DerivedKey = Convert.ToBase64String(derivedKey);
        t.Version = version;
        t.CancelationCode = _codes.GenerateCode(type, t.Index, true, cancelation);
        t.CancelationHashCode = Convert.ToBase64String(hash);
    }

    private static void Release(CarnetToken t)
    {
        t.Reserved = false;
        t.Code = t.Salt = t.DerivedKey = t.CancelationCode = t.CancelationHashCode = null;
    }

    /// <summary>The codes a travel uses, with the country each is used in.</summary>
    private static IEnumerable<(TT Type, byte Index, string Country)> Slots(Travel t)
    {
        if (t.FromType != null && t.FromIndex != null)
            yield return (t.FromType.Value, t.FromIndex.Value, t.From?.Country ?? t.FromCountry);
        foreach (var tr in t.Transits ?? Array.Empty<Transit>())
        {
            if (tr.InIndex > 0) yield return (TT.TransitIn, tr.InIndex, tr.Via?.Country ?? tr.ViaCountry);
            if (tr.OutIndex > 0) yield return (TT.TransitOut, tr.OutIndex, tr.Via?.Country ?? tr.ViaCountry);
        }

        if (t.ToType != null && t.ToIndex != null)
            yield return (t.ToType.Value, t.ToIndex.Value, t.To?.Country ?? t.ToCountry);
    }

    /// <summary>A travel or transit is read-only once one of its codes has been used at customs.</summary>
    private static void Refresh(CarnetState c)
    {
        bool Used(TT type, byte index) => Token(c, type, index)?.Used == true;
        foreach (var t in c.Travels)
        {
            foreach (var tr in t.Transits ?? Array.Empty<Transit>())
                tr.ReadOnly = Used(TT.TransitIn, tr.InIndex) || Used(TT.TransitOut, tr.OutIndex);
            t.ReadOnly = Slots(t).Any(s => Used(s.Type, s.Index));
        }
    }

    private static WalletCarnet View(CarnetState c, Account a, DeviceRecord rec)
    {
        Refresh(c);
        return new WalletCarnet
        {
            Carnet = c.Carnet, IssuingOffice = c.IssuingOffice, Tokens = c.Tokens.ToArray(), MasterKey = Convert.ToBase64String(c.MasterKey),
            Transactions = c.Transactions.ToArray(), Attachments = c.Files.Select(f => f.Info).ToArray(),
            ForwardSignature = rec.Forwarded ? new ForwardSignature() : null, ReturnDate = c.ReturnDate,
            IsReadOnly = IsReadOnly(c, a.Holdings[c.Carnet.Id]), Travels = c.Travels.ToArray()
        };
    }

    private IEnumerable<CustomsTerritoryElement> Elements()
        => from t in _data.CustomsTerritories
           from m in t.Members
           where _countries.ContainsKey(m.Country)
           let country = _countries[m.Country]
           select new CustomsTerritoryElement
           {
               Country = m.Country, CustomsTerritory = t.Code, Name = t.Type == CustomsTerritoryType.Mainland ? country.Name : $"{country.Name} ({t.Name})",
               CustomsTerritoryFrom = m.From, CustomsTerritoryTo = m.To, CountryInChainFrom = country.InChainFrom, CountryInChainUntil = country.InChainUntil
           };

    private static bool AllowedFor(CarnetState c, CountryCustomsTerritory p)
        => !(c.Carnet.AllowedCustomsTerritories?.Length > 0) || c.Carnet.AllowedCustomsTerritories.Any(x => Eq(x.Country, p.Country) && Eq(x.CustomsTerritory, p.CustomsTerritory));

    private string Territory(CarnetState c) => c.Carnet.Origin?.CustomsTerritory ?? DefaultTerritory(c.Country);

    private string DefaultTerritory(string country)
        => _data.CustomsTerritories.FirstOrDefault(t => t.Members.Any(m => Eq(m.Country, country) && m.Default))?.Code ?? country;

    public void RegisterWallet(Call c, Register r)
    {
        var d = DeviceOf(c);
        var errors = new List<ValidationError>();
        var contact = r?.Contact;
        if (contact == null)
            errors.Add(E("Contact", "The contact is required."));
        else
        {
            errors.Add(EmailError(c.Country, contact.Email));
            errors.Add(PhoneError(contact.Phone));
            if (!string.IsNullOrWhiteSpace(contact.Country) && !Eq(contact.Country, c.Country))
                errors.Add(E("Country", $"Accounts of {contact.Country} are registered by the NICS of {contact.Country}."));
        }

        if (!StrongPassword(r?.Password)) errors.Add(E("Password", PasswordRule));
        if (!_countries[c.Country].AllowRegistration) errors.Add(E("Country", $"The NICS of {c.Country} does not register wallets."));
        errors.RemoveAll(e => e == null);
        if (errors.Count > 0) throw Invalid(errors);

        (contact.UID, contact.Country, contact.Email, contact.Phone) = (NewId(), c.Country, contact.Email.Trim(), contact.Phone.Trim());
        var a = new Account {Country = c.Country, Contact = contact, PasswordHash = _passwords.HashPassword(r.Password)};
        _accounts.Add(a);
        Bind(c, d, a);
        Console.WriteLine($"Account {contact.Email} registered in {c.Country}");
        SendSms(a);
    }

    public LoginResult Login(Call c, string email, string password)
    {
        var d = DeviceOf(c);
        var a = FindAccount(c.Country, email);
        if (a == null || !_passwords.VerifyHashedPassword(a.PasswordHash, password ?? ""))
            throw Denied("Wrong e-mail or password.");
        Bind(c, d, a);
        return new LoginResult {Status = a.PhoneValidated ? LoginStatus.Ok : LoginStatus.NeedValidatePhone, Contact = a.Contact};
    }

    public bool ValidateSms(Call c, string code)
    {
        var a = User(c);
        if (a.SmsCode == null || code?.Trim() != a.SmsCode) return false;
        (a.PhoneValidated, a.SmsCode) = (true, null);
        return true;
    }

    public void ResendSms(Call c) => SendSms(User(c));

    public void ChangePhone(Call c, string newNumber)
    {
        var a = User(c);
        if (PhoneError(newNumber) is { } error) throw Invalid(new List<ValidationError> {error});
        (a.Contact.Phone, a.PhoneValidated) = (newNumber.Trim(), false);
        SendSms(a);
    }

    public bool CheckIfPhoneIsValidated(Call c) => User(c).PhoneValidated;

    public string ResetPasswordSmsRequest(Call c, string email)
    {
        var a = FindAccount(c.Country, email) ?? throw Denied("No account has this e-mail.");
        _resets.RemoveAll(r => r.Account == a);
        var reset = (Token: NewId(), Code: NewSmsCode(), Account: a);
        _resets.Add(reset);
        SendSms(a.Contact.Phone, reset.Code);
        return reset.Token;
    }

    public Contact ResetPasswordSmsResponse(Call c, string token, string code, string newPassword)
    {
        var d = DeviceOf(c);
        var reset = _resets.FirstOrDefault(r => r.Token == token && r.Account.Country == c.Country && _accounts.Contains(r.Account));
        if (reset.Account == null || reset.Code != code?.Trim()) throw Denied("Wrong token or code.");
        if (!StrongPassword(newPassword)) throw Invalid("Password", PasswordRule);
        _resets.Remove(reset);
        (reset.Account.PasswordHash, reset.Account.PhoneValidated) = (_passwords.HashPassword(newPassword), true);
        Bind(c, d, reset.Account);
        return reset.Account.Contact;
    }

    public void UpdateContact(Call c, Contact contact, string oldPassword, string newPassword)
    {
        var a = User(c);
        var changePassword = !string.IsNullOrEmpty(newPassword);
        if (changePassword && !_passwords.VerifyHashedPassword(a.PasswordHash, oldPassword ?? "")) throw Denied("The old password is wrong.");
        if (changePassword && !StrongPassword(newPassword)) throw Invalid("NewPassword", PasswordRule);
        var phoneChanged = contact != null && !string.IsNullOrWhiteSpace(contact.Phone) && contact.Phone.Trim() != a.Contact.Phone;
        if (contact != null)
        {
            var errors = new List<ValidationError>
            {
                string.IsNullOrWhiteSpace(contact.Email) || Eq(contact.Email, a.Contact.Email) ? null : EmailError(a.Country, contact.Email),
                phoneChanged ? PhoneError(contact.Phone) : null
            };
            errors.RemoveAll(e => e == null);
            if (errors.Count > 0) throw Invalid(errors);
            (contact.UID, contact.Country) = (a.Contact.UID, a.Contact.Country);
            contact.Email = string.IsNullOrWhiteSpace(contact.Email) ? a.Contact.Email : contact.Email.Trim();
            contact.Phone = string.IsNullOrWhiteSpace(contact.Phone) ? a.Contact.Phone : contact.Phone.Trim();
            a.Contact = contact;
        }

        if (changePassword) a.PasswordHash = _passwords.HashPassword(newPassword);
        if (!phoneChanged) return;
        a.PhoneValidated = false;
        SendSms(a);
    }

    public Contact GetContact(Call c) => User(c).Contact;

    /// <summary>Keeps the device's fields; an unknown device is recorded without an account.</summary>
    public void UpdateDevice(Call c)
    {
        var d = DeviceOf(c);
        if (_devices.TryGetValue(Key(c, d), out var rec)) rec.Device = d;
        else _devices[Key(c, d)] = new DeviceRecord {Device = d};
    }

    /// <summary>
    /// The NICS of another country (a device bound through a forward signature) only forgets the
    /// devices it bound: the account belongs to the NICS of its own country.
    /// </summary>
    public void DeleteAccount(Call c)
    {
        var a = User(c);
        if (a.Country != c.Country)
        {
            foreach (var key in _devices.Where(p => p.Value.Account == a && p.Key.StartsWith(c.Country + "|")).Select(p => p.Key).ToList())
                _devices.Remove(key);
            return;
        }

        _accounts.Remove(a);
        foreach (var key in _devices.Where(p => p.Value.Account == a).Select(p => p.Key).ToList())
            _devices.Remove(key);
        _forwards.RemoveAll(f => f.Account == a);
        _resets.RemoveAll(r => r.Account == a);
        Console.WriteLine($"Account {a.Contact.Email} deleted from {a.Country}");
    }

    public void LogJsException(Call c, string log)
    {
        var d = DeviceOf(c);
        Console.WriteLine($"JS exception from device {d.DeviceId} ({c.Country}): {log}");
    }

    public CountriesAndCustomsTerritories CountriesAndCustomsTerritories() => new() {Countries = _data.Countries, CustomsTerritories = Elements().ToList()};

    public ICollection<CustomsOfficeElement> GetCustoms(Call c)
    {
        DeviceOf(c);
        return _data.CustomsOffices;
    }

    /// <summary>Active news for holders in this country, in the device's language (else English).</summary>
    public ICollection<News> WalletNews(Call c)
    {
        var (_, rec) = Caller(c);
        var now = DateTime.UtcNow;
        var news = _data.News.Where(n => n.Countries == null || n.Countries.Any(x => Eq(x, c.Country))).Select(n => n.News)
            .Where(n => n.IsActivated && Now(n.PublicationDate, n.EndDate, now) && (n.Recipients?.Contains(ContentRecipient.Holder) ?? true)).ToList();
        var lang = DeviceOf(c).Lang ?? rec.Device.Lang ?? "EN";
        var inLang = news.Where(n => Eq(n.LanguageId, lang)).ToList();
        return (inLang.Count > 0 ? inLang : news.Where(n => Eq(n.LanguageId, "EN"))).OrderByDescending(n => n.Highlighted).ThenByDescending(n => n.PublicationDate).ToList();
    }

    /// <summary>Everything when the caller has no copy or an older one; empty lists when its copy is current.</summary>
    public WalletHelpInfos WalletHelp(Call c, DateTime? lastModificationDate)
    {
        DeviceOf(c);
        if (lastModificationDate == null || lastModificationDate.Value.ToUniversalTime() < _data.Help.LastModification.ToUniversalTime())
            return _data.Help.Infos;
        return new WalletHelpInfos {HelpFaqCategories = new List<WalletHelpFaqCategory>(), HelpFaqEntries = new List<WalletHelpFaqEntry>(), HelpFiles = new List<WalletHelpFile>(), HelpLinks = new List<WalletHelpLink>(), HelpVideos = new List<WalletHelpVideo>()};
    }

    public Apk GetAvailableApk(Call c)
    {
        var apk = _data.Apk?.Apk ?? throw NotFound(ErrorCode.UnknownError, "No APK is available.");
        return new Apk
        {
            Version = apk.Version, VersionCode = apk.VersionCode, ReleaseNotes = apk.ReleaseNotes, DisplayName = apk.DisplayName,
            File = apk.File ?? new File(), Url = $"{c.BaseUrl}/apk/{Uri.EscapeDataString(_data.Apk.FileName)}"
        };
    }

    public byte[] ApkFile(string name) => _data.Apk?.FileName == name ? _data.Apk.Data : null;

    public WalletCarnet DownloadCarnet(Call c, string carnetId, string pinCode, ForwardSignature forward)
    {
        var (a, rec) = Caller(c, forward);
        if (!_numbers.Parse(carnetId?.Trim(), out var id, out var number))
            throw NotFound(ErrorCode.UnknownCarnet, $"'{carnetId}' is not a carnet number.");
        var cs = _carnets.Values.FirstOrDefault(x => x.Country == c.Country && (id != null ? x.Carnet.Id == id : _numbers.Clean(x.Carnet.Number) == number))
                 ?? throw NotFound(ErrorCode.UnknownCarnet, $"Carnet {carnetId} is unknown to the NICS of {c.Country}.");
        if (cs.Pin != pinCode?.Trim()) throw Denied("Wrong carnet number or PIN.");
        a.Holdings[cs.Carnet.Id] = false;
        return View(cs, a, rec);
    }

    /// <summary>A carnet fetched through a voucher is held read-only.</summary>
    public WalletCarnet DownloadCarnetFromVoucher(Call c, string voucherCountryId, string voucherId, ForwardSignature forward)
    {
        var (a, rec) = Caller(c, forward);
        var v = _vouchers.FirstOrDefault(x => Eq(x.Country, voucherCountryId) && x.Id == voucherId?.Trim());
        if (v == null || !_carnets.TryGetValue(v.CarnetId, out var cs) || cs.Country != c.Country)
            throw NotFound(ErrorCode.UnknownCarnet, $"Voucher {voucherCountryId}/{voucherId} is unknown to the NICS of {c.Country}.");
        a.Holdings.TryAdd(cs.Carnet.Id, true);
        return View(cs, a, rec);
    }

    public WalletCarnet Refresh(Call c, long carnetId)
    {
        var (a, rec) = Caller(c);
        return View(Held(c, a, carnetId), a, rec);
    }

    public void DeleteCarnet(Call c, long carnetId)
    {
        var a = User(c);
        Held(c, a, carnetId);
        a.Holdings.Remove(carnetId);
    }

    public IList<SmartphoneUserCarnets> GetSmartphoneUserCarnets(Call c)
    {
        var a = User(c);
        return a.Holdings.Keys.Where(id => _carnets[id].Country == c.Country).Select(id => (id, c.Country)).Concat(a.Others)
            .Distinct().Select(x => new SmartphoneUserCarnets {CarnetId = x.Item1, Country = x.Item2}).ToList();
    }

    public byte[] DownloadAttachment(Call c, long carnetId, long attachmentId)
    {
        var cs = Held(c, User(c), carnetId);
        return cs.Files.FirstOrDefault(f => f.Info.Id == attachmentId).Data
               ?? throw Invalid("AttachmentId", $"Carnet {cs.Carnet.Number} has no attachment {attachmentId}.");
    }

    private string OtherCountryOf(Call c, string country, string property)
    {
        var other = country?.Trim().ToUpperInvariant();
        return other == null || !_countries.ContainsKey(other) || other == c.Country ? throw Invalid(property, $"'{country}' is not another country of the chain.") : other;
    }

    /// <summary>ForwardSignature has no members: the signature is the bookkeeping of who asked for which country.</summary>
    public ForwardSignature AskOtherCountry(Call c, string otherCountry)
    {
        var a = User(c);
        _forwards.Add((a, OtherCountryOf(c, otherCountry, "OtherCountry")));
        return new ForwardSignature();
    }

    public void FromOtherCountry(Call c, ForwardSignature forward) => Caller(c, forward ?? throw Denied("A forward signature is required."));

    public void AddOtherCountryCarnet(Call c, long carnetId, string country)
    {
        var a = User(c);
        var other = OtherCountryOf(c, country, "Country");
        if (!_carnets.TryGetValue(carnetId, out var cs) || cs.Country != other || !a.Holdings.ContainsKey(carnetId))
            throw NotFound(ErrorCode.UnknownCarnet, $"Carnet {carnetId} of {other} is not held by this user.");
        a.Others.Add((carnetId, other));
    }

    public void RemoveOtherCountryCarnet(Call c, long carnetId, string country)
    {
        if (!User(c).Others.Remove((carnetId, country?.Trim().ToUpperInvariant())))
            throw NotFound(ErrorCode.UnknownCarnet, $"Carnet {carnetId} of {country} is not recorded for this user.");
    }

    public PrepareTravelInfos PrepareTravel(Call c, long carnetId)
    {
        var cs = Held(c, User(c), carnetId);
        var now = DateTime.UtcNow;
        var domestic = new List<CustomsTerritoryElement>();
        var foreign = new List<CustomsTerritoryElement>();
        foreach (var e in Elements().Where(e => Now(e.CustomsTerritoryFrom, e.CustomsTerritoryTo, now) && Now(e.CountryInChainFrom, e.CountryInChainUntil, now) && AllowedFor(cs, e)))
        {
            _territories.LoadInfos(_data.CustomsTerritories, e.Country, Territory(cs), e.CustomsTerritory, now, out var allowed, out var isDomestic);
            if (allowed) (isDomestic ? domestic : foreign).Add(e);
        }

        Country[] CountriesOf(List<CustomsTerritoryElement> list) => list.Select(e => _countries[e.Country]).Distinct().ToArray();
        return new PrepareTravelInfos
        {
            DomesticCustomsTerritories = domestic.ToArray(), ForeignCustomsTerritories = foreign.ToArray(),
            DomesticCountries = CountriesOf(domestic), ForeignCountries = CountriesOf(foreign)
        };
    }

    /// <summary>
    /// Checks one end of a travel. domestic: true inside the carnet's customs territory, false in a
    /// foreign one, null for the place outside the chain (ZZ).
    /// </summary>
    private CountryCustomsTerritory Place(CarnetState cs, CountryCustomsTerritory p, string property, List<ValidationError> errors, DateTime now, out bool? domestic)
    {
        domestic = null;
        if (string.IsNullOrWhiteSpace(p?.Country))
        {
            errors.Add(E(property, "A country is required."));
            return null;
        }

        var country = p.Country.Trim().ToUpperInvariant();
        var r = new CountryCustomsTerritory {Country = country, CustomsTerritory = string.IsNullOrWhiteSpace(p.CustomsTerritory) ? DefaultTerritory(country) : p.CustomsTerritory.Trim().ToUpperInvariant()};
        string error = null;
        var isDomestic = false;
        if (country == OtherCountry)
            error = cs.Carnet.AllowUseOutOfChain ? null : $"Carnet {cs.Carnet.Number} cannot be used outside the chain.";
        else
        {
            _territories.LoadInfos(_data.CustomsTerritories, country, Territory(cs), r.CustomsTerritory, now, out var allowed, out isDomestic);
            if (!allowed || !_countries.TryGetValue(country, out var known) || !Now(known.InChainFrom, known.InChainUntil, now))
                error = $"{country} in {r.CustomsTerritory} is not a customs territory of the chain.";
            else if (!AllowedFor(cs, r))
                error = $"Carnet {cs.Carnet.Number} is not valid for {country} in {r.CustomsTerritory}.";
        }

        if (error != null)
        {
            errors.Add(E(property, error));
            return null;
        }

        domestic = country == OtherCountry ? null : isDomestic;
        return r;
    }

    /// <summary>Article lists must parse against the general list; goods imported for good or processed abroad must be declared, not both.</summary>
    private void CheckGoods(CarnetState cs, Travel t, List<ValidationError> errors)
    {
        var max = cs.Carnet.GeneralList?.Length > 0 ? cs.Carnet.GeneralList.Max(i => i.Position) : int.MaxValue;

        HashSet<int> Parse(string text, string property)
        {
            if (string.IsNullOrWhiteSpace(text)) return new HashSet<int>();
            try
            {
                if (_articles.TryParse(text.Replace(" ", ""), out var values, max)) return values.ToHashSet();
            }
            catch (OverflowException)
            {
            }

            errors.Add(E(property, $"'{text}' is not a list of articles of the general list (1 to {max})."));
            return null;
        }

        var declared = Parse(t.DeclaredGoods, "DeclaredGoods");
        var definitive = Parse(t.DefinitiveImportationGoods, "DefinitiveImportationGoods");
        var abroad = Parse(t.UndergoneProcesAbroadGoods, "UndergoneProcesAbroadGoods");
        if (definitive != null && abroad != null && definitive.Overlaps(abroad))
            errors.Add(E("DefinitiveImportationGoods", "An article cannot be both imported for good and processed abroad."));
        else if (declared != null && definitive != null && !definitive.IsSubsetOf(declared))
            errors.Add(E("DefinitiveImportationGoods", "Articles imported for good must be declared."));
        if (declared != null && abroad != null && !abroad.IsSubsetOf(declared))
            errors.Add(E("UndergoneProcesAbroadGoods", "Articles processed abroad must be declared."));
    }

    /// <summary>
    /// Stores a new or edited travel and reserves its codes: leaving home takes an Export code, leaving
    /// abroad a ReExport one, arriving home a ReImport one, arriving abroad an Import one, each transit a
    /// TransitIn and a TransitOut one. An edit keeps the codes it already had where it can.
    /// </summary>
    public UpdateTravel UpdateTravel(Call c, Travel t)
    {
        var a = User(c);
        if (t == null) throw Invalid("Travel", "The travel is required.");
        if (!_carnets.TryGetValue(t.CarnetId, out var cs) || cs.Country != c.Country || !a.Holdings.TryGetValue(t.CarnetId, out var heldReadOnly))
            throw Invalid("CarnetId", $"Carnet {t.CarnetId} is not in this wallet.");
        if (IsReadOnly(cs, heldReadOnly)) throw Invalid("CarnetId", $"Carnet {cs.Carnet.Number} is read-only.");
        Refresh(cs);
        var old = cs.Travels.FirstOrDefault(x => x.Id == t.Id && t.Id != Guid.Empty);
        if (old?.ReadOnly == true) throw Conflict(ErrorCode.TravelReadonly, "Id", $"Travel {old.Number} has codes used at customs and is read-only.");

        var errors = new List<ValidationError>();
        var now = DateTime.UtcNow;
        var from = Place(cs, t.From, "From", errors, now, out var fromDomestic);
        var to = Place(cs, t.To, "To", errors, now, out var toDomestic);
        var transits = (t.Transits ?? Array.Empty<Transit>()).Select(x =>
        {
            var via = Place(cs, x.Via, "Transits", errors, now, out var viaDomestic);
            if (via != null && viaDomestic != false)
                errors.Add(E("Transits", $"A transit must cross a foreign customs territory, not {via.Country} in {via.CustomsTerritory}."));
            return new Transit {Via = via, ViaCountry = via?.Country, ViaLocation = x.ViaLocation, Transport = x.Transport};
        }).ToArray();
        if (from != null && to != null)
        {
            if (Eq(from.Country, to.Country) && Eq(from.CustomsTerritory, to.CustomsTerritory))
                errors.Add(E("To", "The travel must leave its customs territory: From and To are the same."));
            else if (fromDomestic == true && toDomestic == true)
                errors.Add(E("To", "A travel inside the carnet's own customs territory needs no carnet."));
            else if (fromDomestic == null && toDomestic == null)
                errors.Add(E("To", "A travel cannot both start and end outside the chain."));
        }

        CheckGoods(cs, t, errors);
        if (errors.Count > 0) throw Invalid(errors);

        TT? fromType = fromDomestic == null ? null : fromDomestic.Value ? TT.Export : TT.ReExport;
        TT? toType = toDomestic == null ? null : toDomestic.Value ? TT.ReImport : TT.Import;
        var previous = old == null ? new List<CarnetToken>() : Slots(old).Select(s => Token(cs, s.Type, s.Index)).Where(x => x != null).ToList();
        previous.ForEach(x => x.Reserved = false);
        var taken = new List<CarnetToken>();

        CarnetToken Take(TT? type, byte? prefer, string property)
        {
            if (type == null) return null;
            var token = cs.Tokens.Where(x => x.Type == type && !x.Used && !x.Reserved).OrderBy(x => x.Index == prefer ? 0 : 1).ThenBy(x => x.Index).FirstOrDefault();
            if (token == null)
            {
                errors.Add(E(property, $"Carnet {cs.Carnet.Number} has no {type} code left."));
                return null;
            }

            token.Reserved = true;
            taken.Add(token);
            return token;
        }

        var fromToken = Take(fromType, old?.FromType == fromType ? old?.FromIndex : null, "From");
        for (var i = 0; i < transits.Length; i++)
        {
            var before = i < (old?.Transits?.Length ?? 0) ? old.Transits[i] : null;
            transits[i].InIndex = Take(TT.TransitIn, before?.InIndex, "Transits")?.Index ?? 0;
            transits[i].OutIndex = Take(TT.TransitOut, before?.OutIndex, "Transits")?.Index ?? 0;
        }

        var toToken = Take(toType, old?.ToType == toType ? old?.ToIndex : null, "To");
        if (errors.Count > 0)
        {
            taken.ForEach(x => x.Reserved = false);
            previous.ForEach(x => x.Reserved = true);
            throw Invalid(errors);
        }

        previous.Except(taken).ToList().ForEach(Release);
        taken.Where(x => x.Code == null).ToList().ForEach(x => Issue(cs, x));

        var s = old ?? new Travel {Id = t.Id == Guid.Empty ? Guid.NewGuid() : t.Id, CarnetId = cs.Carnet.Id};
        (s.Name, s.IntendedUsedAt, s.MeanOfTransport, s.PackagingDetails, s.Remarks, s.DocumentsPresented) = (t.Name, t.IntendedUsedAt, t.MeanOfTransport, t.PackagingDetails, t.Remarks, t.DocumentsPresented);
        (s.DeclaredGoods, s.DefinitiveImportationGoods, s.UndergoneProcesAbroadGoods) = (t.DeclaredGoods, t.DefinitiveImportationGoods, t.UndergoneProcesAbroadGoods);
        (s.From, s.To, s.FromCountry, s.ToCountry, s.Transits) = (from, to, from.Country, to.Country, transits);
        (s.FromType, s.FromIndex, s.ToType, s.ToIndex) = (fromType, fromToken?.Index, toType, toToken?.Index);
        var slots = Slots(s).Select(x => (x.Type, x.Index)).ToList();
        s.PreDeclarations = (s.PreDeclarations ?? Array.Empty<PreDeclaration>()).Where(p => slots.Contains((p.Type, p.Index))).ToArray();
        if (old == null) cs.Travels.Add(s);
        Renumber(cs);
        Refresh(cs);
        return new UpdateTravel {Travel = s, Tokens = cs.Tokens.ToArray()};
    }

    private static void Renumber(CarnetState cs)
    {
        for (var i = 0; i < cs.Travels.Count; i++) cs.Travels[i].Number = i + 1;
    }

    public WalletCarnet RemoveTravel(Call c, long carnetId, Guid travelId)
    {
        var (a, rec) = Caller(c);
        var cs = Held(c, a, carnetId, true);
        var travel = cs.Travels.FirstOrDefault(t => t.Id == travelId) ?? throw NotFound(ErrorCode.UnknownTravel, $"Carnet {cs.Carnet.Number} has no travel {travelId}.");
        Refresh(cs);
        if (travel.ReadOnly) throw Conflict(ErrorCode.TravelReadonly, "Id", $"Travel {travel.Number} has codes used at customs and is read-only.");
        foreach (var s in Slots(travel)) Release(Token(cs, s.Type, s.Index));
        cs.Travels.Remove(travel);
        _vouchers.RemoveAll(v => v.TravelId == travelId);
        Renumber(cs);
        return View(cs, a, rec);
    }

    /// <summary>A new voucher id per request (the Common library's share code), whose link is a page of this stand-in.</summary>
    public ShareVoucherResult ShareVoucherFromWallet(Call c, ShareVoucherRequest request)
    {
        var a = User(c);
        if (request == null) throw Invalid("Request", "The request is required.");
        var cs = Held(c, a, request.CarnetId);
        var travel = cs.Travels.FirstOrDefault(t => t.Id == request.TravelId) ?? throw NotFound(ErrorCode.UnknownTravel, $"Carnet {cs.Carnet.Number} has no travel {request.TravelId}.");
        var transit = request.TransitIndex is byte i && i < (travel.Transits?.Length ?? 0) ? travel.Transits[i] : null;
        var token = request.CodeType switch
        {
            ShareVoucherCodeType.Validation => Token(cs, TT.Validation, 1),
            ShareVoucherCodeType.TravelFrom when travel.FromType != null => Token(cs, travel.FromType.Value, travel.FromIndex ?? 0),
            ShareVoucherCodeType.TravelTo when travel.ToType != null => Token(cs, travel.ToType.Value, travel.ToIndex ?? 0),
            ShareVoucherCodeType.TransitIn when transit != null => Token(cs, TT.TransitIn, transit.InIndex),
            ShareVoucherCodeType.TransitOut when transit != null => Token(cs, TT.TransitOut, transit.OutIndex),
            _ => null
        };
        if (token == null)
            throw Invalid(request.CodeType is ShareVoucherCodeType.TransitIn or ShareVoucherCodeType.TransitOut ? "TransitIndex" : "CodeType",
                $"Travel {travel.Number} has no {request.CodeType} code{(request.TransitIndex != null ? $" for transit {request.TransitIndex}" : "")}.");
        var id = _crypto.GenerateCarnetCodeShare(12);
        _vouchers.Add(new Voucher {Country = c.Country, Id = id, CarnetId = cs.Carnet.Id, TravelId = travel.Id, Token = token});
        return new ShareVoucherResult {Token = id, Url = $"{c.BaseUrl}/voucher/{c.Country}/{id}"};
    }

    /// <summary>The page a shared link opens: what it shares, and the wallet link that downloads it.</summary>
    public string VoucherPage(string country, string id)
    {
        var v = _vouchers.FirstOrDefault(x => Eq(x.Country, country) && x.Id == id);
        if (v == null || !_carnets.TryGetValue(v.CarnetId, out var cs)) return null;
        var travel = cs.Travels.FirstOrDefault(t => t.Id == v.TravelId);
        var what = v.Token == null ? "the carnet" : $"the {v.Token.Type} code {v.Token.Index}{(travel == null ? "" : $" of travel {travel.Number} ({travel.Name})")}";
        return $"Shared by the NICS of {v.Country}: {what} of carnet {cs.Carnet.Number}.\nOpen it in the wallet: voucher/{v.Country}/{v.Id}\n";
    }

    /// <summary>Goes to the travel that uses the pre-declared code; the customs office must be where that code is used.</summary>
    public UpdatePreDeclaration UpdatePreDeclaration(Call c, PreDeclaration p)
    {
        var a = User(c);
        if (p == null) throw Invalid("PreDeclaration", "The pre-declaration is required.");
        var cs = Held(c, a, p.CarnetId, true);
        Refresh(cs);
        var travel = cs.Travels.FirstOrDefault(t => Slots(t).Any(s => s.Type == p.Type && s.Index == p.Index));
        if (travel?.ReadOnly == true) throw Conflict(ErrorCode.TravelReadonly, "Index", $"Travel {travel.Number} is read-only.");
        var errors = new List<ValidationError>();
        if (travel == null) errors.Add(E("Index", $"No travel of carnet {cs.Carnet.Number} uses the {p.Type} code {p.Index}."));
        var office = _data.CustomsOffices.FirstOrDefault(o => Eq(o.Code, p.CustomsOfficeCode));
        var place = travel == null ? null : Slots(travel).First(s => s.Type == p.Type && s.Index == p.Index).Country;
        if (office == null) errors.Add(E("CustomsOfficeCode", $"'{p.CustomsOfficeCode}' is not a known customs office."));
        else if (place != null && !Eq(office.CountryId, place))
            errors.Add(E("CustomsOfficeCode", $"The customs office {office.Code} is in {office.CountryId}, the {p.Type} code is used in {place}."));
        if (!string.IsNullOrWhiteSpace(p.RepresentativeCountryId) && !_countries.ContainsKey(p.RepresentativeCountryId.Trim().ToUpperInvariant()))
            errors.Add(E("RepresentativeCountryId", $"'{p.RepresentativeCountryId}' is not a known country."));
        if (p.ArrivalDate == default) errors.Add(E("ArrivalDate", "The arrival date is required."));
        foreach (var id in (p.AttachmentIds ?? Array.Empty<long>()).Where(id => cs.Files.All(f => f.Info.Id != id)))
            errors.Add(E("AttachmentIds", $"Carnet {cs.Carnet.Number} has no attachment {id}."));
        if (errors.Count > 0) throw Invalid(errors);

        if (p.Id == Guid.Empty) p.Id = Guid.NewGuid();
        (p.CustomsOfficeCode, p.Status) = (office.Code, PreDeclarationStatus.Sent);
        foreach (var t in cs.Travels.Where(t => t != travel && t.PreDeclarations != null))
            t.PreDeclarations = t.PreDeclarations.Where(x => x.Id != p.Id).ToArray();
        var list = (travel.PreDeclarations ?? Array.Empty<PreDeclaration>()).ToList();
        var at = list.FindIndex(x => x.Id == p.Id);
        if (at >= 0) list[at] = p;
        else list.Add(p);
        travel.PreDeclarations = list.ToArray();
        return new UpdatePreDeclaration {PreDeclaration = p};
    }

    public void DeletePreDeclaration(Call c, long carnetId, Guid preDeclarationId)
    {
        var cs = Held(c, User(c), carnetId, true);
        Refresh(cs);
        var travel = cs.Travels.FirstOrDefault(t => t.PreDeclarations?.Any(p => p.Id == preDeclarationId) == true)
                     ?? throw NotFound(ErrorCode.UnknownPreDeclaration, $"Carnet {cs.Carnet.Number} has no pre-declaration {preDeclarationId}.");
        if (travel.ReadOnly) throw Conflict(ErrorCode.TravelReadonly, "PreDeclarationId", $"Travel {travel.Number} is read-only.");
        travel.PreDeclarations = travel.PreDeclarations.Where(p => p.Id != preDeclarationId).ToArray();
    }

    /// <summary>Only PDFs: content type application/pdf and content starting with %PDF-.</summary>
    public WalletAttachment UploadPreDeclarationFile(Call c, long carnetId)
    {
        var cs = Held(c, User(c), carnetId, true);
        var data = c.FileData ?? Array.Empty<byte>();
        if (!Eq(c.FileContentType?.Split(';')[0], "application/pdf") || data.Length < 5 || System.Text.Encoding.ASCII.GetString(data, 0, 5) != "%PDF-")
            throw new NicsFault(ErrorCode.InvalidPdf, 400, "Only PDF documents are accepted.");
        var name = System.IO.Path.GetFileName(string.IsNullOrWhiteSpace(c.FileName) ? "document.pdf" : c.FileName.Trim('"'));
        var info = new WalletAttachment
        {
            Id = _nextAttachmentId++, Type = WalletAttachmentType.PreDeclarationDocument, FileName = name, ContentType = "application/pdf",
            DisplayName = System.IO.Path.GetFileNameWithoutExtension(name)
        };
        cs.Files.Add((info, data));
        return info;
    }

}
