/*
 * Prepares, saves and maps the travels recorded on a carnet, lists countries, reports the app
 * version and records scanned transaction-validation QR codes. Saving a travel reads the carnet's
 * storage file and edits its travel list in place. It then sends the travel through the proxy
 * client, maps the server's reply back into the same local object and writes the file only after
 * that round trip succeeds. The Map overloads convert between wallet models and data contracts,
 * passing country ids through CombinedId.Combine and CombinedId.Extract. Failures are logged with
 * SaveException and returned as result objects with message keys, fallback values or null instead
 * of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Common.Services;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;
using Beldevia.Mercury.Wallet.Code;
using Beldevia.Mercury.Wallet.Files;
using Beldevia.Mercury.Wallet.Impl;
using Beldevia.Mercury.Wallet.JavascriptInterface;
using Beldevia.Mercury.Wallet.Models;
using Device = Beldevia.Mercury.Common.Services.DataContracts.Device;
using Travel = Beldevia.Mercury.Common.Services.DataContracts.Travel;
using Transit = Beldevia.Mercury.Common.Services.DataContracts.Transit;

namespace Beldevia.Mercury.Wallet
{
    internal partial class AppImplementation : IApp, ISharedObject, IJsApp
    {
        /// <summary>
        /// Builds the data for a new-travel screen by asking the proxy which customs territories
        /// the carnet can reach, then adding local carnet state. A missing storage or carnet gives
        /// CarnetNotFound. A PermissionDenied fault gives AuthenticationError, and any other
        /// failure falls through to TravelPrepareNotPossible.
        /// </summary>
        private async Task<WalletCarnetPrepareTravel> CarnetPrepareTravel(StorageCarnet storage)
        {
            var carnet = storage?.Carnet;
            if (carnet == null)
            {
                return new WalletCarnetPrepareTravel
                       {
                               Success = false, ErrorMessage = "CarnetNotFound"
                       };
            }

            try
            {
                // The carnet's origin country picks both the country sent to the proxy and the
                // device used for the call.
                var ownerCountryId = storage.Carnet.CountryOrigin;
                var device = DeviceForCountry(ownerCountryId, false);
                var prepareTravelInfos = await _nicsProxyClient.PrepareTravelAsync(ownerCountryId, device, carnet.Id);
                var transitCountries = new List<WalletCountry>(
                                                               prepareTravelInfos.DomesticCustomsTerritories.Length +
                                                               prepareTravelInfos.ForeignCustomsTerritories.Length);
                transitCountries.AddRange(prepareTravelInfos.DomesticCustomsTerritories.Select(Map));
                transitCountries.AddRange(prepareTravelInfos.ForeignCustomsTerritories.Select(Map));
                // The sort ignores case; string.Compare orders a null name before any non-null
                // one.
                transitCountries.Sort(Comparer<WalletCountry>.Create((s1, s2) => string.Compare(s1?.Name,s2?.Name, StringComparison.OrdinalIgnoreCase)));

                List<WalletCountry> allowedCountries;
                // OtherCountry is appended after sorting, so it stays last in the allowed list.
                if (carnet.AllowUseOutOfChain)
                {
                    allowedCountries = new List<WalletCountry>(transitCountries.Count + 1);
                    allowedCountries.AddRange(transitCountries);
                    allowedCountries.Add(OtherCountry);
                }
                else
                {
                    // Without out-of-chain use, the allowed list is the same List instance as the
                    // transit list, not a copy.
                    allowedCountries = transitCountries;
                }

                // A new travel starts where the last saved travel ended. With no saved travels it
                // starts at the carnet's origin, in combined-id form.
                var previousCountry = storage.Travels.AnyNullSafe()
                        ? storage.Travels![storage.Travels.Count - 1].Travel.ToId
                        : CombinedId.Combine(carnet.Origin);

                return new WalletCarnetPrepareTravel
                       {
                               Success = true,
                               Id = carnet.Id,
                               Number = carnet.Number,
                               PreviousCountry = previousCountry,
                               AllowedCountries = allowedCountries,
                               TransitCountries = transitCountries,
                               DomesticCountries = prepareTravelInfos.DomesticCustomsTerritories
                                                                     .Select(d => CombinedId.Combine(d))
                                                                     .ToList(),
                               TransitPossible = carnet.Transit > 0,
                               TransitRemaining = carnet.RemainingTransitIn +carnet.RemainingTransitOut > 0
                       };
            }
            catch (FaultException<ServiceOperationFault> ex)
            {
                // Faults with any other code are only logged here and end in the generic
                // TravelPrepareNotPossible result below.
                SaveException(ex);
                if (ex.Detail.Code == ErrorCode.PermissionDenied)
                {
                    return new WalletCarnetPrepareTravel
                           {
                                   Success = false, ErrorMessage = "AuthenticationError"
                           };
                }
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }

            return new WalletCarnetPrepareTravel
                   {
                           Success = false, ErrorMessage = "TravelPrepareNotPossible"
                   };
        }

        /// <summary>
        /// Creates a travel when its Id is Guid.Empty, otherwise replaces an editable stored
        /// travel. It then renumbers the list, sends the travel to the server and stores the
        /// server's version. Validation faults on known properties become deduplicated message
        /// keys; any other failure gives TravelSaveError.
        /// </summary>
        public async Task<SaveTravelResponse> SaveTravel(WalletTravel travel)
        {
            try
            {
                // A missing carnet, file or file content all end in CarnetNotFound.
                var carnet = CarnetList(travel.CarnetId);
                var file = carnet == null ? null : CarnetFile(carnet);
                var storage = file?.Read();
                if (storage == null)
                {
                    return new SaveTravelResponse {Success = false, ErrorMessages = new[] {"CarnetNotFound"}};
                }

                // Stored data may have no travel list yet; creating one here lets the add and
                // renumber steps run without null checks.
                storage.Travels ??= new List<WalletTravelStorage>();
                WalletTravelStorage travelStorage;
                if (travel.Id == Guid.Empty)
                {
                    travel.Id = Guid.NewGuid();
                    travelStorage = new WalletTravelStorage {Travel = travel};
                    storage.Travels.Add(travelStorage);
                }
                else
                {
                    // A stored travel is saved only when it is found and allows at least partial
                    // editing. Otherwise the method returns TravelNotFound before anything is
                    // sent.
                    travelStorage = storage.Travels.FirstOrDefault(c => c.Id == travel.Id);
                    if (travelStorage?.Travel == null || !travelStorage.Travel.AllowTravelPartialEdit)
                    {
                        return new SaveTravelResponse {Success = false, ErrorMessages = new[] {"TravelNotFound"}};
                    }
                }

                // Drops the carnet reference and resets every approval flag, for departure,
                // arrival and each transit code, so an edited travel keeps no earlier approval.
                travel.Carnet = null;
                travelStorage.Travel = travel;
                travelStorage.FromApproved = false;
                travelStorage.ToApproved = false;
                if (travelStorage.Travel.Transits != null && travelStorage.Travel.Transits.Count > 0)
                {
                    foreach (var transit in travelStorage.Travel.Transits)
                    {
                        transit.InCodeApproved = false;
                        transit.OutCodeApproved = false;
                    }
                }

                // Numbers are reassigned 1..n in list order on every save; with two stored
                // travels, a newly appended one becomes 3.
                var index = 0;
                foreach (var listTravel in storage.Travels)
                {
                    listTravel.Travel.Number = ++index;
                }

                var ownerCountryId = storage.Carnet.CountryOrigin;
                var device = DeviceForCountry(ownerCountryId, false);
                // The travel is converted with Map(WalletTravel) and sent under the carnet's
                // origin country. Customs offices are fetched afterwards for mapping
                // pre-declarations.
                var result = await _nicsProxyClient.UpdateTravelAsync(ownerCountryId, device, Map(travel));
                var customs = await PreDeclarationCustomsOfficesAsync();

                // The server's travel is mapped into the existing local object, so fields that Map
                // does not write keep their local values.
                travelStorage.Travel =
                        Map(result.Travel, travelStorage.Travel, TravelCountries(), customs);

                // The file is written only after the server call, the mapping and this computation
                // have all succeeded. Any exception leaves the file as it was.
                StorageComputer.Compute(storage, result.Tokens);
                file.Write(storage);
                return new SaveTravelResponse {Success = true};
            }
            catch (FaultException<ServiceOperationFault> ex)
            {
                SaveException(ex);
                if (ex.Detail.Code == ErrorCode.ValidationFailed && ex.Detail.ValidationErrors != null)
                {
                    // Using a set means errors on both From and To still give a single
                    // NoCodeRemaining. Property names not listed add nothing.
                    var messages = new HashSet<string>();
                    foreach (var error in ex.Detail.ValidationErrors)
                    {
                        switch (error.PropertyName)
                        {
                        case "From":
                        case "To":
                        case "Transits":
                            messages.Add("NoCodeRemaining");
                            break;

                        case "DefinitiveImportationGoods":
                            messages.Add("ArticleInDouble");
                            break;

                        case "UndergoneProcesAbroadGoods":
                            messages.Add("ArticleMustBeDeclared");
                            break;
                        }
                    }
                    // When no error names a known property, the method continues to the generic
                    // TravelSaveError response.
                    if (messages.Count > 0)
                    {
                        return new SaveTravelResponse
                               {
                                       Success = false, ErrorMessages = messages
                               };
                    }
                }
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }

            return new SaveTravelResponse
                   {
                           Success = false, ErrorMessages = new[] {"TravelSaveError"}
                   };
        }

        /// <summary>
        /// Converts a wallet travel to the service contract. FromIndex, ToIndex and
        /// pre-declarations are not sent, and a null transit list stays null.
        /// </summary>
        private static Travel Map(WalletTravel walletTravel)
        {
            var travel = new Travel
                     {
                             Id = walletTravel.Id,
                             Number = walletTravel.Number,
                             Name = walletTravel.Name,
                             CarnetId = walletTravel.CarnetId,
                             From = CombinedId.Extract(walletTravel.FromId),
                             To = CombinedId.Extract(walletTravel.ToId),
                             IntendedUsedAt = walletTravel.IntendedUsedAt,
                             MeanOfTransport = walletTravel.MeanOfTransport.ToDataContract(),
                             Transits = walletTravel.Transits?.Select(Map).ToArray(),
                             DeclaredGoods = walletTravel.DeclaredGoods,
                             DefinitiveImportationGoods = walletTravel.DefinitiveImportationGoods,
                             UndergoneProcesAbroadGoods = walletTravel.UndergoneProcesAbroadGoods,
                             PackagingDetails = walletTravel.PackagingDetails,
                             DocumentsPresented = walletTravel.DocumentsPresented,
                             Remarks = walletTravel.Remarks,
                     };
            travel.FromType = walletTravel.FromType?.ToDataContract();
            travel.ToType = walletTravel.ToType?.ToDataContract();
            return travel;
        }

        /// <summary>
        /// Copies a server travel into the given wallet travel, or into a new one when null, and
        /// returns it. Null lists on either side are replaced with empty ones first, so the
        /// contract's Transits and PreDeclarations arrays are changed as well.
        /// </summary>
        private static WalletTravel Map(Travel travel, WalletTravel? walletTravel, IReadOnlyCollection<WalletCountry> countries, ICollection<CustomsOfficeElement> customs)
        {
            walletTravel ??= new WalletTravel();
            walletTravel.Transits ??= new List<WalletTransit>();
            travel.Transits ??= Array.Empty<Transit>();
            
            walletTravel.Id = travel.Id;
            walletTravel.Number = travel.Number;
            walletTravel.Name = travel.Name;
            walletTravel.CarnetId = travel.CarnetId;
            walletTravel.FromId = CombinedId.Combine(travel.From);
            walletTravel.ToId = CombinedId.Combine(travel.To);
            walletTravel.IntendedUsedAt = travel.IntendedUsedAt;
            walletTravel.MeanOfTransport = travel.MeanOfTransport.ToModel();
            walletTravel.DeclaredGoods = travel.DeclaredGoods;
            walletTravel.DefinitiveImportationGoods = travel.DefinitiveImportationGoods;
            walletTravel.UndergoneProcesAbroadGoods = travel.UndergoneProcesAbroadGoods;
            walletTravel.PackagingDetails = travel.PackagingDetails;
            walletTravel.DocumentsPresented = travel.DocumentsPresented;
            walletTravel.Remarks = travel.Remarks;
            walletTravel.FromType = travel.FromType?.ToModel();
            walletTravel.FromIndex = travel.FromIndex;
            walletTravel.ToType = travel.ToType?.ToModel();
            walletTravel.ToIndex = travel.ToIndex;
            // Partial editing stays allowed on a read-only travel while any transit is not
            // read-only. For example, a read-only travel with one editable transit gets full false
            // and partial true.
            walletTravel.AllowTravelFullEdit = !travel.ReadOnly;
            walletTravel.AllowTravelPartialEdit = walletTravel.AllowTravelFullEdit || travel.Transits.Any(t => !t.ReadOnly);
            // Names come from the given country list and are null when an id is not in it.
            walletTravel.FromName = LoadName(walletTravel.FromId, countries);
            walletTravel.ToName = LoadName(walletTravel.ToId, countries);

            // The local transit list is trimmed from the end, or padded with unapproved entries,
            // until its length matches the server's. Entries are then overwritten by position:
            // with 3 local and 2 server transits, the third is dropped and the first two are
            // refreshed.
            while (walletTravel.Transits.Count > travel.Transits.Length)
            {
                walletTravel.Transits.RemoveAt(walletTravel.Transits.Count - 1);
            }

            while (walletTravel.Transits.Count < travel.Transits.Length)
            {
                walletTravel.Transits.Add(new WalletTransit
                                {
                                        InCodeApproved = false, OutCodeApproved = false
                                });
            }

            // Map(WalletTransit, Transit) leaves the approval flags untouched, so entries that
            // were already there keep them.
            for (var i = 0; i < travel.Transits.Length; i++)
            {
                Map(walletTravel.Transits[i], travel.Transits[i]);
            }

            // Pre-declarations are resized the same way, by trimming from the end and appending
            // empty entries, then mapped by index using the customs office list.
            travel.PreDeclarations ??= Array.Empty<PreDeclaration>();
            walletTravel.PreDeclarations ??= new List<WalletPreDeclaration>();
            while (walletTravel.PreDeclarations.Count > travel.PreDeclarations.Length)
            {
                walletTravel.PreDeclarations.RemoveAt(walletTravel.PreDeclarations.Count - 1);
            }
            while (walletTravel.PreDeclarations.Count < travel.PreDeclarations.Length)
            {
                walletTravel.PreDeclarations.Add(new WalletPreDeclaration());
            }

            for (var i = 0; i < travel.PreDeclarations.Length; i++)
            {
                Map(travel.PreDeclarations[i], walletTravel.PreDeclarations[i], customs);
            }

            return walletTravel;
        }

        /// <summary>
        /// Matches on exact Id; the first match wins, and null is returned when nothing matches.
        /// </summary>
        private static string? LoadName(string countryId, IEnumerable<WalletCountry> countries)
        {
            return countries.FirstOrDefault(c => c.Id == countryId)?.Name;
        }

        private static Transit Map(WalletTransit tr)
        {
            return new Transit
                   {
                           Via = CombinedId.Extract(tr.ViaId),
                           ViaLocation = tr.ViaLocation,
                           Transport = tr.Transport.ToDataContract(),
                           InIndex = tr.InIndex,
                           OutIndex = tr.OutIndex,
                           ReadOnly = tr.TransitReadOnly
                   };
        }

        /// <summary>
        /// Writes every contract field onto the existing wallet transit but leaves InCodeApproved
        /// and OutCodeApproved unchanged.
        /// </summary>
        private static void Map(WalletTransit dst, Transit src)
        {
            dst.ViaId = CombinedId.Combine(src.Via);
            dst.ViaLocation = src.ViaLocation;
            dst.Transport = src.Transport.ToModel();
            dst.InIndex = src.InIndex;
            dst.OutIndex = src.OutIndex;
            dst.TransitReadOnly = src.ReadOnly;
        }

        /// <summary>
        /// Reads the locally stored countries, filters them, maps them and sorts them by name with
        /// the default string comparer. When the stored data is missing or reading fails, it
        /// schedules DownloadCountries and returns null.
        /// </summary>
        public ICollection<WalletCountry> Countries(Func<Country, bool> filter)
        {
            ICollection<WalletCountry>? countries;
            try
            {
                // A stored result whose Countries is null makes Where throw, and the catch below
                // turns that into null too.
                countries = CountriesAndCustomsTerritories.Read()
                                                          ?.Countries.Where(filter)
                                                          .Select(Map)
                                                          .OrderBy(c => c.Name)
                                                          .ToList();
            }
            catch (Exception ex)
            {
                SaveException(ex);
                countries = null;
            }

            if (countries == null)
            {
                PlanTask(DownloadCountries);
            }

            return countries;
        }

        public ICollection<WalletCountry> RegisterCountries()
        {
            return Countries(c => c.AllowRegistration);
        }

        /// <summary>
        /// Plain countries keep their raw Id, whereas customs territories below use the combined
        /// form.
        /// </summary>
        private static WalletCountry Map(Country c)
        {
            return new WalletCountry
                   {
                           Id = c.Id, Name = c.Name
                   };
        }

        private static WalletCountry Map(CustomsTerritoryElement c)
        {
            return new WalletCountry
                   {
                           Id = CombinedId.Combine(c), Name = c.Name
                   };
        }

        /// <summary>
        /// Returns "appVersion (environment)", with the environment formatted by the F specifier. A
        /// missing AppDelegate leaves the version part empty, and any exception gives "Unknown".
        /// </summary>
        public string Version()
        {
            try
            {
                var appVersion = AppDelegate?.AppVersion();
                var environment = _nanoDept.Resolve<IEnvironmentLoader>().Current;
                return $"{appVersion} ({environment:F})";
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }

            return "Unknown";
        }

        /// <summary>
        /// Opens the scanner, deserializes its text as JSON into T and returns a pair of value and
        /// exception. A blank scan gives (null, null), which callers read as a cancel. A missing
        /// scanner, invalid JSON or a null result is logged and returned as (null, exception)
        /// instead of being thrown.
        /// </summary>
        private async Task<Tuple<T?, Exception?>> ScanQr<T>() where T : class
        {
            try
            {
                var scanTask = AppDelegate?.OpenQrCodeScanner();
                if (scanTask == null)
                {
                    throw new InvalidOperationException("No OpenQrCodeScanner configured");
                }

                var result = await scanTask;
                if (string.IsNullOrWhiteSpace(result))
                {
                    return new Tuple<T?, Exception?>(null, null);
                }

                var value = JsonConvert.DeserializeObject<T>(result);
                // JSON text such as the literal null deserializes to null, which counts as a
                // failure rather than a cancel.
                if (value == null)
                {
                    throw new Exception("Result is null");
                }

                return new Tuple<T?, Exception?>(value, null);
            }
            catch (Exception ex)
            {
                SaveException(ex);

                return new Tuple<T?, Exception?>(null, ex);
            }
        }

        /// <summary>
        /// Scans a transaction-validation QR code and records it in the storage of the carnet the
        /// code names. A scan failure gives Error and a blank scan gives Canceled. A missing carnet
        /// file or any later exception also gives Error.
        /// </summary>
        public async Task<QrCodeResponse> StartScanQrCode()
        {
            var (qr, failure) = await ScanQr<QrCodeTransactionValidation>();

            if (failure != null)
            {
                return QrCodeResponse.Error();
            }

            if (qr == null)
            {
                return QrCodeResponse.Canceled_();
            }

            try
            {
                var file = CarnetFile(qr.CarnetId);
                var storage = file?.Read();
                if (storage == null)
                {
                    return QrCodeResponse.Error();
                }

                storage.QrCodes ??= new List<TransactionValidationQrCode>();

                // The record is stored whether or not IsValid accepts it, with its validity and
                // error key kept on the record.
                var content = new TransactionValidationQrCode
                              {
                                      Id = Guid.NewGuid(),
                                      Valid = IsValid(storage, qr, out var errorKey),
                                      ErrorKey = errorKey,
                                      Content = qr,
                              };
                storage.QrCodes.Add(content);

                file.Write(storage);

                // The returned id joins the carnet id and the new record id through
                // CombinedId.Combine.
                return QrCodeResponse.Success_(CombinedId.Combine(storage.Carnet.Id, content.Id));
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }

            return QrCodeResponse.Error();
        }
    }
}
