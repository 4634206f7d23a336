using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Beldevia.Mercury.Common;
using Beldevia.Mercury.Common.Services;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;
using Beldevia.Mercury.Common.Validators;
using Beldevia.Mercury.Wallet.Api;
using Beldevia.Mercury.Wallet.Code;
using Beldevia.Mercury.Wallet.Files;
using Beldevia.Mercury.Wallet.Impl;
using Beldevia.Mercury.Wallet.JavascriptInterface;
using Beldevia.Mercury.Wallet.Models;
namespace Beldevia.Mercury.Wallet
{
    internal partial class AppImplementation : IApp, ISharedObject, JavascriptInterface.IJsApp, IJsObject
    {
        private const int StatusFirstLogin = 1;
        private const int StatusLogin = 2;
        private const int StatusWall = 3;
        private const int StatusLoading = 4;
        private const int StatusValidatePhone = 5;

        private volatile bool _initing;
        private bool _firstSync;
        private bool _countryDownloading;

        private readonly INanoDept _nanoDept;
        private readonly NicsProxyClient _nicsProxyClient;

        private SymetricalKey _masterKey;
        private WalletSettings _settings;

        public IAppDelegate AppDelegate { private get; set; }

        private Device Device => _settings?.Device ?? new Device();
        private string CountryId => _settings?.CountryId;
        private string Lang => _settings?.Device?.Lang ?? DefaultLang;

        private const string DefaultLang = "EN";
        private const string AutoLoginPinCode = "0000";

        public bool CheckApkEnabled { get; } = false;
        
        private int _status = StatusLoading;

        public AppImplementation()
        {
            _nanoDept = NanoDept.Instance;
            _nanoDept.Register<IFileAccess, GenericFileAccess>();
            _nanoDept.Register<IWalletCrypto, WalletCrypto>();
            _nanoDept.Register<IEnvironmentLoader, WalletEnvironmentLoader>();
            _nanoDept.Register<NicsProxyClient, NicsProxyClient>();
            _masterKey = null;
            _nicsProxyClient = _nanoDept.Resolve<NicsProxyClient>();

            _initing = true;
            ThreadPool.QueueUserWorkItem(Init);
        }

        private static Files.IFile<CountriesAndCustomsTerritories> CountriesAndCustomsTerritories
            => FileFactory.Create<CountriesAndCustomsTerritories>(RootFolderType.Durable, "CountriesAndCustomsTerritories.json");

        private static Files.IFile<WalletSettings> SettingsStorage
            => FileFactory.Create<WalletSettings>(RootFolderType.Durable, "settings.json");

        private static Files.IFile<Contact> ContactStorage
            => FileFactory.Create<Contact>(RootFolderType.Durable, "register.json");

        private static Files.IFile<PinStorage> PinStorage
            => FileFactory.Create<PinStorage>(RootFolderType.Durable, "pin.json");

        private static Files.IFile<CustomsOfficesStorage> CustomsOfficesStorage
            => FileFactory.Create<CustomsOfficesStorage>(RootFolderType.Durable, "CustomsOffices.json");

        private static Files.IFile<ICollection<WalletNews>> NewsStorage
            => FileFactory.Create<ICollection<WalletNews>>(RootFolderType.Durable, "news.json");

        private static Files.IFile<WalletHelpInfos> HelpStorage
            => FileFactory.Create<WalletHelpInfos>(RootFolderType.Durable, "help.json");

        private static Files.IFile<ICollection<CarnetList>> CarnetListFile
            => FileFactory.Create<ICollection<CarnetList>>(RootFolderType.Durable, "carnetList.json");
        
        private void SetLogin(bool loggedIn, bool isFirstLogin)
        {
            App.IsLoggedIn = loggedIn;

            if (!loggedIn)
            {
                return;
            }
            
            _firstSync = isFirstLogin;
            PlanTask(GetContactAsync);
            PlanTask(DownloadNewsAndHelp);
            PlanTask(RefreshCarnetsToUpdateAsync);
            PlanTask(DownloadVouchersAsync);
            if (CheckApkEnabled)
            {
                PlanTask(CheckLatestApk);
            }
        }

