/*
 * Handles a carnet's pre-declarations and their attached documents: deleting a pre-declaration,
 * listing, uploading and removing PDF files, and mapping between edit, data-contract and wallet
 * models. Delete, upload and remove resolve the carnet's list, open its carnet file, read the
 * whole storage, change it in memory and write all of it back. Delete and upload call the remote
 * proxy before changing storage, so the local file is only rewritten after that call returns.
 * Errors are passed to SaveException, which logs them to the console and a timestamped cache file,
 * and are returned as responses carrying Trads key names or "Error". The file also keeps the
 * customs-office list cached for an hour, routes web-view links to the system, and holds shared
 * static state.
 */
using Beldevia.Mercury.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Beldevia.Mercury.Common.Converters;
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Common.Services;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;
using Beldevia.Mercury.Wallet.Api;
using Beldevia.Mercury.Wallet.Code;
using Beldevia.Mercury.Wallet.Files;
using Beldevia.Mercury.Wallet.Impl;
using Beldevia.Mercury.Wallet.JavascriptInterface;
using Beldevia.Mercury.Wallet.Models;
using Xamarin.Essentials;

namespace Beldevia.Mercury.Wallet
{
    internal partial class AppImplementation : IApp, ISharedObject, IJsApp
    {
        private static bool _apkCheckInProgress = false;

        #region PreDeclarations

        public async Task<PreDeclarationResponse> DeletePreDeclaration(long carnetId, Guid preDeclarationId)
        {
            try
            {
                // Any missing link (no list, no file, nothing read, no Travels) ends in the same
                // CarnetNotFound response.
                var carnetList = CarnetList(carnetId);
                var file = carnetList == null ? null : CarnetFile(carnetList);
                var storage = file?.Read();
                if (storage?.Travels == null)
                {
                    return new PreDeclarationResponse
                    {
                        Success = false,
                        ErrorMessages = new[] { nameof(Trads.CarnetNotFound) }
                    };
                }
                // Travels whose PreDeclarations is null are skipped, so Any is never called on
                // null.
                var travelStorage = storage.Travels.FirstOrDefault(c => c.Travel.PreDeclarations != null && c.Travel.PreDeclarations.Any(p => p.Id == preDeclarationId));
                // A travel that exists but has AllowTravelFullEdit false is reported the same way
                // as a missing one, as TravelNotFound.
                if (travelStorage?.Travel == null || !travelStorage.Travel.AllowTravelFullEdit)
                {
                    return new PreDeclarationResponse
                    {
                        Success = false,
                        ErrorMessages = new[] { nameof(Trads.TravelNotFound) }
                    };
                }
                // First cannot throw here, because the travel was chosen by the same Id test.
                var preDeclarationStorage = travelStorage.Travel.PreDeclarations.First(c => c.Id == preDeclarationId);
                var country = storage.Carnet.CountryOrigin;
                // The device comes from the carnet's country of origin, not from the app's current
                // CountryId.
                var device = DeviceForCountry(country, false);
                // The remote delete runs before the local removal. If it throws, the
                // pre-declaration stays in storage, the file is not written, and a catch block
                // builds the response.
                await _nicsProxyClient.DeletePreDeclaration(country, device, storage.Carnet.Id, preDeclarationId);
                travelStorage.Travel.PreDeclarations.Remove(preDeclarationStorage);

                // The whole storage object is written back, not just the changed travel.
                file.Write(storage);

                return new PreDeclarationResponse { Success = true };
            }
            catch (FaultException<ServiceOperationFault> fex)
            {
                SaveException(fex);
                // Only a TravelReadonly fault that carries validation errors gets the
                // delete-specific message; every other fault falls through to the generic
                // TravelSaveError below.
                if (fex.Detail.Code == ErrorCode.TravelReadonly && fex.Detail.ValidationErrors != null)
                {
                    return new PreDeclarationResponse { Success = false, ErrorMessages = new[] { nameof(Trads.PreDeclarationDeleteError) } };
                }
            }
            catch (Exception ex)
            {
                SaveException(ex);
            }
            // Reached by every exception and by any fault that did not return above.
            return new PreDeclarationResponse { Success = false, ErrorMessages = new[] { nameof(Trads.TravelSaveError) } };
        }

        public PreDeclarationDocumentsResponse PreDeclarationDocuments(long carnetId)
        {
            try
            {
                var storage = WalletCarnet(carnetId);
                if (storage == null)
                {
                    // default of this reference type is null, so a missing carnet gives the caller
                    // null, not a Success = false response.
                    return default;
                }

                return PreDeclarationDocumentsResponse(storage);
            }
            catch (Exception ex)
            {
                SaveException(ex);
                return new PreDeclarationDocumentsResponse { Success = false, ErrorMessage = "Error" };
            }
        }

