/*
 * Checks scanned transaction codes against the stored carnet data, looks up QR codes, keeps news
 * and help content in step with the proxy client, deletes the account on the server and on the
 * device, and builds and saves pre-declarations for a travel. Downloads write into local stores
 * (NewsStorage, HelpStorage, carnet files), and the read methods serve only those stores, giving
 * empty collections when nothing is stored. Several methods catch exceptions, pass them to
 * SaveException and report failure through a response object instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Beldevia.Mercury.Common.Crypto;
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;
using Beldevia.Mercury.Common.Validators;
using Beldevia.Mercury.Wallet.Code;
using Beldevia.Mercury.Wallet.Files;
using Beldevia.Mercury.Wallet.Impl;
using Beldevia.Mercury.Wallet.JavascriptInterface;
using Beldevia.Mercury.Wallet.Models;
using Xamarin.Essentials;
using Device = Beldevia.Mercury.Common.Services.DataContracts.Device;
using PreDeclarationStatus = Beldevia.Mercury.Common.Models.PreDeclarationStatus;
using TransactionType = Beldevia.Mercury.Common.Models.TransactionType;

namespace Beldevia.Mercury.Wallet
{
    // ReSharper disable once HollowTypeName
    internal partial class AppImplementation : IApp, ISharedObject, IJsApp
    {
        /// <summary>
        /// Recomputes the confirmation code from the stored master key, the carnet id and the
        /// model's transaction fields, turns it into a validation code and compares that with the
        /// scanned ValidationCode. Other types must also have a stored code with the same index and
        /// type, a travel that uses that code, and matching goods. errorKey is null only when the
        /// method returns true; each failure sets exactly one message key.
        /// </summary>
        private bool IsValid(StorageCarnet storage, QrCodeTransactionValidation model, out string errorKey)
        {
            var computer = _nanoDept.Resolve<IConfirmationCodeComputer>();
            var generator = _nanoDept.Resolve<IEataCodeGenerator>();

            // FromBase64String throws on a null or malformed MasterKey, and IsValid has no catch,
            // so that exception reaches the caller.
            var masterKey = Convert.FromBase64String(storage.MasterKey);

            var confirmationCode = computer.Compute(
                masterKey,
                storage.Carnet.Id,
                model.TransactionType,
                model.Index,
                model.Time,
                model.DeclaredGoods,
                model.DefinitiveImportationGoods,
                out _);

            var eataCode = generator.GenerateValidationCode(confirmationCode);

            // string.Equals with two strings is an ordinal, case-sensitive comparison, and two
            // nulls count as equal.
            if (!string.Equals(eataCode, model.ValidationCode))
            {
                errorKey = "ValidationErrorDifferentCode";
                return false;
            }

            // A Validation transaction needs only the code check above. It has no stored code or travel
            // to match, so it succeeds as soon as the validation codes agree.
            if (model.TransactionType == TransactionType.Validation)
            {
                errorKey = null;
                return true;
            }

            // A null Codes list yields null here, so the method returns ValidationErrorNoCode
            // instead of throwing; if several codes share index and type, the first one is used.
            var code = storage.Codes?.FirstOrDefault(
                c =>
                    c.Index == model.Index 
                    && c.Type == model.TransactionType);

            if (code == null)
            {
                errorKey = "ValidationErrorNoCode";
                return false;
            }

            // Because && binds tighter than ||, the predicate has three alternatives: the code is
            // the travel's From point, its To point, or a transit point. A transit matches on
            // InIndex only for TransitIn codes and on OutIndex only for TransitOut codes; for
            // example, a TransitOut code with Index 3 matches a transit whose OutIndex is 3 but
            // not one whose InIndex is 3.
            var travelStorage = storage.Travels?.FirstOrDefault(
                t =>
                    t.Travel.FromType == code.Type
                    && t.Travel.FromIndex == code.Index
                    || t.Travel.ToType == code.Type
                    && t.Travel.ToIndex == code.Index
                    || t.Travel.Transits != null
                    && t.Travel.Transits.Any(transit => transit.InIndex == code.Index && code.Type == TransactionType.TransitIn ||
                                                  transit.OutIndex == code.Index &&
                                                  code.Type == TransactionType.TransitOut));

            if (travelStorage == null)
            {
                errorKey = "ValidationErrorNoTravel";
                return false;
            }

            // This check runs for every non-Validation type; only after it passes does the switch
            // add the type-specific check.
            if (model.DeclaredGoods != travelStorage.Travel.DeclaredGoods)
            {
                errorKey = "ValidationErrorNotSameDeclaredGoods";
                return false;
            }

            // Only ReImport and ReExport also compare definitive-importation goods. They then fall
            // through to the shared success branch. Any other transaction type throws here, and so
            // does Validation if the earlier early return is removed.
            switch (model.TransactionType)
            {
                case TransactionType.ReImport:
                case TransactionType.ReExport:

                    if (model.DefinitiveImportationGoods != travelStorage.Travel.DefinitiveImportationGoods)
                    {
                        errorKey = "ValidationErrorNotSameDefinitiveImportationGoods";
                        return false;
                    }

                    // After the extra goods check passes, control jumps to the shared success
                    // branch below.
                    goto case TransactionType.Import;
                case TransactionType.Import:
                case TransactionType.Export:
                case TransactionType.TransitIn:
                case TransactionType.TransitOut:
                    errorKey = null;
                    return true;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Splits the combined id into a carnet id and a QR guid. The method returns null when the
        /// id does not parse, the carnet is not found or no QR code has that guid, so callers must
        /// test for null rather than expect an error.
        /// </summary>
        public QrCodeConfirmationResponse QrCodeConfirmation(string qrId)
        {
            if (!CombinedId.Parse(qrId, out var carnetId, out var qrGuid))
                return null;

            var carnet = WalletCarnet(carnetId);
            var qrCode = carnet?.QrCodes?.FirstOrDefault(c => c.Id == qrGuid);

            if (qrCode == null)
                return null;

            return new QrCodeConfirmationResponse
            {
                Carnet = carnet.Carnet,
                Code = qrCode
            };
        }

        /// <summary>
        /// Reads as !IsLoggedIn || (no pending voucher downloads &amp;&amp; !_firstSync): a
        /// logged-out user is never kept waiting, and a logged-in one waits until both downloads
        /// and the first sync are over.
        /// </summary>
        public bool LoadingDone() => !App.IsLoggedIn || !App.DownloadVouchersManager.Any() && !_firstSync;

        /// <summary>
        /// PlanTask only schedules the download, so this returns before any voucher has been
        /// fetched.
        /// </summary>
        public void AfterVoucherAdd() => PlanTask(DownloadVouchersAsync);

        /// <summary>
        /// DownloadNews logs and swallows its errors, so a failed download still returns the news
        /// stored earlier, or an empty array if none was ever stored.
        /// </summary>
        public async Task<ICollection<WalletNews>> Notifications()
        {
            await DownloadNews();

            return NewsStorage.Read() ?? Array.Empty<WalletNews>();
        }

        private async Task DownloadNews()
        {
            try
            {
                var notifications =
                    await _nicsProxyClient.WalletNews(CountryId, Device);
                
                
                // Countries may be null when no country data has been stored; the null is passed
                // on to NewsUtility.Sync unchanged.
                var countries = CountriesAndCustomsTerritories.Read()?.Countries;


                // Sync runs only after the proxy call has returned; if that call throws, the catch
                // logs it and NewsStorage is not touched.
                NewsUtility.Sync(NewsStorage, notifications, StorageCarnets(), countries);
            }
            catch (Exception e)
            {
                SaveException(e);
            }
        }

        /// <summary>
        /// Builds news from the transactions of the stored carnets without any network call; a
        /// failure is logged and not rethrown.
        /// </summary>
        private void SyncTransactionsNews()
        {
            try
            {
                var countries = CountriesAndCustomsTerritories.Read()?.Countries;

                NewsUtility.AppendTransactionNews(NewsStorage, StorageCarnets(), countries);
            }
            catch (Exception e)
            {
                SaveException(e);
            }
        }

        /// <summary>
        /// The account is deleted on the server for the current country first; if that call throws,
        /// the outer catch returns Success false and nothing local is removed. After it succeeds,
        /// each later step has its own try/catch, so a failing device, carnet or store is logged,
        /// the remaining steps still run, and the result is still Success true.
        /// </summary>
        public async Task<DeleteAccountResponse> DeleteAccount()
        {
            try
            {
                await _nicsProxyClient.DeleteAccount(CountryId, Device);

                // Each entry pairs a country id (the key) with the value used to build that
                // country's device, so the account is deleted separately in every other country
                // this device used.
                var deviceIds = SettingsStorage.Read()?.OtherDeviceIds;

                if (deviceIds != null && deviceIds.Count > 0)
                {
                    foreach (var pair in deviceIds)
                    {
                        try
                        {
                            var device = DeviceOtherCountry(pair.Value);

                            await _nicsProxyClient.DeleteAccount(pair.Key, device);
                        }
                        catch (Exception e)
                        {
                            SaveException(e);
                        }
                    }
                }

                // Carnets are cleared one by one so that an exception in one carnet does not leave
                // the others in place.
                var carnetFiles = CarnetListFile.Read();

                if (carnetFiles != null && carnetFiles.Count > 0)
                {
                    foreach (var carnet in carnetFiles)
                    {
                        try
                        {
                            ClearCarnet(carnet);
                        }
                        catch (Exception e)
                        {
                            SaveException(e);
                        }
                    }
                }


                try
                {
                    // The local stores are deleted in separate try blocks, so one failed delete
                    // does not keep the following stores from being removed.
                    NewsStorage.Delete();
                }
                catch (Exception e)
                {
                    SaveException(e);
                }

                try
                {
                    CarnetListFile.Delete();
                }
                catch (Exception e)
                {
                    SaveException(e);
                }

                try
                {
                    PinStorage.Delete();
                }
                catch (Exception e)
                {
                    SaveException(e);
                }

                try
                {
                    ContactStorage.Delete();
                }
                catch (Exception e)
                {
                    SaveException(e);
                }

                try
                {
                    // Settings go last among the stores; the other device ids were already read
                    // from them at the start, and they would be gone after this delete.
                    SettingsStorage.Delete();
                }
                catch (Exception e)
                {
                    SaveException(e);
                }

                // Init(null) runs only after every local store has been deleted.
                Init(null);

                return new DeleteAccountResponse
                {
                    Success = true
                };
            }
            catch (Exception e)
            {
                SaveException(e);

                return new DeleteAccountResponse
                {
                    Success = false,
                    ErrorMessage = "Error"
                };
            }
        }

        /// <summary>
        /// The downloaded help replaces the stored copy as a whole; on failure the exception is
        /// logged and the previous help stays in storage.
        /// </summary>
        private async Task DownloadHelp()
        {
            try
            {
                var help = await _nicsProxyClient.WalletHelp(CountryId, Device);

                HelpStorage.Write(help);
            }
            catch (Exception e)
            {
                SaveException(e);
            }
        }

        /// <summary>
        /// Help readers never contact the server; a missing help file or a null list gives an empty
        /// list, never null.
        /// </summary>
        public ICollection<WalletHelpFaqCategory> HelpFaqCategories() =>
            HelpStorage.Read()?.HelpFaqCategories ?? EmptyList.Create<WalletHelpFaqCategory>();

        /// <summary>
        /// Returns only the entries whose ParentCategoryUid equals the given category id; an
        /// unknown id gives an empty list, and ToList builds a new list on every call.
        /// </summary>
        public ICollection<WalletHelpFaqEntry> HelpFaqEntries(Guid id) =>
            HelpStorage.Read()?.HelpFaqEntries?.Where(e => e.ParentCategoryUid == id).ToList() ??
            EmptyList.Create<WalletHelpFaqEntry>();

        public ICollection<WalletHelpFile> HelpFiles() =>
            HelpStorage.Read()?.HelpFiles ?? EmptyList.Create<WalletHelpFile>();

        public ICollection<WalletHelpLink> HelpLinks() =>
            HelpStorage.Read()?.HelpLinks ?? EmptyList.Create<WalletHelpLink>();

        public ICollection<WalletHelpVideo> HelpVideos() =>
            HelpStorage.Read()?.HelpVideos ?? EmptyList.Create<WalletHelpVideo>();

        /// <summary>
        /// Builds one editable pre-declaration for every code of the travel except Validation. A saved
        /// pre-declaration with the same type and index fills in the edit; if there is none, the
        /// edit is marked IsNew and prefilled from the travel.
        /// </summary>
        public async Task<WalletPreDeclarationsResponse> PreDeclarations(string travelId)
        {
            // Only an id that fails to parse yields TravelNotFound; a parsed id whose travel does
            // not exist makes First throw below, and the catch turns that into TravelSaveError.
            if (!CombinedId.Parse(travelId, out var carnetId, out var travelGuid))
                return new WalletPreDeclarationsResponse
                {
                    Success = false,
                    ErrorMessage = "TravelNotFound"
                };

            try
            {
                var walletCarnet = WalletCarnet(carnetId);

                // Validation codes are left out, so they never get a pre-declaration edit.
                var codes = QrCodes(walletCarnet, travelGuid).Where(c => c.Code.Type != TransactionType.Validation);

                var customsOffices = await PreDeclarationCustomsOfficesAsync();

                // The predicate accepts every country, so the response carries the full list.
                var countries = Countries(c => true);

                var travel = walletCarnet.Travels.First(t => t.Id == travelGuid);

                var travelPreDeclarations = travel.Travel.PreDeclarations;

                var preDeclarations = new List<WalletPreDeclarationEdit>();

                foreach (var code in codes)
                {
                    // A saved pre-declaration is found by type and index, not by id; the first
                    // match wins.
                    var existing = travelPreDeclarations?.FirstOrDefault(p =>
                        p.Type == code.Code.Type && p.Index == code.Code.Index);

                    // UniqueCode joins the type name and the index, so an Import code with Index 2
                    // gives "Import_2". An office is offered when the code's CountryId starts with
                    // the office's CountryId; a repeated office Code makes ToDictionary throw, and
                    // that ends as TravelSaveError.
                    var edit = new WalletPreDeclarationEdit
                    {
                        Id = Guid.Empty,
                        Type = code.Code.Type,
                        Index = code.Code.Index,
                        UniqueCode = $"{code.Code.Type}_{code.Code.Index}",
                        ArrivalDate = DateTime.MinValue,
                        Status = PreDeclarationStatus.Sent,
                        CarnetId = walletCarnet.Carnet.Id,
                        TravelGuid = travel.Id,
                        IsNew = existing == null,
                        Customs = customsOffices
                            .Where(c => code.CountryId.StartsWith(c.CountryId))
                            .ToDictionary(c => c.Code, c => c.Name)
                    };

                    // For a saved record, Map overwrites the defaults above, including Id,
                    // ArrivalDate and Status; a new edit takes MeanOfTransport from the travel and
                    // Identification from its Remarks.
                    if (existing != null)
                        Map(edit, existing);
                    else
                    {
                        edit.MeanOfTransport = travel.Travel.MeanOfTransport;
                        edit.Identification = travel.Travel.Remarks;
                    }

                    // DateTime.MinValue is the "no date" value set above. The "s" format gives a
                    // yyyy-MM-ddTHH:mm:ss string, so splitting on "T" puts the date part in
                    // FormDate and the time part in FormTime.
                    if (edit.ArrivalDate != DateTime.MinValue)
                    {
                        var split = edit.ArrivalDate.ToString("s").Split("T");

                        edit.FormDate = split[0];
                        edit.FormTime = split[1];
                    }

                    preDeclarations.Add(edit);
                }

                // A null attachment list is replaced with an empty array on the carnet object
                // itself, so the Length read below does not throw.
                if (walletCarnet.Carnet.Attachments == null)
                    walletCarnet.Carnet.Attachments = Array.Empty<WalletAttachment>();

                var simpleAttachmentsWithLocalizations =
                    new List<WalletAttachment>(walletCarnet.Carnet.Attachments.Length);

                // Local and Transport attachments are excluded; every other attachment type is
                // returned with the pre-declarations.
                simpleAttachmentsWithLocalizations.AddRange(
                    walletCarnet.Carnet.Attachments.Where(
                        attachment => attachment.Type != WalletAttachmentType.Local &&
                                      attachment.Type != WalletAttachmentType.Transport));

                return new WalletPreDeclarationsResponse
                {
                    Success = true,
                    PreDeclarations = preDeclarations,
                    CarnetId = walletCarnet.Carnet.Id,
                    CarnetNumber = walletCarnet.Carnet.Number,
                    TravelId = travel.Id,
                    Countries = countries,
                    Attachments = simpleAttachmentsWithLocalizations
                };
            }
            catch (Exception e)
            {
                SaveException(e);

                return new WalletPreDeclarationsResponse
                {
                    Success = false,
                    ErrorMessage = "TravelSaveError"
                };
            }
        }

        /// <summary>
        /// Copies each listed field from the saved pre-declaration onto the target, so the target
        /// takes the saved Id and Status as well as the form fields.
        /// </summary>
        private static void Map(WalletPreDeclaration to, WalletPreDeclaration from)
        {
            to.Id = from.Id;
            to.Type = from.Type;
            to.Index = from.Index;
            to.CustomsOfficeCode = from.CustomsOfficeCode;
            to.CustomsOfficeName = from.CustomsOfficeName;
            to.ArrivalDate = from.ArrivalDate;
            to.TransportMode = from.TransportMode;
            to.ShipmentNumber = from.ShipmentNumber;
            to.MeanOfTransport = from.MeanOfTransport;
            to.Identification = from.Identification;
            to.RepresentativeName = from.RepresentativeName;
            to.RepresentativeEORID = from.RepresentativeEORID;
            to.RepresentativeCity = from.RepresentativeCity;
            to.RepresentativeCountryId = from.RepresentativeCountryId;
            to.AllowOnlyPreNotif = from.AllowOnlyPreNotif;
            to.AllowAutomaticTransaction = from.AllowAutomaticTransaction;
            to.Status = from.Status;
            to.AttachmentIds = from.AttachmentIds;
        }

        /// <summary>
        /// Requires the carnet file, the travel, and AllowTravelFullEdit. A new pre-declaration
        /// gets its id here, before it is sent. The server's result is merged into storage, and the
        /// record is kept Sent locally. The file is written only after the server call succeeds.
        /// </summary>
        public async Task<PreDeclarationResponse> UpdatePreDeclaration(WalletPreDeclarationEdit preDeclaration)
        {
            try
            {
                // Any missing link on the way to the storage (carnet list entry, file or its
                // content, or travel list) gives the same CarnetNotFound result.
                var carnetList = CarnetList(preDeclaration.CarnetId);

                var file = carnetList == null ? null : CarnetFile(carnetList);

                var storage = file?.Read();

                if (storage == null || storage.Travels == null)
                    return new PreDeclarationResponse
                    {
                        Success = false,
                        ErrorMessages = new[] { "CarnetNotFound" }
                    };

                var travelStorage =
                    storage.Travels.FirstOrDefault(c => c.Id == preDeclaration.TravelGuid);

                if (travelStorage?.Travel == null || !travelStorage.Travel.AllowTravelFullEdit)
                    return new PreDeclarationResponse
                    {
                        Success = false,
                        ErrorMessages = new[] { "TravelNotFound" }
                    };

                // Makes sure the list exists so that the Add below can run for the first
                // pre-declaration of a travel.
                travelStorage.Travel.PreDeclarations ??= new List<WalletPreDeclaration>();

                // An empty id marks a new edit; it gets a fresh id before the request is built, so
                // the server sees the same id that may be stored locally.
                if (preDeclaration.Id == Guid.Empty)
                    preDeclaration.Id = Guid.NewGuid();

                preDeclaration.Status = PreDeclarationStatus.Sent;

                var countryId = storage.Carnet.CountryOrigin;

                var device = DeviceForCountry(countryId, false);

                var item = Map(preDeclaration);

                var result = await _nicsProxyClient.UpdatePreDeclaration(countryId, device, item);

                // The stored record is found by the id the server returns. If none matches, the
                // edit object itself is added and becomes the stored record, and the mapping below
                // then fills it with the server's values.
                var preDeclarationStorage =
                    travelStorage.Travel.PreDeclarations.FirstOrDefault(c => c.Id == result.PreDeclaration.Id);

                if (preDeclarationStorage == null)
                {
                    travelStorage.Travel.PreDeclarations.Add(preDeclaration);

                    preDeclarationStorage = preDeclaration;
                }

                var offices = await PreDeclarationCustomsOfficesAsync();

                // The server's pre-declaration is copied onto the stored record, with the customs
                // offices loaded just before passed in.
                Map(result.PreDeclaration, preDeclarationStorage, offices);

                // The status is forced back to Sent after mapping the server result.
                preDeclarationStorage.Status = PreDeclarationStatus.Sent;

                // The file is written only after the server call and the mapping have succeeded;
                // an exception earlier leaves the file on disk as it was.
                file.Write(storage);

                return new PreDeclarationResponse
                {
                    Success = true
                };
            }
            catch (FaultException<ServiceOperationFault> e)
            {
                SaveException(e);

                // Only a ValidationFailed fault whose errors name CustomsOfficeCode or
                // RepresentativeCountryId becomes NoCodeRemaining. The set keeps that key from
                // repeating. Every other fault and exception falls through to TravelSaveError.
                if (e.Detail.Code == ErrorCode.ValidationFailed && e.Detail.ValidationErrors != null)
                {
                    var messages = new HashSet<string>();

                    foreach (var error in e.Detail.ValidationErrors)
                    {
                        switch (error.PropertyName)
                        {
                            case "CustomsOfficeCode":
                            case "RepresentativeCountryId":
                                messages.Add("NoCodeRemaining");
                                continue;
                        }
                    }

                    // A ValidationFailed fault that names neither property leaves the set empty,
                    // so it also ends in the TravelSaveError response below.
                    if (messages.Count > 0)
                        return new PreDeclarationResponse
                        {
                            Success = false,
                            ErrorMessages = messages
                        };
                }
            }
            catch (Exception e)
            {
                SaveException(e);
            }
            // Shared failure result, reached from either catch block when no more specific message
            // was returned.
            return new PreDeclarationResponse
            {
                Success = false,
                ErrorMessages = new[] { "TravelSaveError" }
            };
        }
    }
}