        private void Init(object state)
        {
            try
            {
                _initing = true;
                int wantedStatus;

                var pinStorage = PinStorage.Read();

                SetLogin(false, false);

                if (pinStorage != null)
                {
                    _settings = SettingsStorage.Read() ?? new WalletSettings {NeedUpdate = true};
                    if (_settings.Device == null)
                    {
                        _settings.Device = new Device
                                           {
                                               PushNotification = true,
                                               Lang = DefaultLang
                                           };
                    }

                    if (_settings.Device.Lang == null)
                    {
                        _settings.Device.Lang = DefaultLang;
                    }

                    wantedStatus = pinStorage.Status;
                    // A stored status of StatusWall is never restored as is: the user must pass
                    // the PIN check again, so the screen starts at StatusLogin. A status of zero
                    // or below (an unset or older value) is treated the same way. Other stored
                    // values stay in wantedStatus and are applied at the end of Init.
                    if (wantedStatus == StatusWall || wantedStatus <= 0)
                    {
                        wantedStatus = StatusLogin;
                    }

                    // Auto-login stores the PIN hash and master key under the fixed
                    // AutoLoginPinCode, so checking that code unlocks the key without user input.
                    // On success CheckPin has already set _status to StatusWall. Setting
                    // wantedStatus to StatusWall keeps the final assignment from overwriting it.
                    if (pinStorage.AutoLogin && CheckPin(pinStorage, AutoLoginPinCode))
                    {
                        wantedStatus = StatusWall;
                        SetLogin(true, false);
                    }
                }
                else
                {
                    wantedStatus = StatusFirstLogin;
                    _settings = new WalletSettings
                                {
                                    Device = new Device
                                             {
                                                 DeviceId = Guid.NewGuid().ToString("D"),
                                                 PushNotification = true,
                                                 Lang = DefaultLang
                                             }
                                };
                }

                SettingsStorage.Write(_settings);
                // Device settings are pushed only for a user who has already passed login. During
                // first login, the PIN screen or loading, UpdateSettings would return early
                // anyway, because App.IsLoggedIn is still false.
                if (_settings.NeedUpdate && wantedStatus != StatusFirstLogin && wantedStatus != StatusLogin && wantedStatus != StatusLoading)
                {
                    PlanTask(UpdateSettings);
                }
                PlanTask(DownloadCountries);

                // Enum.Parse is case-sensitive, so Lang must match a Language member name exactly.
                // Lang falls back to the upper-case DefaultLang. A stored value that matches no
                // member throws, and the catch below records the error.
                Dict.Current = (Language)Enum.Parse(typeof(Language), Lang);
                // _status is set last, so a caller polling Init() never sees a partial status
                // while _initing is true.
                _status = wantedStatus;
            }
            catch (Exception ex)
            {
                // A failure leaves _status at its previous value (StatusLoading on first start).
                // Init() then queues another attempt on its next call.
                SaveException(ex);
            }
            finally
            {
                _initing = false;
            }
        }

        public InitResponse Init()
        {
            // Init is queued again only when no run is active and the previous run never reached a
            // final status. Example: a crash before _status was assigned leaves StatusLoading, so
            // the next call retries.
            if (!_initing && _status == StatusLoading)
            {
                _initing = true;
                ThreadPool.QueueUserWorkItem(Init);
            }

            // This blocks the calling pool thread in 100 ms steps until the background Init
            // finishes. The reply therefore always carries the status that Init settled on.
            while (_initing)
            {
                Thread.Sleep(100);
            }

            // Lang is upper-case for the enum parse, but the interface receives it in lower case,
            // e.g. "EN" becomes "en".
            return new InitResponse { Status = _status, Lang = Lang.ToLower() };
        }

        private async Task DownloadCountries()
        {
            // The flag stops a second concurrent download from Init and other triggers. It is a
            // plain bool, not a lock, so two threads checking it at the same moment can both pass.
            if (_countryDownloading)
            {
                return;
            }

            _countryDownloading = true;

            try
            {
                // With no country chosen yet, any back-office endpoint in LoopCountries is tried.
                // Each one is given a random sort key, so load is spread across endpoints.
                if (string.IsNullOrEmpty(CountryId))
                {
                    Random rnd = new Random();
                    List<string> countries = LoopCountries.Select(c => new {Id = c, Random = rnd.Next()})
                                                          .OrderBy(c => c.Random).Select(c => c.Id).ToList();
                    // Each country is tried up to three times, cycling through the shuffled list.
                    // Example: 4 countries give 12 attempts in the order a,b,c,d,a,b,c,d,... The
                    // loop stops at the first success.
                    for (int i = 0; i < 3 * countries.Count; i++)
                    {
                        string countryId = countries[i % countries.Count];
                        // No device is sent for these probes, because the user has no country yet.
                        if (await DownloadCountries(countryId, null))
                        {
                            return;
                        }
                    }
                }
                else
                {
                    await DownloadCountries(CountryId, Device);
                }
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }
            finally
            {
                _countryDownloading = false;
            }
        }

