/*
 * Keeps the user's carnets on the device and in step with each country's server. An index file
 * lists carnet ids. Each carnet lives in its own JSON file named by its id, and each attachment in
 * its own binary file, all through FileFactory. Server replies from NicsProxyClient go through
 * SaveOrUpdate, which merges them into the stored carnet and adds new ids to the index;
 * RemoveCarnet undoes both. A carnet from a country other than the user's is reached with a
 * separate device id kept per country in the settings, and the user's own server is told when such
 * a carnet is added or removed. Travel codes are built from the stored carnet, and their approvals
 * are written back to its file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;
using Beldevia.Mercury.Wallet.Api;
using Beldevia.Mercury.Wallet.Code;
using Beldevia.Mercury.Wallet.Files;
using Beldevia.Mercury.Wallet.JavascriptInterface;
using Beldevia.Mercury.Wallet.Models;
using Xamarin.Essentials;
using Device = Beldevia.Mercury.Common.Services.DataContracts.Device;
using ServerCarnet = Beldevia.Mercury.Common.Services.DataContracts.WalletCarnet;
using TransactionType = Beldevia.Mercury.Common.Models.TransactionType;

namespace Beldevia.Mercury.Wallet
{
    /// <summary>
    /// The carnets kept on the device: their index and files, download, refresh and removal, and
    /// the devices the wallet uses in other countries.
    /// </summary>
    internal partial class AppImplementation : IApp, ISharedObject, IJsApp
    {
        #region Storage

        /// <summary>
        /// Reads the whole index on every call. Returns null when the index file is absent or has
        /// no entry with that id.
        /// </summary>
        private static CarnetList CarnetList(long carnetId)
            => CarnetListFile.Read()?.FirstOrDefault(c => c.Id == carnetId);

        /// <summary>
        /// The name uses only the id, so every CarnetList with the same Id maps to the same file;
        /// for example, id 42 gives carnet_42.json.
        /// </summary>
        private static IFile<StorageCarnet> CarnetFile(CarnetList carnet)
            => FileFactory.Create<StorageCarnet>(RootFolderType.Durable, $"carnet_{carnet.Id}.json");

        /// <summary>
        /// Null when the index has no such id, even if a carnet file for that id is still on disk.
        /// </summary>
        private static IFile<StorageCarnet> CarnetFile(long carnetId)
        {
            var carnet = CarnetList(carnetId);
            return carnet == null ? null : CarnetFile(carnet);
        }

        private static StorageCarnet WalletCarnet(long carnetId) => CarnetFile(carnetId)?.Read();

        /// <summary>
        /// Index entries whose carnet file cannot be read are skipped, so the result can be shorter
        /// than the index.
        /// </summary>
        private static IEnumerable<StorageCarnet> StorageCarnets()
            => (CarnetListFile.Read() ?? new List<CarnetList>()).Select(c => CarnetFile(c).Read()).Where(s => s != null);

        /// <summary>
        /// One file per carnet and attachment; for example, carnet 42 with attachment 7 gives
        /// attachment_42_7.bin. GetFile fills it on first use.
        /// </summary>
        private static IFile<byte[]> AttachementBytes(StorageCarnet storage, WalletAttachment attachment)
            => FileFactory.Create<byte[]>(RootFolderType.Durable, $"attachment_{storage.Carnet.Id}_{attachment.Id}.bin");

        /// <summary>
        /// The customs territories a travel can name, as "country_territory" ids, then the other
        /// country.
        /// </summary>
        private static IReadOnlyCollection<WalletCountry> TravelCountries()
        {
            // OtherCountry is always appended last, even when the reference file is missing and
            // the list would otherwise be empty.
            var countries = CountriesAndCustomsTerritories.Read()?.CustomsTerritories?.Select(Map).ToList() ?? new List<WalletCountry>();
            countries.Add(OtherCountry);
            return countries;
        }

        /// <summary>
        /// Stores the server's copy of a carnet: the carnet, its codes, transactions and travels.
        /// Approvals of travels already on the device are kept. A new carnet joins the index.
        /// </summary>
        private async Task<StorageCarnet> SaveOrUpdate(CarnetList carnetList, ServerCarnet carnet, IReadOnlyCollection<WalletCountry> countries)
        {
            // Fetched before the merge because Map needs the customs offices for every travel it
            // rewrites.
            var customs = await PreDeclarationCustomsOfficesAsync();
            // A null entry means a carnet not yet indexed; the new entry carries only the server's
            // carnet id.
            carnetList ??= new CarnetList {Id = carnet.Carnet.Id};
            var file = CarnetFile(carnetList);
            // An existing file is loaded so that its travels and their approval flags can be
            // carried over; otherwise the storage starts empty.
            var storage = file.Read() ?? new StorageCarnet();

            // The carnet, attachments, master key, read-only flag and transactions are replaced
            // outright by the server's values, so any local changes to them are lost.
            storage.Carnet = carnet.Carnet.ToWallet();
            storage.Carnet.Attachments = carnet.Attachments;
            storage.MasterKey = carnet.MasterKey;
            storage.IsReadOnly = carnet.IsReadOnly;
            storage.Transactions = carnet.Transactions?.Select(t => t.ToWallet()).ToList() ?? new List<WalletTransaction>();
            // ToList runs the lambda before the assignment completes, so storage.Travels inside it
            // still refers to the previously stored list.
            storage.Travels = (carnet.Travels ?? Array.Empty<Travel>()).Select(t =>
            {
                // Each server travel is matched by Id to its stored wrapper, which keeps its
                // approval flags while Map rewrites its Travel. Stored travels the server no
                // longer sends are dropped.
                var travel = storage.Travels?.FirstOrDefault(s => s.Id == t.Id) ?? new WalletTravelStorage();
                travel.Travel = Map(t, travel.Travel, countries, customs);
                return travel;
            }).ToList();
            // Called before the write, so whatever it changes on storage is saved with the rest.
            // Null tokens are passed as an empty array.
            StorageComputer.Compute(storage, carnet.Tokens ?? Array.Empty<CarnetToken>());
            file.Write(storage);

            // The carnet file is written before the index gains its id. The index is rewritten
            // only when the id is new.
            var list = CarnetListFile.Read() ?? new List<CarnetList>();
            if (list.All(c => c.Id != carnetList.Id))
            {
                list.Add(carnetList);
                CarnetListFile.Write(list);
            }

            return storage;
        }

        private static WalletCarnetDetails Map(StorageCarnet storage)
        {
            // Any allowed territory missing from this list still appears, as a WalletCountry
            // holding only its combined id.
            var territories = TravelCountries();
            return new WalletCarnetDetails
            {
                IsReadOnly = storage.IsReadOnly,
                Carnet = storage.Carnet,
                Travels = storage.Travels?.Select(t => t.Travel).ToList() ?? new List<WalletTravel>(),
                Transactions = ConsolidateTransactions.Compute(storage, CountriesAndCustomsTerritories.Read()?.Countries ?? new List<Country>()),
                AllowedCustomsTerritories = storage.Carnet.AllowedCustomsTerritories?
                    .Select(a => territories.FirstOrDefault(t => t.Id == a.Combine()) ?? new WalletCountry {Id = a.Combine()})
                    .ToList()
            };
        }

        #endregion

        #region Devices

        /// <summary>
        /// The device known to the country's back office: the wallet's own for its country, else
        /// the one kept for that country, which create makes when there is none yet (null
        /// otherwise).
        /// </summary>
        private Device DeviceForCountry(string countryId, bool create = false)
        {
            // The comparison ignores case, so "ab" and "AB" both get the wallet's own Device.
            if (string.Equals(countryId, CountryId, StringComparison.OrdinalIgnoreCase))
            {
                return Device;
            }

            // Created on first use. The settings are written only when a new id is added.
            _settings.OtherDeviceIds ??= new Dictionary<string, string>();
            if (!_settings.OtherDeviceIds.TryGetValue(countryId, out var deviceId))
            {
                if (!create)
                {
                    return null;
                }

                // A new random GUID per country, saved at once so that later calls for that
                // country reuse the same id.
                deviceId = Guid.NewGuid().ToString("D");
                _settings.OtherDeviceIds[countryId] = deviceId;
                SettingsStorage.Write(_settings);
            }

            return DeviceOtherCountry(deviceId);
        }

        private Device DeviceOtherCountry(string deviceId)
        {
            // The copy differs from the wallet's Device only in DeviceId, so the wallet's own id
            // is left untouched.
            var device = Device.Clone();
            device.DeviceId = deviceId;
            return device;
        }

        #endregion

        #region Carnets

        /// <summary>
        /// Only carnets whose files can be read are returned, in index order.
        /// </summary>
        public ICollection<WalletCarnet> Carnets() => StorageCarnets().Select(s => s.Carnet).ToList();

        public WalletCarnetDetails CarnetDetails(long id)
        {
            var storage = WalletCarnet(id);
            return storage == null ? null : Map(storage);
        }

        public Task<WalletCarnetPrepareTravel> CarnetPrepareTravel(long id) => CarnetPrepareTravel(WalletCarnet(id));

        /// <summary>
        /// An empty array when the carnet is unknown or has no list, never null.
        /// </summary>
        public ICollection<Item> GeneralList(long carnetId)
            => WalletCarnet(carnetId)?.Carnet.GeneralList ?? Array.Empty<Item>();

        public Task<DownloadCarnetResult> DownloadCarnet(string carnetNumber, string carnetPin)
            => DownloadCarnetFromServer(carnetNumber, carnetPin);

        public async Task<DownloadCarnetResult> ScanDownloadCarnetQr()
        {
            // A set failure means the scan went wrong. A null qr with no failure means the user
            // canceled.
            var (qr, failure) = await ScanQr<QrCodeCarnetDownload>();
            if (failure != null)
            {
                return new DownloadCarnetResult {Success = false, ErrorMessage = nameof(Trads.ErrorDownloadCarnet)};
            }

            if (qr == null)
            {
                return new DownloadCarnetResult {Success = false, Canceled = true};
            }

            // The QR's numeric carnet id is sent as a string in the parameter that DownloadCarnet
            // also uses for a typed carnet number.
            return await DownloadCarnetFromServer(qr.CarnetId.ToString(), qr.PinCode);
        }

        /// <summary>
        /// Downloads a carnet from the user's country, by number or id, and stores it unless the
        /// wallet already holds it.
        /// </summary>
        private async Task<DownloadCarnetResult> DownloadCarnetFromServer(string carnetId, string pinCode)
        {
            try
            {
                // Always goes to the user's own country with the wallet's own device.
                var carnet = await _nicsProxyClient.DownloadCarnet(CountryId, Device, carnetId, pinCode);
                // The check comes after the download, so a carnet already held still costs a
                // server call but is never overwritten.
                if (CarnetList(carnet.Carnet.Id) != null)
                {
                    return new DownloadCarnetResult {Success = false, ErrorMessage = nameof(Trads.CarnetAlreadyExist)};
                }

                await SaveOrUpdate(null, carnet, TravelCountries());
                return new DownloadCarnetResult {Success = true};
            }
            catch (FaultException<ServiceOperationFault> ex) when (ex.Detail.Code is ErrorCode.PermissionDenied or ErrorCode.UnknownCarnet)
            {
                SaveException(ex);
                return new DownloadCarnetResult {Success = false, ErrorMessage = nameof(Trads.CarnetNotFound)};
            }
            catch (Exception ex)
            {
                SaveException(ex);
                return new DownloadCarnetResult {Success = false, ErrorMessage = nameof(Trads.ErrorDownloadCarnet)};
            }
        }

        /// <summary>
        /// Downloads the carnets of the queued voucher links, one at a time. A carnet of another
        /// country is fetched there with a signature from the user's country, which is then told
        /// of it. A link the server refuses leaves the queue; any other failure stops the run and
        /// keeps the link for the next one.
        /// </summary>
        private async Task DownloadVouchersAsync()
        {
            if (!App.IsLoggedIn)
            {
                return;
            }

            // Serializes runs, so two callers never work through the queue at the same time; a
            // waiting run starts once the other releases the lock.
            await DownloadVouchersLock.WaitAsync();
            try
            {
                while (App.DownloadVouchersManager.Next(out var item))
                {
                    try
                    {
                        ForwardSignature forwardSignature = null;
                        // Compares the voucher's country with the user's, ignoring case.
                        var otherCountry = !string.Equals(item.Country, CountryId, StringComparison.OrdinalIgnoreCase);
                        if (otherCountry)
                        {
                            // The signature is requested from the user's country first and then
                            // passed to the other country with the download.
                            forwardSignature = await _nicsProxyClient.AskOtherCountry(CountryId, Device, item.Country);
                        }

                        // The voucher's country is both the server called and the voucherCountryId
                        // sent. With create set to true, a device id for that country is made and
                        // saved if none exists yet.
                        var carnet = await _nicsProxyClient.DownloadCarnetFromVoucher(item.Country, DeviceForCountry(item.Country, true), item.Country, item.VoucherId, forwardSignature);
                        if (otherCountry)
                        {
                            await _nicsProxyClient.AddOtherCountryCarnet(CountryId, Device, carnet.Carnet.Id, item.Country);
                        }

                        // An already indexed carnet gets its existing entry, so a repeated voucher
                        // updates that carnet instead of duplicating it in the index.
                        await SaveOrUpdate(CarnetList(carnet.Carnet.Id), carnet, TravelCountries());
                    }
                    catch (FaultException<ServiceOperationFault> ex)
                    {
                        SaveException(ex);
                    }
                    catch (Exception ex)
                    {
                        SaveException(ex);
                        // A return inside the try still runs the finally, so the lock is always
                        // released.
                        return;
                    }

                    App.DownloadVouchersManager.Remove(item);
                }
            }
            finally
            {
                DownloadVouchersLock.Release();
            }
        }

        public async Task<ICollection<WalletCarnet>> DeleteCarnet(long carnetId)
        {
            try
            {
                var carnetList = CarnetList(carnetId);
                var storage = carnetList == null ? null : CarnetFile(carnetList).Read();
                if (storage != null)
                {
                    var country = storage.Carnet.CountryOrigin;
                    // The delete goes to the carnet's origin country. With create set to false, no
                    // new device id is ever made here.
                    await _nicsProxyClient.DeleteCarnet(country, DeviceForCountry(country, false), carnetId);
                    if (!string.Equals(country, CountryId, StringComparison.OrdinalIgnoreCase))
                    {
                        await _nicsProxyClient.RemoveOtherCountryCarnet(CountryId, Device, carnetId, country);
                    }

                    // Local files are removed only after the server calls succeed. Any exception
                    // leaves the carnet on the device and is only recorded.
                    RemoveCarnet(carnetList);
                }
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }

            // Returns the current list whether or not the deletion took place.
            return Carnets();
        }

        private static void RemoveCarnet(CarnetList carnetList)
        {
            ClearCarnet(carnetList);
            var list = CarnetListFile.Read() ?? new List<CarnetList>();
            // The index is rewritten without the id after ClearCarnet has run.
            CarnetListFile.Write(list.Where(c => c.Id != carnetList.Id).ToList());
        }

        /// <summary>
        /// Makes the device hold the carnets the server lists for the user: missing ones are
        /// fetched, and ones no longer listed are removed.
        /// </summary>
        public async Task<ICollection<WalletCarnet>> SynchronizeCarnets()
        {
            try
            {
                // The user's own country lists the user's carnets from every country, each with
                // its country.
                var carnets = await _nicsProxyClient.GetSmartphoneUserCarnets(CountryId, Device);
                // Only carnets missing from the index are fetched; carnets already held are not
                // refreshed here.
                foreach (var carnet in carnets.Where(c => CarnetList(c.CarnetId) == null))
                {
                    var device = DeviceForCountry(carnet.Country, false);
                    // With no saved device for that country, a signature is requested from the
                    // user's country, a device id is created, and the other country is introduced
                    // to it before the refresh. For the user's own country, DeviceForCountry
                    // returns Device, so this branch is never taken.
                    if (device == null)
                    {
                        var forwardSignature = await _nicsProxyClient.AskOtherCountry(CountryId, Device, carnet.Country);
                        device = DeviceForCountry(carnet.Country, true);
                        await _nicsProxyClient.FromOtherCountry(carnet.Country, device, forwardSignature);
                    }

                    var result = await _nicsProxyClient.Refresh(carnet.Country, device, carnet.CarnetId);
                    await SaveOrUpdate(null, result, TravelCountries());
                }

                // Runs after the additions, on a fresh read of the index. Carnets just added are
                // in carnets, so they stay.
                foreach (var carnetList in (CarnetListFile.Read() ?? new List<CarnetList>()).Where(l => carnets.All(c => c.CarnetId != l.Id)))
                {
                    RemoveCarnet(carnetList);
                }

                // Reached only when the whole sync succeeded; any exception leaves the flag as it
                // was.
                _firstSync = false;
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }

            return Carnets();
        }

        /// <summary>
        /// Fetches the server's copy of a carnet the wallet holds; an unknown id does nothing.
        /// </summary>
        private async Task DoRefreshCarnet(long carnetId)
        {
            var carnetList = CarnetList(carnetId);
            var storage = carnetList == null ? null : CarnetFile(carnetList).Read();
            if (storage == null)
            {
                return;
            }

            var country = storage.Carnet.CountryOrigin;
            // The refresh goes to the carnet's origin country with the device saved for it.
            var carnet = await _nicsProxyClient.Refresh(country, DeviceForCountry(country, false), carnetId);
            // Passing the existing entry means SaveOrUpdate finds the id already in the index and
            // does not rewrite it.
            await SaveOrUpdate(carnetList, carnet, TravelCountries());
        }

        /// <summary>
        /// Returns the stored details when the refresh fails.
        /// </summary>
        public async Task<WalletCarnetDetails> RefreshCarnet(long id)
        {
            try
            {
                await DoRefreshCarnet(id);
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }

            // Read back from the file, so after a failed refresh this is the previously stored
            // state, or null for an unknown id.
            return CarnetDetails(id);
        }

        /// <summary>
        /// The attachment's content as Base64, downloaded once and then read from the device; null
        /// for an unknown carnet or attachment.
        /// </summary>
        public string GetFile(long carnetId, long fileId)
        {
            var storage = WalletCarnet(carnetId);
            var attachment = storage?.Carnet.Attachments?.FirstOrDefault(a => a.Id == fileId);
            if (attachment == null)
            {
                return null;
            }

            var file = AttachementBytes(storage, attachment);
            // Downloaded only when no local copy exists; a stored attachment is never fetched
            // again.
            if (!file.Exists())
            {
                var country = storage.Carnet.CountryOrigin;
                // GetFile is synchronous, so it blocks on the download. Any failure there reaches
                // the caller, because nothing here catches it.
                file.Write(_nicsProxyClient.DownloadAttachment(country, DeviceForCountry(country, false), carnetId, fileId).GetAwaiter().GetResult());
            }

            return Convert.ToBase64String(file.Read());
        }

        #endregion

        #region Travel codes

        public WalletCarnetWithQr CarnetTravel(string travelId)
        {
            // Splits the combined travel id into a carnet id and a travel GUID. An id that cannot
            // be parsed gives null.
            if (!CombinedId.Parse(travelId, out var carnetId, out var travelGuid))
            {
                return null;
            }

            var storage = WalletCarnet(carnetId);
            // Null for an unknown carnet. An unknown travel instead gives an empty Codes list,
            // because QrCodes then yields nothing.
            return storage == null
                ? null
                : new WalletCarnetWithQr {IsReadOnly = storage.IsReadOnly, Carnet = storage.Carnet, Codes = QrCodes(storage, travelGuid).ToList()};
        }

        /// <summary>
        /// The codes of a travel, in the order they are used: the carnet's validation, the
        /// departure, each transit's entry and exit, then the arrival. The QR holds the carnet
        /// number, the transaction code and the travel's goods information.
        /// </summary>
        private static IEnumerable<WalletQrCode> QrCodes(StorageCarnet carnet, Guid travelId)
        {
            var travelStorage = carnet.Travels?.FirstOrDefault(t => t.Id == travelId);
            var travel = travelStorage?.Travel;
            if (travel == null)
            {
                yield break;
            }

            var infos = new QrCodeTransactionPreparationInfos();
            // The same infos object is serialized into every QR of the travel.
            travel.CopyTo(infos);

            WalletQrCode Code(TransactionType? type, byte? index, string countryId, bool approved, ShareVoucherCodeType codeType, byte? transitIndex = null)
            {
                // A null index matches any index, as for the validation code. When several codes
                // match, the first one wins.
                var code = carnet.Codes?.FirstOrDefault(c => c.Type == type && (index == null || c.Index == index));
                return code == null
                    ? null
                    : new WalletQrCode
                    {
                        Code = code,
                        CountryId = countryId,
                        TravelNumber = travel.Number,
                        Qr = JsonConvert.SerializeObject(new QrCodeTransactionPreparation {CarnetNumber = carnet.Carnet.Number, TransactionCode = code.TransactionCode, Infos = infos}),
                        HasBeenApproved = approved,
                        CodeType = codeType,
                        TransitIndex = transitIndex
                    };
            }

            // Entries can be null, from a missing code or a travel with no From type; the loop at
            // the end filters them out.
            var codes = new List<WalletQrCode>
            {
                Code(TransactionType.Validation, null, travel.FromId, carnet.ValidationApproved, ShareVoucherCodeType.Validation),
                travel.FromType == null ? null : Code(travel.FromType, travel.FromIndex, travel.FromId, travelStorage.FromApproved, ShareVoucherCodeType.TravelFrom)
            };
            // Each transit adds its entry code and then its exit code, with its position as
            // TransitIndex; for example, two transits give indices 0, 0, 1, 1.
            for (var i = 0; i < (travel.Transits?.Count ?? 0); i++)
            {
                var transit = travel.Transits[i];
                codes.Add(Code(TransactionType.TransitIn, transit.InIndex, transit.ViaId, transit.InCodeApproved, ShareVoucherCodeType.TransitIn, (byte)i));
                codes.Add(Code(TransactionType.TransitOut, transit.OutIndex, transit.ViaId, transit.OutCodeApproved, ShareVoucherCodeType.TransitOut, (byte)i));
            }

            codes.Add(travel.ToType == null ? null : Code(travel.ToType, travel.ToIndex, travel.ToId, travelStorage.ToApproved, ShareVoucherCodeType.TravelTo));
            // Missing codes drop out here, so the result can be shorter than the travel's list of
            // stops.
            foreach (var code in codes.Where(c => c != null))
            {
                yield return code;
            }
        }

        /// <summary>
        /// Marks the code of that type and index as approved wherever a travel of the carnet uses
        /// it; false when no stored carnet or travel uses it.
        /// </summary>
        public bool CodeApproved(long carnetId, TransactionType type, byte index)
        {
            var file = CarnetFile(carnetId);
            var storage = file?.Read();
            if (storage == null)
            {
                return false;
            }

            // Records whether any flag was set; each chained assignment below also sets it.
            var approved = false;
            if (type == TransactionType.Validation)
            {
                // The validation code belongs to the carnet, so it is marked even when no travel
                // exists.
                storage.ValidationApproved = approved = true;
            }

            foreach (var travel in storage.Travels ?? new List<WalletTravelStorage>())
            {
                // A byte? compared with a byte, so a null FromIndex never matches.
                if (travel.Travel.FromType == type && travel.Travel.FromIndex == index)
                {
                    travel.FromApproved = approved = true;
                }

                if (travel.Travel.ToType == type && travel.Travel.ToIndex == index)
                {
                    travel.ToApproved = approved = true;
                }

                // Transit matches ignore the travel's From and To, so every transit of every
                // travel with that index is marked.
                foreach (var transit in travel.Travel.Transits ?? new List<WalletTransit>())
                {
                    if (type == TransactionType.TransitIn && transit.InIndex == index)
                    {
                        transit.InCodeApproved = approved = true;
                    }

                    if (type == TransactionType.TransitOut && transit.OutIndex == index)
                    {
                        transit.OutCodeApproved = approved = true;
                    }
                }
            }

            // The file is written only when something changed; an unmatched type and index leave
            // it untouched.
            if (approved)
            {
                file.Write(storage);
            }

            return approved;
        }

        private static void ShareVoucher(string url, string title)
            => Share.RequestAsync(new ShareTextRequest {Uri = url, Title = title});

        #endregion

        /// <summary>
        /// Tells the page of a newer APK than the running one, through the special callback id.
        /// </summary>
        private async Task CheckLatestApk()
        {
            // The flag keeps checks from overlapping. With no country yet, there is no server to
            // ask.
            if (_apkCheckInProgress || CountryId == null)
            {
                return;
            }

            _apkCheckInProgress = true;
            try
            {
                var apk = await _nicsProxyClient.GetAvailableApk(CountryId);
                // Only a strictly higher version code is reported. A null reply means no APK is on
                // offer.
                if (apk != null && apk.VersionCode > App.VersionCode)
                {
                    InvokeReply(SharedObjectConstants.SpecialCallbackNewApk, apk);
                }
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }
            finally
            {
                // Cleared in the finally, so a failed check does not block the next one.
                _apkCheckInProgress = false;
            }
        }
    }
}
