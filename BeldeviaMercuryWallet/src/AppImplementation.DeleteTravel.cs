using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading.Tasks;
using ErrorCode = Beldevia.Mercury.Common.Services.Errors.ErrorCode;
using Beldevia.Mercury.Wallet.Code;
using Beldevia.Mercury.Wallet.Files;
using Beldevia.Mercury.Wallet.JavascriptInterface;
using Beldevia.Mercury.Wallet.Models;
using System.Linq;
using Beldevia.Mercury.Common;
using Beldevia.Mercury.Common.Services;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet
{
    internal partial class AppImplementation : IApp, ISharedObject, JavascriptInterface.IJsApp
    {
        /// <summary>
        /// Every outcome except an unparseable id is reported as a response object, so the web side
        /// always gets Success and an ErrorMessage to branch on.
        /// </summary>
        public async Task<DeleteTravelResponse> DeleteTravel(string travelId)
        {
            try
            {
                // An id that does not parse into a carnet id and a travel guid yields null, not a
                // failure response, and that null is what gets sent back as the event.
                if (!CombinedId.Parse(travelId, out var carnetId, out var travelGuid))
                {
                    return null;
                }

                // A missing carnet list, a missing or unreadable carnet file and a travel guid
                // absent from the stored travels all end as "CarnetNotFound".
                var carnetList = CarnetList(carnetId);
                var carnetStorage = (carnetList == null ? null : CarnetFile(carnetList))?.Read();
                var travel = carnetStorage?.Travels?.FirstOrDefault(c => c.Id == travelGuid)
                    ?.Travel;
                if (travel == null)
                {
                    return new DeleteTravelResponse
                    {
                        Success = false, ErrorMessage = "CarnetNotFound"
                    };
                }

                // The service call is routed by the carnet's country of origin, not by any country
                // of the travel itself.
                var country = carnetStorage.Carnet.CountryOrigin;
                var device = DeviceForCountry(country, false);
                // The remote removal happens before the local carnet is rewritten. If saving the
                // result fails afterwards, the travel is already gone remotely, but the caller
                // still receives "Error".
                var result = await _nicsProxyClient.RemoveTravelAsync(
                    country, device, carnetId,
                    travelGuid);
                // The stored carnet is replaced with what the service returned, so the response
                // reflects the server's state rather than a local edit.
                var updatedCarnet = await SaveOrUpdate(carnetList, result, TravelCountries());                                
                
                return new DeleteTravelResponse
                {
                    Success = true, Carnet = Map(updatedCarnet)
                };
            }
            catch (FaultException<Beldevia.Mercury.Common.Services.Errors.ServiceOperationFault> ex)
            {
                SaveException(ex);
                // Only TravelReadonly becomes "TravelReadonly"; any other fault code falls through to
                // the generic "Error" response.
                if (ex.Detail.Code == ErrorCode.TravelReadonly)
                {
                    return new DeleteTravelResponse
                    {
                        Success = false, ErrorMessage = "TravelReadonly"
                    };    
                }
            }
            catch (Exception e)
            {
                SaveException(e);
            }

            return new DeleteTravelResponse {Success = false, ErrorMessage = "Error"};
        }

#if OTHER_VERSION
        /// <summary>
        /// Each request is answered with the same id it arrived with, so the web side can pair the
        /// event with its call. Deserialization errors and unknown methods are thrown, not answered
        /// here.
        /// </summary>
        private async Task ExecuteAppMethod(string method, string data, int id)
        {
            switch (method)
            {
                case "firstLogin":
                    {
                        var firstLoginRequest =
 JsonUtility.Deserialize<FirstLoginRequest>(data);
                        var firstLoginResponse = await FirstLogin(firstLoginRequest, id);
                        EventSender.CallEventFromApp(id, firstLoginResponse);
                        return;
                    }

                case "registerAs2b":
                    {
                        var registerAs2BRequest =
 JsonUtility.Deserialize<RegisterAs2bRequest>(data);
                        var registerResponse = await RegisterAs2b(registerAs2BRequest, id);
                        EventSender.CallEventFromApp(id, registerResponse);
                        return;
                    }

                case "resetPassword":
                    {
                        // The reset result is a plain flag, so it is wrapped in an object before
                        // it is sent as an event.
                        var resetPasswordRequest = JsonUtility.Deserialize<ResetPasswordRequest>(data);
                        var response = new ResetPasswordResult
                        {
                            Success = await ResetPassword(resetPasswordRequest)
                        };    
                        
                        EventSender.CallEventFromApp(id, response);
                        return;
                    }

                case "downloadCarnet":
                    {
                        var response = await DownloadCarnet();
                        EventSender.CallEventFromApp(id, response);
                        return;
                    }

                case "getSetting":
                    {
                        // The setting key arrives as the raw data string, not as JSON.
                        var response = await GetSetting(data);
                        EventSender.CallEventFromApp(id, response);
                        return;
                    }

                case "getSettings":
                    {
                        EventSender.CallEventFromApp(id, GetSettings());
                        return;
                    }

                case "setSetting":
                    {
                        // A single setting is written with the same shape that reads return, so a
                        // value read can be sent back unchanged.
                        var request = JsonUtility.Deserialize<SettingResponse>(data);
                        EventSender.CallEventFromApp(id, SetSetting(request));
                        return;
                    }

                case "setSettings":
                    {
                        var request = JsonUtility.Deserialize<List<SettingResponse>>(data);
                        EventSender.CallEventFromApp(id, SetSettings(request));
                        return;
                    }

                case "getVouchers":
                    {
                        var vouchers = await GetVouchers();
                        EventSender.CallEventFromApp(id, vouchers);
                        return;
                    }

                case "getCarnet":
                    {
                        var carnet = await GetCarnet();
                        EventSender.CallEventFromApp(id, carnet);
                        return;
                    }

                case "getDeclaredTravel":
                    {
                        var declaredTravel = await GetDeclaredTravel();
                        EventSender.CallEventFromApp(id, declaredTravel);
                        return;
                    }

                case "getTravel":
                    {
                        // The travel id is passed as the raw data string. The same holds for
                        // saveTravel and deleteTravel, which expect the combined carnet and travel
                        // id.
                        var travel = await GetTravel(data);
                        EventSender.CallEventFromApp(id, travel);
                        return;
                    }

                case "saveTravel":
                    {
                        // Unlike the other travel calls, saving also receives the request id.
                        var response = await SaveTravel(data, id);
                        EventSender.CallEventFromApp(id, response);
                        return;
                    }

                case "deleteTravel":
                    {
                        var response = await DeleteTravel(data);
                        EventSender.CallEventFromApp(id, response);
                        return;
                    }

                case "saveTravelTransit":
                    {
                        var response = await SaveTravelTransit(data);
                        EventSender.CallEventFromApp(id, response);
                        return;
                    }

                case "shareTravel":
                    {
                        var request = JsonUtility.Deserialize<ShareTravelRequest>(data);
                        var response = await ShareTravel(request);
                        EventSender.CallEventFromApp(id, response);
                        return;
                    }

                case "deleteAccount":
                    {
                        var deleteAccountRequestConverted =
                            JsonUtility.Deserialize<DeleteAccountRequest>(data);
                        var deleteAccountResponse = await DeleteAccount(deleteAccountRequestConverted);
                        EventSender.CallEventFromApp(id, deleteAccountResponse);
                        return;
                    }

                case "getNews":
                    {
                        var newsList = await GetNews();
                        EventSender.CallEventFromApp(id, newsList);
                        return;
                    }

                case "getPredeclarations":
                    {
                        var newsList = await GetPredeclarations();
                        EventSender.CallEventFromApp(id, newsList);
                        return;
                    }

                case "requestPredeclaration":
                    {
                        var request = JsonUtility.Deserialize<PreDeclarationRequest>(data);
                        var result = await RequestPredeclaration(request);
                        EventSender.CallEventFromApp(id, result);
                        return;
                    }

                case "getPredeclarationDocuments":
                    {
                        var request = JsonUtility.Deserialize<PreDeclarationDocumentsRequest>(data);
                        var result = await GetPredeclarationDocuments(request);
                        EventSender.CallEventFromApp(id, result);
                        return;
                    }

                default:
                    {
                        // No event is sent for an unknown method, so the caller of this method has
                        // to handle the exception if the web side is to get an answer.
                        throw new UnknownMethodException(method);
                    }
            }
        }
#endif
    }
}
