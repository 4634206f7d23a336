/*
 * Shares a voucher for one travel of a carnet, and reloads a stored travel for partial editing.
 * ShareTravel finds the carnet and reads its stored file. It then reuses a cached share link or
 * asks the share service for a new one, saving the new one back to the same file. Next it maps the
 * requested code type to a transaction type and queues ShareVoucher with the URL on the main
 * thread. Travel parses a combined id, finds the stored travel and attaches prepared carnet data
 * only when partial editing is allowed. Exceptions in ShareTravel go to SaveException and come
 * back as the "Error" message instead of being thrown.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading.Tasks;
using Beldevia.Mercury.Common;
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Wallet.Code;
using Beldevia.Mercury.Wallet.Files;
using Beldevia.Mercury.Wallet.JavascriptInterface;
using Beldevia.Mercury.Wallet.Models;
using TransactionType = Beldevia.Mercury.Common.Models.TransactionType;
using Xamarin.Essentials;
using Device = Beldevia.Mercury.Common.Services.DataContracts.Device;

namespace Beldevia.Mercury.Wallet
{
    internal partial class AppImplementation : IApp, ISharedObject, IJsApp
    {
        /// <summary>
        /// Stored as a byte; DoNothing is the zero, default value.
        /// </summary>
        private enum PasswordChangeState : byte
        {
            DoNothing,
            ChangePassword,
            DisableAutoLogin,
            EnableAutoLogin,
        }

        public async Task<ShareTravelResponse> ShareTravel(ShareTravelRequest request)
        {
            var response = new ShareTravelResponse();

            try
            {
                var carnet = CarnetList(request.CarnetId);
                if (carnet is null)
                {
                    response.ErrorMessage = "CarnetNotFound";
                    return response;
                }

                var carnetFile = CarnetFile(carnet);
                var carnetStorage = carnetFile.Read();
                var travel = carnetStorage?.Travels.FirstOrDefault(c => c.Id == request.TravelId);
                // A missing travel and an unreadable carnet file (null storage) both report the
                // same CarnetNotFound code as a missing carnet.
                if (travel is null)
                {
                    response.ErrorMessage = "CarnetNotFound";
                    return response;
                }

                // Shares may be null in the stored data; creating it here lets both the lookup and
                // the later Add work.
                carnetStorage.Shares ??= new List<ShareVoucherStorage>();
                // A cached share matches only on the travel, CodeType and a non-null TransitIndex;
                // requests with a null TransitIndex never reuse a link and always call the service.
                var shareStorage = carnetStorage.Shares.FirstOrDefault(c => c.TravelId == request.TravelId && c.CodeType == request.CodeType &&
                    c.TransitIndex.HasValue && c.TransitIndex == request.TransitIndex);

                if (shareStorage is not null)
                {
                    response.Success = true;
                    response.Url = shareStorage.Url;
                }
                else
                {
                    // The carnet's origin country picks the device and is also passed to the share
                    // service call.
                    var country = carnetStorage.Carnet.CountryOrigin;
                    var device = DeviceForCountry(country);

                    var shareRequest = new ShareVoucherRequest
                    {
                        CarnetId = carnetStorage.Carnet.Id,
                        TravelId = travel.Id,
                        CodeType = request.CodeType,
                        TransitIndex = request.TransitIndex
                    };

                    // If this call throws, nothing is cached or written and the catch returns
                    // "Error".
                    var resultShareVoucher = await _nicsProxyClient.ShareVoucherAsync(country, device, shareRequest);
                    response.Success = true;
                    response.Url = resultShareVoucher.Url;

                    // Storing the URL and token lets a later request with the same travel, code
                    // type and non-null transit index skip the service call.
                    carnetStorage.Shares.Add(new ShareVoucherStorage
                    {
                        TravelId = request.TravelId,
                        CodeType = request.CodeType,
                        TransitIndex = request.TransitIndex,
                        Url = resultShareVoucher.Url,
                        Token = resultShareVoucher.Token
                    });

                    // Writes the whole storage back, including the Shares list that was just
                    // initialized or extended.
                    carnetFile.Write(carnetStorage);
                }

                // TravelFrom and TravelTo take the type from the travel itself and throw when it
                // is missing. That lands in the catch and returns "Error", even though a new link
                // may already be saved.
                var transactionType = request.CodeType switch
                {
                    ShareVoucherCodeType.Validation => TransactionType.Validation,
                    ShareVoucherCodeType.TravelFrom => travel.Travel.FromType ?? throw new Exception("FromType is null"),
                    ShareVoucherCodeType.TravelTo => travel.Travel.ToType ?? throw new Exception("ToType is null"),
                    ShareVoucherCodeType.TransitOut => TransactionType.TransitOut,
                    ShareVoucherCodeType.TransitIn => TransactionType.TransitIn,
                    _ => throw new ArgumentOutOfRangeException()
                };

                var countriesAndCustomsTerritories = CountriesAndCustomsTerritories.Read();
                // Defaults to false when the countries file is missing or the origin country is
                // not listed; the country id match ignores case.
                var allowPreExport = countriesAndCustomsTerritories
                    ?.Countries
                    .FirstOrDefault(c => string.Equals(carnetStorage.Carnet.CountryOrigin, c.Id, StringComparison.OrdinalIgnoreCase)
                    )?.AllowPreExport ?? false;

                var translatedType = transactionType.Translate(allowPreExport);

                // Queued without waiting, so ShareTravel can return before ShareVoucher runs on
                // the main thread.
                MainThread.BeginInvokeOnMainThread(() => ShareVoucher(response.Url, translatedType));
            }
            catch (Exception e)
            {
                SaveException(e);
                response.ErrorMessage = "Error";
            }

            return response;
        }

        public async Task<WalletTravel?> Travel(string travelId)
        {
            // Returns null when the id does not split into a carnet id and travel id, when the
            // travel is absent, or when the travel does not allow partial edits.
            if (!CombinedId.Parse(travelId, out var carnetId, out var travelGuid))
            {
                return null;
            }

            var carnetStorage = WalletCarnet(carnetId);

            var existingWalletTravel = carnetStorage
                ?.Travels
                ?.FirstOrDefault(c => c.Id == travelGuid)
                ?.Travel;

            if (existingWalletTravel is null || !existingWalletTravel.AllowTravelPartialEdit)
            {
                return null;
            }

            // The prepared carnet is attached only to the returned object; this method does not
            // write it back to the carnet file.
            existingWalletTravel.Carnet = await CarnetPrepareTravel(carnetStorage);

            return existingWalletTravel;
        }
    }
}