        private static PreDeclarationDocumentsResponse PreDeclarationDocumentsResponse(StorageCarnet storage)
        {
            // Null Attachments are replaced with an empty array on the stored object itself, so
            // the Length and foreach below never see null.
            storage.Carnet.Attachments ??= Array.Empty<WalletAttachment>();
            var carnetAttachments = new List<WalletAttachment>(storage.Carnet.Attachments.Length);
            var attachments = new List<WalletAttachment>(storage.Carnet.Attachments.Length);

            // Example: attachments of types PreDeclarationCarnetA, PreDeclarationDocument and some
            // other type produce one carnet attachment and one document; attachments of any other
            // type are left out of both lists.
            foreach (var attachment in storage.Carnet.Attachments)
            {
                switch (attachment.Type)
                {
                    case WalletAttachmentType.PreDeclarationCarnetA:
                    case WalletAttachmentType.PreDeclarationCarnetOfficial:
                        carnetAttachments.Add(attachment);
                        break;
                    case WalletAttachmentType.PreDeclarationDocument:
                        attachments.Add(attachment);
                        break;
                    default:
                        continue;
                }
            }

            return new PreDeclarationDocumentsResponse
            {
                Success = true,
                CarnetId = storage.Carnet.Id,
                CarnetNumber = storage.Carnet.Number,
                CarnetAttachments = carnetAttachments,
                Attachments = attachments
            };
        }

        public async Task<PreDeclarationDocumentsResponse> PreDeclarationsAddFile(long carnetId)
        {
            try
            {
                // Limits the picker to PDF, using each platform's own form of type identifier
                // (uniform type, MIME type, file extension).
                var customFileType = new FilePickerFileType(new Dictionary<DevicePlatform, IEnumerable<string>>
                {
                { DevicePlatform.iOS, new[] { "com.adobe.pdf" } },
                { DevicePlatform.Android, new[] { "application/pdf" } },
                { DevicePlatform.UWP, new[] { ".pdf" } },
                });

                var options = new PickOptions
                {
                    PickerTitle = "Please select a file",
                    FileTypes = customFileType
                };

                // A null AppDelegate and a null returned task both lead to this exception, which
                // the catch below turns into an "Error" response.
                var pickTask = AppDelegate?.PickAndShow(options);
                if (pickTask == null)
                {
                    throw new InvalidOperationException("No PickAndShow configured");
                }

                var pickedFile = await pickTask;

                // When no file comes back, the method returns null and reads no storage.
                if (pickedFile == null)
                {
                    return null;
                }

                var carnetList = CarnetList(carnetId);
                var file = carnetList == null ? null : CarnetFile(carnetList);
                var storage = file?.Read();
                // The file has already been picked at this point, but nothing is uploaded when the
                // carnet cannot be resolved.
                if (storage == null)
                {
                    return null;
                }

                var country = storage.Carnet.CountryOrigin;
                var device = DeviceForCountry(country, false);

                // The picked file is streamed to the proxy. The attachment saved locally takes its
                // Id, names and type from the returned upload result, not from the picked file.
                var uploadedFile = await _nicsProxyClient.UploadPreDeclarationFile(country, device, carnetId, pickedFile.FileName, await pickedFile.OpenReadAsync(), pickedFile.ContentType);

                storage.Carnet.Attachments = storage.Carnet.Attachments.Add(new WalletAttachment
                {
                    Id = uploadedFile.Id,
                    FileName = uploadedFile.FileName,
                    ContentType = uploadedFile.ContentType,
                    DisplayName = uploadedFile.DisplayName,
                    Type = uploadedFile.Type
                });

                // The file is only written after the upload returned, so a failed upload leaves
                // the local attachment list unchanged.
                file.Write(storage);

                // The response is rebuilt from the updated storage, so the caller gets the full,
                // sorted list, including the new file.
                return PreDeclarationDocumentsResponse(storage);
            }
            catch (FaultException<ServiceOperationFault> fex)
            {
                SaveException(fex);
                return new PreDeclarationDocumentsResponse { Success = false, ErrorMessage = "Error" };
            }
            catch (Exception ex)
            {
                SaveException(ex);
                return new PreDeclarationDocumentsResponse { Success = false, ErrorMessage = "Error" };
            }
        }

