/*
 * Defines the contract that the JavaScript interface calls into for wallet features: sign-in,
 * first login and registration with SMS phone validation, password reset, carnet download, sync
 * and deletion, travels and their QR codes, settings, notifications, help content and
 * pre-declarations. Members that return plain values complete synchronously. Members that return a
 * Task must be awaited by the caller. Carnet members take a numeric carnet id, while travel
 * members take a string travel id. The TransactionType alias fixes which type CodeApproved uses.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Wallet.Models;
using TransactionType = Beldevia.Mercury.Common.Models.TransactionType;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public interface IJsApp
    {
        InitResponse Init();

        bool Login(string code);

        Task<FirstLoginResponse> FirstLogin(FirstLoginArguments arguments);

        Task<RegisterResponse> Register(RegisterArguments model);

        Task<bool> ValidateSms(string code);

        Task ResendSms();

        Task<bool> CheckIfPhoneIsValidated();

        Task<bool> ChangePhone(string newNumber);

        /// <summary>
        /// Returns the same ResetPasswordResult type as the validation step, so callers can handle
        /// both phases of a reset alike.
        /// </summary>
        Task<ResetPasswordResult> ResetPasswordSendSms(ResetPasswordSendSms model);
        Task<ResetPasswordResult> ResetPasswordValidateSms(ResetPasswordValidateSms model);

        Task<DownloadCarnetResult> DownloadCarnet(string carnetNumber, string carnetPin);
        Task<DownloadCarnetResult> ScanDownloadCarnetQr();

        Setting GetSettings();
        Task<SettingResponse> SaveSettings(Setting arguments);

        ICollection<WalletCarnet> Carnets();
        /// <summary>
        /// Returns a carnet collection after deleting, the same shape that SynchronizeCarnets
        /// returns after syncing.
        /// </summary>
        Task<ICollection<WalletCarnet>> DeleteCarnet(long carnetId);
        Task<ICollection<WalletCarnet>> SynchronizeCarnets();

        WalletCarnetDetails CarnetDetails(long id);
        WalletCarnetWithQr CarnetTravel(string travelId);
        Task<WalletCarnetPrepareTravel> CarnetPrepareTravel(long id);
        Task<WalletCarnetDetails> RefreshCarnet(long id);

        ICollection<Item> GeneralList(long carnetId);
        Contact Contact();

        ICollection<WalletCountry> RegisterCountries();

        string GetFile(long carnetId, long fileId);

        Task<WalletTravel> Travel(string travelId);
        Task<SaveTravelResponse> SaveTravel(WalletTravel travel);
        Task<DeleteTravelResponse> DeleteTravel(string travelId);
        Task<ShareTravelResponse> ShareTravel(ShareTravelRequest request);

        Task<QrCodeResponse> StartScanQrCode();
        QrCodeConfirmationResponse QrCodeConfirmation(string qrId);

        string Version();

        /// <summary>
        /// The index parameter is a byte, so callers can pass only values from 0 to 255.
        /// </summary>
        bool CodeApproved(long carnetId, TransactionType type, byte index);

        bool LoadingDone();

        Task<ICollection<WalletNews>> Notifications();

        Task<DeleteAccountResponse> DeleteAccount();

        ICollection<WalletHelpFaqCategory> HelpFaqCategories();

        ICollection<WalletHelpFaqEntry> HelpFaqEntries(Guid id);

        ICollection<WalletHelpFile> HelpFiles();

        ICollection<WalletHelpLink> HelpLinks();

        ICollection<WalletHelpVideo> HelpVideos();

        Task<WalletPreDeclarationsResponse> PreDeclarations(string travelId);
        Task<PreDeclarationResponse> UpdatePreDeclaration(WalletPreDeclarationEdit preDeclaration);
        /// <summary>
        /// A pre-declaration is identified by a Guid together with the carnet's numeric id.
        /// </summary>
        Task<PreDeclarationResponse> DeletePreDeclaration(long carnetId, Guid preDeclarationId);
        PreDeclarationDocumentsResponse PreDeclarationDocuments(long carnetId);
    }
}
