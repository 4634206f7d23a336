/*
 * Receives named calls from a JavaScript front end and runs the matching action of the app. Each
 * call carries a numeric id, a method name and a JSON payload. The method name picks the action,
 * and the payload is deserialized into that action's argument type with Newtonsoft.Json. The
 * result is sent back with InvokeReply under the same id. The id is what lets the caller match a
 * reply to its request, and every path, including failures, ends in exactly one reply.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Wallet.JavascriptInterface;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet
{
    internal partial class AppImplementation : IApp, ISharedObject, IJsApp
    {
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IJsObject reference. The
        /// method name must match exactly, because string switch cases compare by ordinal and case.
        /// Awaited actions finish before the reply is sent, so the reply always carries a completed
        /// value and never a pending task.
        /// </summary>
        async Task IJsObject.Receive(int id, string method, string data)
        {
            try
            {
                // Stays null for actions that return nothing, such as ResendSms, and for unknown
                // method names, so those replies carry null.
                object result = default;

                // Each case label is a nameof expression, so the text the web side must send is
                // the C# member name. Renaming a member here changes the protocol without any
                // compile error on the JavaScript side.
                switch (method)
                {
                    case nameof(Init):
                        // Actions that are called without await, such as Init, Login and
                        // GetSettings, run synchronously on the receiving thread.
                        result = Init();
                        break;
                    case nameof(Login):
                        // The payload is JSON, so a plain string argument must arrive quoted, for
                        // example "1234" with the quotes. Bare text fails to deserialize and falls
                        // into the catch block.
                        string loginPinCode = JsonConvert.DeserializeObject<string>(data);
                        result = Login(loginPinCode);
                        break;
                    case nameof(FirstLogin):
                        FirstLoginArguments firstLoginArguments = JsonConvert.DeserializeObject<FirstLoginArguments>(data);
                        result = await FirstLogin(firstLoginArguments);
                        break;
                    case nameof(Register):
                        RegisterArguments registerArguments = JsonConvert.DeserializeObject<RegisterArguments>(data);
                        result = await Register(registerArguments);
                        break;
                    case nameof(ValidateSms):
                        string code = JsonConvert.DeserializeObject<string>(data);
                        result = await ValidateSms(code);
                        break;
                    case nameof(ResendSms):
                        // Only the completion is awaited here, because this action yields no
                        // value.
                        await ResendSms();
                        break;
                    case nameof(CheckIfPhoneIsValidated):
                        result = await CheckIfPhoneIsValidated();
                        break;
                    case nameof(ChangePhone):
                        string phone = JsonConvert.DeserializeObject<string>(data);
                        result = await ChangePhone(phone);
                        break;
                    case nameof(ResetPasswordSendSms):
                        ResetPasswordSendSms sendSms = JsonConvert.DeserializeObject<ResetPasswordSendSms>(data);
                        result = await ResetPasswordSendSms(sendSms);
                        break;
                    case nameof(ResetPasswordValidateSms):
                        ResetPasswordValidateSms validateSms = JsonConvert.DeserializeObject<ResetPasswordValidateSms>(data);
                        result = await ResetPasswordValidateSms(validateSms);
                        break;
                    case nameof(DownloadCarnet):
                        IDictionary<string, string> downloadCarnetArguments = JsonConvert.DeserializeObject<IDictionary<string, string>>(data);
                        // The keys are read with the dictionary indexer, so a payload without both
                        // carnetNumber and carnetPin throws KeyNotFoundException and gets the
                        // empty reply from the catch block.
                        result = await DownloadCarnet(downloadCarnetArguments["carnetNumber"], downloadCarnetArguments["carnetPin"]);
                        break;
                    case nameof(ScanDownloadCarnetQr):
                        result = await ScanDownloadCarnetQr();
                        break;
                    case nameof(GetSettings):
                        result = GetSettings();
                        break;
                    case nameof(SaveSettings):
                        Setting setting = JsonConvert.DeserializeObject<Setting>(data);
                        result = await SaveSettings(setting);
                        break;
                    case nameof(Carnets):
                        result = Carnets();
                        break;
                    case nameof(DeleteCarnet):
                        IDictionary<string, string> deleteCarnetArguments = JsonConvert.DeserializeObject<IDictionary<string, string>>(data);
                        // Here the carnet id comes in as a string value and is parsed with
                        // long.Parse. For example, {"carnetId":"42"} deletes carnet 42, and a
                        // non-numeric string throws FormatException. GetFile and CodeApproved
                        // instead expect numeric JSON values.
                        result = await DeleteCarnet(long.Parse(deleteCarnetArguments["carnetId"]));
                        break;
                    case nameof(SynchronizeCarnets):
                        result = await SynchronizeCarnets();
                        break;
                    case nameof(CarnetDetails):
                        // Unlike DeleteCarnet, the whole payload is a bare JSON number, such as
                        // 42, not an object.
                        long carnetId = JsonConvert.DeserializeObject<long>(data);
                        result = CarnetDetails(carnetId);
                        break;
                    case nameof(CarnetTravel):
                        string carnetTravelId = JsonConvert.DeserializeObject<string>(data);
                        result = CarnetTravel(carnetTravelId);
                        break;
                    case nameof(CarnetPrepareTravel):
                        long carnetPrepareId = JsonConvert.DeserializeObject<long>(data);
                        result = await CarnetPrepareTravel(carnetPrepareId);
                        break;
                    case nameof(RefreshCarnet):
                        long refreshCarnetId = JsonConvert.DeserializeObject<long>(data);
                        result = await RefreshCarnet(refreshCarnetId);
                        break;
                    case nameof(GeneralList):
                        long generalListCarnetId = JsonConvert.DeserializeObject<long>(data);
                        // GeneralList receives the carnet id and runs synchronously, so its value
                        // is returned without awaiting.
                        result = GeneralList(generalListCarnetId);
                        break;
                    case nameof(Contact):
                        result = Contact();
                        break;
                    case nameof(RegisterCountries):
                        result = RegisterCountries();
                        break;
                    case nameof(GetFile):
                        // Every value in this dictionary must be a JSON number that fits a long,
                        // for example {"carnetId":42,"fileId":7}. A quoted value such as "7" is
                        // still converted by Newtonsoft when it holds digits, but any other text
                        // throws.
                        IDictionary<string, long> getFileArguments = JsonConvert.DeserializeObject<IDictionary<string, long>>(data);
                        result = GetFile(getFileArguments["carnetId"], getFileArguments["fileId"]);
                        break;
                    case nameof(Travel):
                        string travelId = JsonConvert.DeserializeObject<string>(data);
                        result = await Travel(travelId);
                        break;
                    case nameof(SaveTravel):
                        WalletTravel travel = JsonConvert.DeserializeObject<WalletTravel>(data);
                        result = await SaveTravel(travel);
                        break;
                    case nameof(DeleteTravel):
                        string deleteTravelId = JsonConvert.DeserializeObject<string>(data);
                        result = await DeleteTravel(deleteTravelId);
                        break;
                    case nameof(ShareTravel):
                        ShareTravelRequest shareTravelRequest = JsonConvert.DeserializeObject<ShareTravelRequest>(data);
                        result = await ShareTravel(shareTravelRequest);
                        break;
                    case nameof(StartScanQrCode):
                        result = await StartScanQrCode();
                        break;
                    case nameof(QrCodeConfirmation):
                        string qrId = JsonConvert.DeserializeObject<string>(data);
                        result = QrCodeConfirmation(qrId);
                        break;
                    case nameof(Version):
                        // Version is the app's own member here, so nameof yields "Version".
                        result = Version();
                        break;
                    case nameof(CodeApproved):
                        IDictionary<string, long> codeApprovedArguments = JsonConvert.DeserializeObject<IDictionary<string, long>>(data);
                        // The type and index arrive as longs and are cast. The enum cast does not
                        // check that the number names a defined TransactionType member. The byte
                        // cast keeps only the low eight bits unless overflow checking is enabled
                        // for the build, so an index of 300 becomes 44.
                        result = CodeApproved(codeApprovedArguments["carnetId"], (TransactionType)codeApprovedArguments["type"], (byte)codeApprovedArguments["index"]);
                        break;
                    case nameof(LoadingDone):
                        result = LoadingDone();
                        break;
                    case nameof(DeleteAccount):
                        result = await DeleteAccount();
                        break;
                    case nameof(HelpFaqCategories):
                        result = HelpFaqCategories();
                        break;
                    case nameof(HelpFaqEntries):
                        // The category must be a JSON string in a GUID format that Newtonsoft
                        // accepts, for example "0f8fad5b-d9cb-469f-a165-70867728950e".
                        Guid category = JsonConvert.DeserializeObject<Guid>(data);
                        result = HelpFaqEntries(category);
                        break;
                    case nameof(HelpFiles):
                        result = HelpFiles();
                        break;
                    case nameof(HelpLinks):
                        result = HelpLinks();
                        break;
                    case nameof(HelpVideos):
                        result = HelpVideos();
                        break;
                    case nameof(Notifications):
                        result = await Notifications();
                        break;
                    case nameof(PreDeclarations):
                        string preDeclarationsTravelId = JsonConvert.DeserializeObject<string>(data);
                        // The travel id is passed as a JSON string and the returned
                        // pre-declarations are sent back as the result.
                        result = await PreDeclarations(preDeclarationsTravelId);
                        break;
                    case nameof(UpdatePreDeclaration):
                        WalletPreDeclarationEdit walletPreDeclaration = JsonConvert.DeserializeObject<WalletPreDeclarationEdit>(data);
                        result = await UpdatePreDeclaration(walletPreDeclaration);
                        break;
                    case nameof(DeletePreDeclaration):
                        IDictionary<string, string> deletePreDeclarationArguments = JsonConvert.DeserializeObject<IDictionary<string, string>>(data);
                        // Both values are strings in the payload and are parsed separately. A bad
                        // carnetId throws before the GUID is parsed, and a bad preDeclarationId
                        // throws before the delete is attempted; either way the catch block
                        // replies.
                        result = await DeletePreDeclaration(long.Parse(deletePreDeclarationArguments["carnetId"]), Guid.Parse(deletePreDeclarationArguments["preDeclarationId"]));
                        break;
                    case nameof(PreDeclarationDocuments):
                        long carnetDocumentsId = JsonConvert.DeserializeObject<long>(data);
                        result = PreDeclarationDocuments(carnetDocumentsId);
                        break;
                    case nameof(PreDeclarationsAddFile):
                        long carnetAddFileId = JsonConvert.DeserializeObject<long>(data);
                        result = await PreDeclarationsAddFile(carnetAddFileId);
                        break;
                    case nameof(RemovePreDeclarationFile):
                        IDictionary<string, long> removeFileArguments = JsonConvert.DeserializeObject<IDictionary<string, long>>(data);
                        // RemovePreDeclarationFile is synchronous and uses the same
                        // numeric-dictionary form as GetFile, with carnetId and fileId keys.
                        result = RemovePreDeclarationFile(removeFileArguments["carnetId"], removeFileArguments["fileId"]);
                        break;
                    default:
                        // An unrecognised method name gets an empty reply, so the web side
                        // waiting on this id is not left without an answer.
                        break;
                }

                // Sent once, after the switch, so each successful call produces exactly one reply
                // carrying whatever the action returned.
                InvokeReply(id, result);
            }
            catch (Exception ex)
            {
                // Every failure ends here, is logged and gets an empty reply for this id. That
                // covers malformed JSON, a missing dictionary key, a number that will not parse,
                // and an exception from the action itself.
                SaveException(ex);
                // The overload without a result is used, so the caller learns that the call ended
                // but receives no value.
                InvokeReply(id);
            }
        }
    }
}