        private async Task<bool> DownloadCountries(string countryId, Device device)
        {
            try
            {
                // A null result counts as a failure, so the caller moves on to the next country
                // instead of writing an empty file.
                CountriesAndCustomsTerritories result = await _nicsProxyClient.CountriesAndCustomsTerritories(countryId, device);
                if (result == null)
                {
                    throw new InvalidOperationException("No result");
                }

                CountriesAndCustomsTerritories.Write(result);
                return true;
            }
            catch (Exception ex)
            {
                SaveException(ex);
                return false;
            }
        }

        public void CanGoBack(bool value)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Each call runs on the thread pool and answers later through InvokeReply with the same
        /// id. The interface must match replies by id, not by order. A call that throws is logged
        /// and gets an empty reply, so the page does not wait on that id for ever.
        /// </summary>
        public void Call(int id, string method, string data)
        {
            PlanTask(async () =>
            {
                try
                {
                    await DoCall(id, method, data);
                }
                catch
                {
                    InvokeReply(id);
                    throw;
                }
            });
        }

        private async Task DoCall(int id, string method, string data)
        {
            // Method names are the contract with the web interface. Other names go to the IJsApp
            // dispatcher, which gives an empty reply to a name it does not know.
            switch (method)
            {
                case "dictLanguages":
                    {
                        InvokeReply(id, Dict.Languages);
                        break;
                    }
                case "dict":
                    {
                        Dictionary<string, string> dictData = Dict.GetDict(data);
                        InvokeReply(id, dictData);
                        break;
                    }
                case "dictAdd":
                    {
                        Dictionary<string, string> words = JsonConvert.DeserializeObject<Dictionary<string, string>>(data);
                        Dict.AddWords(words);
                        InvokeReply(id);
                        break;
                    }
                case "saveExceptions":
                    {
                        string[] exceptions = JsonConvert.DeserializeObject<string[]>(data);
                        foreach (string log in exceptions)
                        {
                            // Logs are sent one at a time, in order. If one send throws, the rest
                            // are skipped and the reply is empty.
                            await _nicsProxyClient.LogJsExceptionAsync(log, Device);
                        }
                        InvokeReply(id);
                        break;
                    }
                case "init":
                    {
                        InvokeReply(id,Init());
                        break;
                    }
                case "login":
                    {
                        LoginArguments model = JsonConvert.DeserializeObject<LoginArguments>(data);
                        // Login is synchronous. It returns false unless the app is in StatusLogin
                        // or already in StatusWall.
                        InvokeReply(id, Login(model.PinCode));
                        break;
                    }
                case "firstLogin":
                    {
                        FirstLoginArguments model = JsonConvert.DeserializeObject<FirstLoginArguments>(data);
                        InvokeReply(id, await FirstLogin(model));
                        break;
                    }
                case "register":
                    {
                        RegisterArguments model = JsonConvert.DeserializeObject<RegisterArguments>(data);
                        InvokeReply(id,await Register(model));
                        break;
                    }
                case "contact":
                    {
                        InvokeReply(id,Contact());
                        break;
                    }
                case "validateSms":
                    {
                        ValidateSms model = JsonConvert.DeserializeObject<ValidateSms>(data);
                        InvokeReply(id, await ValidateSms(model.ValidationCode));
                        break;
                    }
                case "resendSms":
                    {
                        await ResendSms();
                        InvokeReply(id);
                        break;
                    }
                case "changePhone":
                    {
                        ChangePhone model = JsonConvert.DeserializeObject<ChangePhone>(data);
                        InvokeReply(id, await ChangePhone(model.NewNumber));
                        break;
                    }
                case "getSettings":
                    {
                        InvokeReply(id,GetSettings());
                        break;
                    }
                case "saveSettings":
                    {
                        Setting model = JsonConvert.DeserializeObject<Setting>(data);
                        InvokeReply(id, await SaveSettings(model));
                        break;
                    }
                case "resetPasswordSendSms":
                    {
                        ResetPasswordSendSms model = JsonConvert.DeserializeObject<ResetPasswordSendSms>(data);
                        InvokeReply(id, await ResetPasswordSendSms(model));
                        break;
                    }
                case "resetPasswordValidateSms":
                    {
                        ResetPasswordValidateSms model = JsonConvert.DeserializeObject<ResetPasswordValidateSms>(data);
                        InvokeReply(id, await ResetPasswordValidateSms(model));
                        break;
                    }
                case "validateSmsCheckDone":
                    {
                        InvokeReply(id, await CheckIfPhoneIsValidated());
                        break;
                    }
#if OTHER_VERSION
                case "scanMyself":
                    {
                        InvokeReply(id, await ScanMyself(data));
                        break;
                    }
                case "vouchersLoad":
                    {
                        JavascriptInterface.LoadVouchers args = JsonConvert.DeserializeObject<JavascriptInterface.LoadVouchers>(data);
                        InvokeReply(id, await LoadVouchers(args));
                        break;
                    }
                case "voucherDetail":
                    {
                        VoucherDetailArguments args = JsonConvert.DeserializeObject<VoucherDetailArguments>(data);
                        InvokeReply(id, await VoucherDetail(args));
                        break;
                    }
                case "getCustomsOffices":
                    {
                        InvokeReply(id, await GetCustomsOffices());
                        break;
                    }
                case "assignReference":
                    {
                        AssignRef model = JsonConvert.DeserializeObject<AssignRef>(data);
                        InvokeReply(id, await AssignReference(model));
                        break;
                    }
                case "deleteVoucher":
                    {
                        DeleteVoucherArgs model = JsonConvert.DeserializeObject<DeleteVoucherArgs>(data);
                        InvokeReply(id, await DeleteVoucher(model));
                        break;
                    }
                case "attachmentsCount":
                    {
                        AttachmentsCountArgs args = JsonConvert.DeserializeObject<AttachmentsCountArgs>(data);
                        InvokeReply(id, AttachmentsCount(args));
                        break;
                    }
                case "carnetAttachmentsCount":
                    {
                        StorageCarnet storageCarnet = JsonConvert.DeserializeObject<StorageCarnet>(data);
                        InvokeReply(id, CarnetAttachmentsCount(storageCarnet));
                        break;
                    }
                case "loadAttachment":
                    {
                        AttachmentArgs args = JsonConvert.DeserializeObject<AttachmentArgs>(data);
                        InvokeReply(id, await LoadAttachment(args));
                        break;
                    }
                case "loadCarnetAttachment":
                    {
                        StorageCarnetAttachment args = JsonConvert.DeserializeObject<StorageCarnetAttachment>(data);
                        InvokeReply(id, LoadCarnetAttachment(args));
                        break;
                    }
                case "scan":
                    {
                        ScanArgs args = JsonConvert.DeserializeObject<ScanArgs>(data);
                        InvokeReply(id, await Scan(args));
                        break;
                    }
                case "news":
                    {
                        InvokeReply(id, await News());
                        break;
                    }
                case "help":
                    {
                        InvokeReply(id, await HelpInfos());
                        break;
                    }
                case "carnetList":
                    {
                        InvokeReply(id, await CarnetList());
                        break;
                    }
                case "carnetDetail":
                    {
                        CarnetDetailArgs categoryId = JsonConvert.DeserializeObject<CarnetDetailArgs>(data);
                        InvokeReply(id, await CarnetDetail(categoryId));
                        break;
                    }
                case "carnetSend":
                    {
                        var carnetId = JsonConvert.DeserializeObject<SendCarnetArgs>(data);
                        InvokeReply(id, await Send(carnetId));
                        break;
                    }
                case "carnetDelete":
                    {
                        InvokeReply(id, await DeleteCarnet(data));
                        break;
                    }
#endif
                default:
                    await ((IJsObject)this).Receive(id, method, data);
                    break;
            }
        }