        /// <summary>
        /// Removal is local only, with no proxy call. There is no try/catch here, so errors from
        /// reading or writing the file reach the caller.
        /// </summary>
        public PreDeclarationDocumentsResponse RemovePreDeclarationFile(long carnetId, long fileId)
        {
            var carnetList = CarnetList(carnetId);
            var file = carnetList == null ? null : CarnetFile(carnetList);
            var storage = file?.Read();
            // A missing carnet, file or attachment list, and an id that is not in the list, all
            // give the same "Error" response.
            var attachment = storage?.Carnet?.Attachments?.FirstOrDefault(a => a.Id == fileId);
            if (attachment == null)
            {
                return new PreDeclarationDocumentsResponse { Success = false, ErrorMessage = "Error" };
            }

            // Every attachment with a matching Id is dropped, so entries that share that Id all
            // go.
            storage.Carnet.Attachments = storage.Carnet.Attachments.Where(c => c.Id != attachment.Id).ToArray();

            file.Write(storage);

            return PreDeclarationDocumentsResponse(storage);
        }

        /// <summary>
        /// Builds the data contract from a UI edit. Enum-like fields go through ToDataContract, and
        /// CarnetId is carried over, unlike the reverse Map below.
        /// </summary>
        private static PreDeclaration Map(WalletPreDeclarationEdit edit) => new PreDeclaration
        {
            CarnetId = edit.CarnetId,
            Id = edit.Id,
            Type = edit.Type.ToDataContract(),
            Index = edit.Index,
            Status = edit.Status.ToDataContract(),
            CustomsOfficeCode = edit.CustomsOfficeCode,
            ArrivalDate = edit.ArrivalDate,
            TransportMode = edit.TransportMode.ToDataContract(),
            ShipmentNumber = edit.ShipmentNumber,
            MeanOfTransport = edit.MeanOfTransport.ToDataContract(),
            Identification = edit.Identification,
            RepresentativeName = edit.RepresentativeName,
            RepresentativeEORID = edit.RepresentativeEORID,
            RepresentativeCity = edit.RepresentativeCity,
            RepresentativeCountryId = edit.RepresentativeCountryId,
            AllowOnlyPreNotif = edit.AllowOnlyPreNotif,
            AllowAutomaticTransaction = edit.AllowAutomaticTransaction,
            AttachmentIds = edit.AttachmentIds
        };

        /// <summary>
        /// Only fields present on PreDeclaration are copied; the target has no CarnetId.
        /// </summary>
        private static void Map(PreDeclaration preDeclaration, WalletPreDeclaration walletPreDeclaration, IEnumerable<CustomsOfficeElement> customs)
        {
            // Both arguments are checked before any field is written, so a null argument leaves
            // the target untouched.
            if (preDeclaration == null)
            {
                throw new ArgumentNullException(nameof(preDeclaration));
            }

            if (walletPreDeclaration == null)
            {
                throw new ArgumentNullException(nameof(walletPreDeclaration));
            }

            walletPreDeclaration.Id = preDeclaration.Id;
            walletPreDeclaration.Type = preDeclaration.Type.ToModel();
            walletPreDeclaration.Index = preDeclaration.Index;
            walletPreDeclaration.CustomsOfficeCode = preDeclaration.CustomsOfficeCode;
            walletPreDeclaration.ArrivalDate = preDeclaration.ArrivalDate;
            walletPreDeclaration.TransportMode = preDeclaration.TransportMode.ToModel();
            walletPreDeclaration.ShipmentNumber = preDeclaration.ShipmentNumber;
            walletPreDeclaration.MeanOfTransport = preDeclaration.MeanOfTransport.ToModel();
            walletPreDeclaration.Identification = preDeclaration.Identification;
            walletPreDeclaration.RepresentativeName = preDeclaration.RepresentativeName;
            walletPreDeclaration.RepresentativeEORID = preDeclaration.RepresentativeEORID;
            walletPreDeclaration.RepresentativeCity = preDeclaration.RepresentativeCity;
            walletPreDeclaration.RepresentativeCountryId = preDeclaration.RepresentativeCountryId;
            walletPreDeclaration.AllowOnlyPreNotif = preDeclaration.AllowOnlyPreNotif;
            walletPreDeclaration.AllowAutomaticTransaction = preDeclaration.AllowAutomaticTransaction;
            walletPreDeclaration.Status = preDeclaration.Status.ToModel();
            // This uses the code just copied onto walletPreDeclaration, so it has to stay after
            // the CustomsOfficeCode assignment.
            walletPreDeclaration.CustomsOfficeName = LoadName(walletPreDeclaration.CustomsOfficeCode, customs);
            walletPreDeclaration.AttachmentIds = preDeclaration.AttachmentIds;
        }

