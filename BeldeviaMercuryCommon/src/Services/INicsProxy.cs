/*
 * Service contract of a NICS proxy that adds carnet recording, travel, news, transaction queries,
 * wallet access and customs transactions to the Monitor probe inherited from IMonitorable. The
 * recording operations share a long carnet id: BeginCarnetRecording returns one, and
 * AddCarnetAttachment, CommitCarnetRecording, ChangeStatus, AllocateSets and GetDetails take it.
 * Obsolete operations keep their OperationContract next to their replacements, so callers of
 * either still reach the service.
 */
using System;
using System.ServiceModel;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;

namespace Beldevia.Mercury.Common.Services
{
    /// <summary>
    /// Service à l'intérieur du nics lui-même
    /// </summary>
    [ServiceContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public interface INicsProxy : IMonitorable
    {
        #region Production et simulation

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void ValidateCarnetRecording(Carnet carnet);

        /// <summary>
        /// The long it returns is the carnetId that the later recording calls and LogBeginRecording
        /// in IMonitoringService take.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        long BeginCarnetRecording(Carnet carnet);

        /// <summary>
        /// Misspelled twin of AddCarnetAttachment with the same parameters; both are published
        /// operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        [Obsolete("Typo")]
        void AddCarnetAttachement(long carnetId, Attachment attachment);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void AddCarnetAttachment(long carnetId, Attachment attachment);

        /// <summary>
        /// Returns CarnetInfos, the same type that IMonitoringService.LogCommitCarnet records for a
        /// scenario.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        CarnetInfos CommitCarnetRecording(long carnetId);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void ChangeStatus(long carnetId, CarnetStatus status);

        /// <summary>
        /// Returns CarnetInfos, whereas INics.OrderSets takes the same three counts plus an orderId
        /// and returns nothing.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        CarnetInfos AllocateSets(long carnetId, int nbExpReimp, int nbImpReexp, int nbTransit);

        /// <summary>
        /// Appelé par Mercury lors de la simulation
        /// </summary>
        /// <param name="carnetId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        [Obsolete("Use GetDetails")]
        Transaction[] GetTransactionsHistory(long carnetId);

        /// <summary>
        /// Code appelé depuis le NICS du pays de destination
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        ShareVoucherResult ShareVoucherFromNics(ShareVoucherRequest request);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        Travel SaveTravel(Travel travel);

        /// <summary>
        /// Named replacement for the obsolete GetTransactionsHistory, returning CarnetInfos instead
        /// of a Transaction array.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        CarnetInfos GetDetails(long carnetId);

        /// <summary>
        /// Takes both the carnet id and the travel Guid, and returns CarnetInfos.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        CarnetInfos DeleteTravel(long carnetId, Guid travelId);

        #endregion

        #region NICS Webservices (anciennement AtaLot)

        /// <summary>
        /// Liste des newsletters
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="includeFile">Joindre le fichier (plus lent)</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        News[] FindNews(DateTime from, DateTime to, bool includeFile);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        TransactionQueryResult TransactionQuery(TransactionQueryRequest request);

        #endregion

        #region Public access WCF to Mercury NICS for Wallet

        /// <summary>
        /// No member of this region carries OperationContract or FaultContract, which WCF needs to
        /// publish a method as an operation; all but ResetPasswordSmsRequest, GetAvailableApk and
        /// CountriesAndCustomsTerritories take a Device first. DownloadCarnet takes carnetId as a
        /// string with a pinCode, while Refresh and the others take a long.
        /// </summary>
        WalletCarnet DownloadCarnet(Device device, string carnetId, string pinCode, ForwardSignature forwardSignature = null);

        WalletCarnet Refresh(Device device, long carnetId);

        void DeleteCarnet(Device device, long carnetId);

        System.Collections.Generic.IList<SmartphoneUserCarnets> GetSmartphoneUserCarnets(Device device);

        /// <summary>
        /// Device-bound form of INics.OrderSets, with the same orderId and set counts.
        /// </summary>
        void OrderSets(Device device, long carnetId, string orderId, int nbExpReimp, int nbImpReexp, int nbTransit);

        /// <summary>
        /// Spelled OrderReplacement here, while INics names its operation OrderRemplacement.
        /// </summary>
        void OrderReplacement(Device device, long carnetId);

        void RegisterWallet(Device device, Register register);

        LoginResult Login(Device device, string email, string password);

        bool ValidateSms(Device device, string code);

        byte[] DownloadAttachment(Device device, long carnetId, long attachmentId);

        void UpdateDevice(Device device);

        void ResendSms(Device device);

        void ChangePhone(Device device, string newNumber);

        ShareVoucherResult ShareVoucherFromWallet(Device device, ShareVoucherRequest request);

        /// <summary>
        /// Retourne un token permettant d'identifier l'utilisateur
        /// </summary>
        /// <param name="email">email de sécurité associé au compte</param>
        /// <returns></returns>
        string ResetPasswordSmsRequest(string email);

        /// <summary>
        /// Takes the token returned by ResetPasswordSmsRequest together with the SMS code and the
        /// new password, and returns a Contact.
        /// </summary>
        Contact ResetPasswordSmsResponse(Device device, string token, string code, string newPassword);

        /// <summary>
        /// Like DownloadCarnet, but locates the carnet by voucherCountryId and voucherId instead of
        /// a carnet id and PIN code.
        /// </summary>
        WalletCarnet DownloadCarnetFromVoucher(Device device, string voucherCountryId, string voucherId, ForwardSignature forwardSignature = null);

        UpdateTravel UpdateTravel(Device device, Travel travel);

        /// <summary>
        /// Returns a WalletCarnet, whereas DeleteTravel in the production region takes the same ids
        /// and returns CarnetInfos.
        /// </summary>
        WalletCarnet RemoveTravel(Device device, long carnetId, Guid travelId);

        Apk GetAvailableApk();

        /// <summary>
        /// AddOtherCountryCarnet and RemoveOtherCountryCarnet take the same device, carnet id and
        /// country string.
        /// </summary>
        void AddOtherCountryCarnet(Device device, long carnetId, string country);

        /// <summary>
        /// Returns the ForwardSignature that FromOtherCountry accepts and that DownloadCarnet and
        /// DownloadCarnetFromVoucher take as an optional argument defaulting to null.
        /// </summary>
        ForwardSignature AskOtherCountry(Device device, string otherCountry);

        void FromOtherCountry(Device device, ForwardSignature forwardSignature);

        void DeleteAccount(Device device);

        CountriesAndCustomsTerritories CountriesAndCustomsTerritories();

        void UpdateContact(Device device, Contact contact, string oldPassword, string newPassword);

        Contact GetContact(Device device);

        PrepareTravelInfos PrepareTravel(Device device, long carnetId);

        System.Collections.Generic.ICollection<News> WalletNews(Device device);

        void RemoveOtherCountryCarnet(Device device, long carnetId, string country);

        WalletHelpInfos WalletHelp(Device device, DateTime? lastModificationDate);

        UpdatePreDeclaration UpdatePreDeclaration(Device device, PreDeclaration preDeclaration);

        void DeletePreDeclaration(Device device, long carnetId, Guid preDeclarationId);

        System.Collections.Generic.ICollection<CustomsOfficeElement> GetCustoms(Device device);

        WalletAttachment UploadPreDeclarationFile(Device device, long carnetId, Attachment attachment);

        bool CheckIfPhoneIsValidated(Device device);

        #endregion

        #region Customs webservices

        /// <summary>
        /// Appelé par Mercury depuis la douane de destination
        /// </summary>
        /// <param name="transaction"></param>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        [Obsolete("Use NewSignedTransaction instead")]
        void NewTransaction(Transaction transaction);

        /// <summary>
        /// Replaces the obsolete NewTransaction, taking a SignedTransaction and a Guid named
        /// mercuryProxyId.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void NewSignedTransaction(SignedTransaction transaction, Guid mercuryProxyId);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        [Obsolete("Customs cannot change status")]
        void SetPreDeclarationStatus(Guid preDeclarationId, PreDeclarationStatus status);

        #endregion
    }
}