        private static void ClearCarnet(CarnetList carnet)
        {
            if (carnet == null)
            {
                return;
            }

            Files.IFile<StorageCarnet> file = CarnetFile(carnet);
            StorageCarnet content = file.Read();

            ClearCarnet(file, content);
        }

        /// <summary>
        /// The attachment files are deleted before the carnet file itself. Their locations are
        /// derived from content, which has already been read.
        /// </summary>
        private static void ClearCarnet(Files.IFile<StorageCarnet> file, StorageCarnet content)
        {
            if (content?.Carnet?.Attachments != null)
            {
                foreach (WalletAttachment walletAttachment in content.Carnet.Attachments)
                {
                    AttachementBytes(content, walletAttachment).DeleteSafe();
                }
            }

            file.DeleteSafe();
        }

        private void InvokeReply(int id, object reply = null)
        {
            // A null reply is passed through as null, not as the JSON text "null". Calls without a
            // result rely on this.
            string replyString = reply != null ? JsonConvert.SerializeObject(reply) : null;
            AppDelegate?.Reply(id, replyString);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void PlanTask(Func<Task> action)
        {
            // This is fire-and-forget. Exceptions not caught inside action are only logged, since
            // one escaping the pool work item would end the app.
            ThreadPool.QueueUserWorkItem(async o =>
            {
                try
                {
                    await action();
                }
                catch (Exception ex)
                {
                    App.Instance.SaveException(ex);
                }
            });
        }

        public void Closing()
        {
        }

        public void Resuming()
        {
            if (CheckApkEnabled)
            {
                PlanTask(CheckLatestApk);
            }
        }

        public void PushTokenChanged(string token, DeviceOS os)
        {
            if (string.IsNullOrEmpty(token))
            {
                return;
            }

            // Before Init has loaded settings, a token change is ignored. It is not queued.
            if (_settings?.Device == null)
            {
                return;
            }

            bool needUpload = false;
            if (_settings.Device.PushId != token)
            {
                _settings.Device.PushId = token;
                needUpload = true;
            }

            if (_settings.Device.OS != os)
            {
                _settings.Device.OS = os;
                needUpload = true;
            }

            if (!needUpload)
            {
                return;
            }

            // NeedUpdate is written to disk first, so a failed upload is tried again after the
            // next start (see Init).
            _settings.NeedUpdate = true;
            SettingsStorage.Write(_settings);
            PlanTask(UpdateSettings);
        }

        public async Task<FirstLoginResponse> FirstLogin(FirstLoginArguments arguments)
        {
            FirstLoginResponse response = new FirstLoginResponse {Success = false, ValidatePhone = false};

            try
            {
                LoginResult result = await _nicsProxyClient.Login(arguments.Country, Device, arguments.UserName, arguments.Password);
                if (result != null)
                {
                    response.Success = true;
                    ContactStorage.Write(result.Contact);
                    int newStatus, newWantedStatus;
                    // NeedValidatePhone means the phone still needs an SMS check, so both the stored and
                    // the current status are StatusValidatePhone. Ok stores StatusLogin for
                    // later starts but opens the wall now.
                    switch (result.Status)
                    {
                        case LoginStatus.NeedValidatePhone:
                            {
                                newStatus = StatusValidatePhone;
                                newWantedStatus = StatusValidatePhone;
                                response.ValidatePhone = true;
                                break;
                            }
                        case LoginStatus.Ok:
                            {
                                newStatus = StatusLogin;
                                newWantedStatus = StatusWall;
                                response.ValidatePhone = false;
                                break;
                            }
                        default:
                            throw new ArgumentOutOfRangeException(nameof(result), result.Status, null);
                    }

                    // SavePinCode writes CountryId into settings before SetLogin. The background
                    // tasks started by SetLogin read CountryId.
                    SavePinCode(arguments.PinCode, newStatus, result.Contact.Country);
                    SetLogin(true, true);
                    _status = newWantedStatus;
                }
            }
            catch (Exception ex)
            {
                SaveException(ex);
                response.Success = false;
            }

            return response;
        }

        private bool CheckPin(PinStorage pinStorage, string code)
        {
            // On a wrong PIN, _masterKey and _status are left unchanged.
            if (!_nanoDept.Resolve<IPasswordValidator>().VerifyHashedPassword(pinStorage.PinHash, code))
            {
                return false;
            }

            // The master key can only be decrypted with the PIN the user typed. A successful check
            // therefore also moves the app to StatusWall.
            _nanoDept.Resolve<IWalletCrypto>().LoadMasterKey(code, pinStorage.Seed, pinStorage.MasterKey, out _masterKey);
            _status = StatusWall;
            return true;
        }

        public bool Login(string code)
        {
            bool result;
            PinStorage pinStorage = PinStorage.Read();
            if (_status == StatusWall)
            {
                result = true;
            }
            else if (pinStorage != null && _status == StatusLogin)
            {
                result = CheckPin(pinStorage, code);
            }
            else
            {
                result = false;
            }

            if (result)
            {
                SetLogin(true, false);
            }

            return result;
        }

        public async Task<RegisterResponse> Register(RegisterArguments model)
        {
            try
            {
                Register data = new Register
                                {
                                    Contact = model.Contact,
                                    Password = model.Password,
                                };
                await _nicsProxyClient.RegisterAsync(model.Contact.Country, Device, data);

                // The user is stored as StatusValidatePhone, so the next start resumes the SMS
                // check. This runs only after the back office has accepted the registration.
                SavePinCode(model.PinCode, StatusValidatePhone, model.Contact.Country);
                ContactStorage.Write(model.Contact);

                return new RegisterResponse {Success = true};
            }
            catch (FaultException<ServiceOperationFault> fault) when (fault.Detail.ValidationErrors != null)
            {
                SaveException(fault);
                // Validation faults return their messages for display. Any other error is reported
                // as a server fault.
                return new RegisterResponse {ErrorMessages = fault.Detail.ValidationErrors.Select(v => v.ErrorMessage).ToList()};
            }
            catch (Exception ex)
            {
                SaveException(ex);
                return new RegisterResponse {IsServerFault = true};
            }
        }

        /// <summary>
        /// A new master key is generated on every call, replacing any earlier key and seed. Data
        /// encrypted with the old key can no longer be read through this storage.
        /// </summary>
        private void SavePinCode(string code, int status, string countryId)
        {
            _nanoDept.Resolve<IWalletCrypto>().GenerateMasterKey(code, out string seed, out string masterKey, out _masterKey);

            IPasswordValidator passwordValidator = _nanoDept.Resolve<IPasswordValidator>();
            PinStorage pinStorage = new PinStorage
                                    {
                                        MasterKey = masterKey,
                                        Seed = seed,
                                        PinHash = passwordValidator.HashPassword(code),
                                        Status = status
                                    };

            // Settings are written before the PIN file. Init treats the PIN file as proof of an
            // existing account.
            _settings.CountryId = countryId;
            SettingsStorage.Write(_settings);
            PinStorage.Write(pinStorage);
        }

        public Contact Contact()
        {
            return ContactStorage.Read();
        }

        public async Task<bool> ValidateSms(string code)
        {
            try
            {
                if (await _nicsProxyClient.ValidateSmsAsync(CountryId, Device, code))
                {
                    PinStorage pinStorage = PinStorage.Read();
                    // The stored status becomes StatusLogin, not StatusWall, so the PIN is asked
                    // for again on the next start. In this session, _status goes straight to the
                    // wall.
                    pinStorage.Status = StatusLogin;
                    PinStorage.Write(pinStorage);
                    _status = StatusWall;
                    SetLogin(true, true);
                    return true;
                }
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }

            return false;
        }

        public async Task ResendSms()
        {
            try
            {
                await _nicsProxyClient.ResendSmsAsync(CountryId, Device);
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }
        }

        public async Task<bool> ChangePhone(string newNumber)
        {
            try
            {
                await _nicsProxyClient.ChangePhoneAsync(CountryId, Device, newNumber);

                Contact contact = ContactStorage.Read();
                contact.Phone = newNumber;
                ContactStorage.Write(contact);

                return true;
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }
            return false;
        }

        public async Task<ResetPasswordResult> ResetPasswordSendSms(ResetPasswordSendSms model)
        {
            try
            {
                // The token is kept in memory only. ResetPasswordValidateSms must run in the same
                // app session.
                _lastResetPasswordToken = await _nicsProxyClient.ResetPasswordSmsRequestAsync(model.Country, model.UserName);
                return new ResetPasswordResult {Success = true};
            }
            catch (FaultException<ServiceOperationFault> fex)
            {
                SaveException(fex);
                // An unknown user gets its own message key. Every other fault falls through to the
                // generic "ResetPasswordFail".
                if (fex.Detail.Code == ErrorCode.PermissionDenied)
                {
                    return new ResetPasswordResult {Success = false, ErrorMessage = "ResetPasswordUserUnknown"};
                }
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }

            return new ResetPasswordResult {Success = false, ErrorMessage = "ResetPasswordFail"};
        }

        public async Task<ResetPasswordResult> ResetPasswordValidateSms(ResetPasswordValidateSms model)
        {
            try
            {
                Contact contact = await _nicsProxyClient.ResetPasswordSmsResponseAsync(model.Country, Device, _lastResetPasswordToken, model.Sms, model.Password);
                // The token is cleared only after success, so a wrong SMS code can be retried with
                // the same token.
                _lastResetPasswordToken = null;

                ContactStorage.Write(contact);
                // The reset also sets a new PIN and master key and stores StatusLogin for later
                // starts.
                SavePinCode(model.PinCode, StatusLogin, contact.Country);

                _status = StatusWall;
                SetLogin(true, true);

                return new ResetPasswordResult {Success = true};
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }

            return new ResetPasswordResult {Success = false, ErrorMessage = "ResetPasswordFail"};
        }

        public Setting GetSettings()
        {
            Contact contact = ContactStorage.Read();
            return new Setting
                   {
                       ProfileType = (int?)contact?.Type ?? (int)ContactType.Individual,
                       CompanyName = contact?.CompanyName,
                       Title = contact?.Title,
                       FirstName = contact?.FirstName,
                       LastName = contact?.LastName,
                       City = contact?.City,
                       Zip = contact?.Zip,
                       Street1 = contact?.Street1,
                       State = contact?.State,
                       Country = contact?.Country,
                       Phone = contact?.Phone,
                       Website = contact?.Website,
                       Email = contact?.Email,
                       PushNotification = Device.PushNotification,
                       AutoLogin = PinStorage.Read().AutoLogin,
                   };
        }

        /// <summary>
        /// The item is resolved only when first needed, so the DoNothing path never creates a
        /// validator.
        /// </summary>
        private void Load<T>(ref T item) where T : class
        {
            if (item == null)
            {
                item = _nanoDept.Resolve<T>();
            }
        }

        public async Task<SettingResponse> SaveSettings(Setting arguments)
        {
            PinStorage pinStorage = PinStorage.Read();
            IPasswordValidator passwordValidator = null;

            bool pinChanged = !string.IsNullOrEmpty(arguments.NewPinCode);
            PasswordChangeState passwordChangeState;

            // Mapping to a state: autologin on and kept gives DoNothing. Autologin on and turned
            // off gives DisableAutoLogin, which requires a new PIN. Autologin off and turned on
            // gives EnableAutoLogin. Autologin off with a new PIN gives ChangePassword. Any other
            // case gives DoNothing.
            if (pinStorage.AutoLogin)
            {
                passwordChangeState = arguments.AutoLogin ? PasswordChangeState.DoNothing : PasswordChangeState.DisableAutoLogin;
            }
            else
            {
                passwordChangeState = arguments.AutoLogin ? PasswordChangeState.EnableAutoLogin : (pinChanged ? PasswordChangeState.ChangePassword : PasswordChangeState.DoNothing);
            }

            switch (passwordChangeState)
            {
                case PasswordChangeState.ChangePassword:
                {
                    Load(ref passwordValidator);
                    // Only ChangePassword checks the old PIN. With autologin on, the PIN is the
                    // fixed code, so there is nothing the user could confirm.
                    if (!passwordValidator.VerifyHashedPassword(pinStorage.PinHash, arguments.OldPinCode))
                    {
                        return new SettingResponse {Success = false, ErrorMessage = "BadOldPin" };
                    }
                    // A plain fall-through would send this state to the DoNothing branch. The
                    // check below still sees ChangePassword and therefore re-keys the data.
                    goto case PasswordChangeState.DoNothing;
                }

                case PasswordChangeState.DisableAutoLogin:
                {
                    if (!pinChanged)
                    {
                        return new SettingResponse {Success = false, ErrorMessage = "MissingNewPin"};
                    }

                    goto case PasswordChangeState.DoNothing;
                }

                case PasswordChangeState.DoNothing:
                case PasswordChangeState.EnableAutoLogin:
                {
                    if (passwordChangeState != PasswordChangeState.DoNothing)
                    {
                        Load(ref passwordValidator);
                        // Turning autologin on re-keys with AutoLoginPinCode, so Init can unlock
                        // without a prompt. The other states use the new PIN from the user.
                        string newPin = passwordChangeState == PasswordChangeState.EnableAutoLogin ? AutoLoginPinCode : arguments.NewPinCode;
                        _nanoDept.Resolve<IWalletCrypto>().GenerateMasterKey(newPin, out string seed, out string masterKey, out _masterKey);
                        pinStorage.Seed = seed;
                        pinStorage.MasterKey = masterKey;
                        pinStorage.PinHash = passwordValidator.HashPassword(newPin);
                        // For ChangePassword and DisableAutoLogin, arguments.AutoLogin is false
                        // here. For EnableAutoLogin it is true.
                        pinStorage.AutoLogin = arguments.AutoLogin;
                        PinStorage.Write(pinStorage);
                    }

                    bool needUpdate = false;
                    if (_settings.Device.PushNotification != arguments.PushNotification)
                    {
                        _settings.Device.PushNotification = arguments.PushNotification;
                        needUpdate = true;
                    }

                    // The device setting is saved locally even if the back-office update below
                    // fails.
                    SettingsStorage.Write(_settings);

                    Contact contact = ContactStorage.Read() ?? new Contact();

                    // Empty text fields mean "unchanged" and never clear a value. State is the
                    // exception: it is always copied, so it can be cleared.
                    if (!string.IsNullOrEmpty(arguments.Email) && contact.Email != arguments.Email)
                    {
                        contact.Email = arguments.Email;
                        needUpdate = true;
                    }

                    if (!string.IsNullOrEmpty(arguments.Title) && contact.Title != arguments.Title)
                    {
                        contact.Title = arguments.Title;
                        needUpdate = true;
                    }

                    if (!string.IsNullOrEmpty(arguments.FirstName) && contact.FirstName != arguments.FirstName)
                    {
                        contact.FirstName = arguments.FirstName;
                        needUpdate = true;
                    }

                    if (!string.IsNullOrEmpty(arguments.LastName) && contact.LastName != arguments.LastName)
                    {
                        contact.LastName = arguments.LastName;
                        needUpdate = true;
                    }

                    if (!string.IsNullOrEmpty(arguments.Street1) && contact.Street1 != arguments.Street1)
                    {
                        contact.Street1 = arguments.Street1;
                        needUpdate = true;
                    }

                    if (!string.IsNullOrEmpty(arguments.Zip) && contact.Zip != arguments.Zip)
                    {
                        contact.Zip = arguments.Zip;
                        needUpdate = true;
                    }

                    if (!string.IsNullOrEmpty(arguments.City) && contact.City != arguments.City)
                    {
                        contact.City = arguments.City;
                        needUpdate = true;
                    }

                    if (contact.State != arguments.State)
                    {
                        contact.State = arguments.State;
                        needUpdate = true;
                    }

                    string oldPassword = null, newPassword = null;
                    // A password change is sent only when an old password is given. newPassword
                    // may then be null or empty, and it is passed through as is.
                    if (!string.IsNullOrEmpty(arguments.OldPassword))
                    {
                        oldPassword = arguments.OldPassword;
                        newPassword = arguments.NewPassword;
                        needUpdate = true;
                    }

                    if (needUpdate)
                    {
                        try
                        {
                            await _nicsProxyClient.UpdateContact(CountryId, Device, contact, oldPassword, newPassword);
                            // The contact is stored locally only after the back office accepts it.
                            // On failure, the local copy keeps the old values.
                            ContactStorage.Write(contact);
                        }
                        catch (FaultException<ServiceOperationFault> fex)
                        {
                            SaveException(fex);
                            // For a bad login or validation errors, the messages are joined with
                            // commas. With bad login and no messages, the text is empty.
                            if (fex.Detail.Code == ErrorCode.PermissionDenied || fex.Detail.ValidationErrors != null)
                            {
                                return new SettingResponse {Success = false, ErrorMessage = string.Join(",", fex.Detail.ValidationErrors?.Select(v => v.ErrorMessage) ?? Enumerable.Empty<string>()) };
                            }

                            return new SettingResponse {Success = false, ErrorMessage = ErrorMessages.FailToContactMercury};
                        }
                        catch (Exception ex)
                        {
                            SaveException(ex);
                            return new SettingResponse {Success = false, ErrorMessage = ErrorMessages.FailToContactMercury};
                        }
                    }

                    return new SettingResponse {Success = true};
                }

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private async Task UpdateSettings()
        {
            // The device update needs a logged-in session. Until then NeedUpdate stays set, so a
            // later run can push the change.
            if (!App.IsLoggedIn)
            {
                return;
            }

            try
            {
                await _nicsProxyClient.UpdateDeviceAsync(CountryId, _settings.Device);
                // NeedUpdate is cleared and saved only after a successful upload.
                _settings.NeedUpdate = false;
                SettingsStorage.Write(_settings);
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }
        }
        
        private async Task GetContactAsync()
        {
            try
            {
                Contact contact = await _nicsProxyClient.GetContact(CountryId, Device);
                // A null contact keeps the stored one rather than erasing it.
                if (contact == null)
                {
                    return;
                }

                ContactStorage.Write(contact);
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }
        }

        public async Task<bool> CheckIfPhoneIsValidated()
        {
            try
            {
                if (await _nicsProxyClient.CheckIfPhoneIsValidated(CountryId, Device))
                {
                    PinStorage pinStorage = PinStorage.Read();
                    pinStorage.Status = StatusLogin;
                    PinStorage.Write(pinStorage);
                    _status = StatusWall;
                    SetLogin(true, true);
                    return true;
                }
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }

            return false;
        }

        private async Task RefreshCarnetsToUpdateAsync()
        {
            // At most 50 carnets are refreshed per login, which bounds the work of one run. An id
            // is removed only after DoRefreshCarnet returns. If it throws, the id stays in the
            // manager and the loop ends.
            for (int i = 0; i < 50; i++)
            {
                if (!App.RefreshCarnetsManager.Next(out long id))
                {
                    break;
                }

                await DoRefreshCarnet(id);
                App.RefreshCarnetsManager.Remove(id);
            }
        }
    }
}