        private async Task<ICollection<CustomsOfficeElement>> PreDeclarationCustomsOfficesAsync()
        {
            // A missing cache yields a new storage with TTL MinValue, which always compares as
            // older than now, so a fetch follows.
            var data = CustomsOfficesStorage.Read() ?? new CustomsOfficesStorage { TTL = DateTime.MinValue };

            // Refetches when the list is absent, empty or expired. Example: a fetch at 10:00 UTC
            // sets TTL to 11:00, so a call at 10:30 uses the cache and one at 11:05 fetches again.
            // The fetch uses the app's CountryId and Device.
            if (data.CustomsOffices == null || data.CustomsOffices.Count <= 0 || data.TTL < DateTime.UtcNow)
            {
                data.CustomsOffices = await _nicsProxyClient.GetCustoms(CountryId, Device);
                // TTL is kept in UTC to match the UtcNow comparison above.
                data.TTL = DateTime.UtcNow + TimeSpan.FromHours(1);

                // If GetCustoms throws, nothing is written and the exception goes to the caller.
                CustomsOfficesStorage.Write(data);
            }

            return data.CustomsOffices;
        }

        /// <summary>
        /// When no office matches, the code itself is returned. Example: an unknown code "X1" is
        /// shown as "X1". customs must not be null, because FirstOrDefault throws on a null source.
        /// </summary>
        private static string LoadName(string customCode, IEnumerable<CustomsOfficeElement> customs)
        {
            var custom = customs.FirstOrDefault(c => c.Code == customCode);
            return custom?.Name ?? customCode;
        }
        #endregion

        #region News

        private Task DownloadNewsAndHelp()
        {
            // Both downloads start at once. The returned task ends when both finish and is faulted
            // if either one faults.
            return Task.WhenAll(DownloadNews(), DownloadHelp());
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Returns true when the URL has been handed to the system launcher or browser. It returns
        /// false for null, empty and any other URL.
        /// </summary>
        public bool ShouldOverrideUrlLoading(string url)
        {
            // This mailto check is case-sensitive, while the http check below ignores case and
            // also matches https.
            if (!string.IsNullOrEmpty(url) && url.StartsWith("mailto"))
            {
                // The launch is posted to the main thread and not awaited, so true is returned at
                // once. Launch errors can only be logged inside the callback.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        await Launcher.OpenAsync(new Uri(url));
                    }
                    catch (Exception ex)
                    {
                        SaveException(ex);
                    }
                });

                return true;
            }
            else if (!string.IsNullOrEmpty(url) && url.StartsWith("http", StringComparison.CurrentCultureIgnoreCase))
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // SystemPreferred lets the platform choose its preferred browser view.
                        await Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
                    }
                    catch (Exception ex)
                    {
                        SaveException(ex);
                    }
                });


                return true;
            }
            return false;
        }

        #endregion

        private static readonly string[] LoopCountries = new[] { "BE", "CN", "US" };

        /// <summary>
        /// Never throws. A failure while serializing or writing is only printed to the console.
        /// </summary>
        public void SaveException(Exception exception)
        {
            try
            {
                var content = ExceptionConverter.SerializeException(exception).ToString();
                Console.WriteLine(content);

                // The name uses local time to the second, so two errors logged within the same
                // second produce the same file name.
                var file = FileFactory.Create<byte[]>(RootFolderType.Cache, $"Error_{DateTime.Now:yyyyMMdd_HHmmss}.json");

                // Serialized content is stored as UTF-8 bytes because the file is typed as byte[].
                var bin = Encoding.UTF8.GetBytes(content);

                file.Write(bin);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Built once. The getter returns this same instance on every access.
        /// </summary>
        private static WalletCountry OtherCountry { get; } = new WalletCountry
        {
            Id = CombinedId.Combine(new CountryCustomsTerritory
            {
                CustomsTerritory = "ZZ",
                Country = "ZZ"
            }),
            Name = Dict.OtherCountryName
        };

        private static string _lastResetPasswordToken = null;


        /// <summary>
        /// An initial count of 1 lets only one holder in at a time. The field is static, so every
        /// AppImplementation instance shares it.
        /// </summary>
        private static readonly SemaphoreSlim DownloadVouchersLock = new SemaphoreSlim(1);
    }
}
