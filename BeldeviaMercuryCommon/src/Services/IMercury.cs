/*
 * Declares a WCF service contract covering carnet unique ids, recording carnets, status changes,
 * transaction history, device registration, set allocation, settings, tokens, pre-declaration
 * attachments and APK downloads. Each operation declares ServiceOperationFault as its typed fault.
 */
using System;
using System.ServiceModel;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;

namespace Beldevia.Mercury.Common.Services
{
    [ServiceContract(Namespace = "http://www.beldevia.example/ns/EATA/1.0")]
    public interface IMercury
    {
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        Int64 GetCarnetUniqueId();

        /// <summary>
        /// Sends the carnet, its file as raw bytes and its tokens in one call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void RecordCarnet(Carnet carnet, byte[] file, CarnetToken[] tokens);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void ChangeStatus(long carnetId, CarnetStatus status);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        Transaction[] GetTransactionsHistory(long carnetId);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void RegisterDevice(long carnetId, string deviceId, string devicePushId);

        /// <summary>
        /// Takes three separate counts, one for each kind of set named by the parameters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void AllocateSets(long carnetId, int importReexport, int exportReimport, int transit);
        
        /// <summary>
        /// Reads settings according to the given parameters object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        MercurySettings Settings(MercurySettingsParameters parameter);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        string CountryForCarnet(long carnetId);

        /// <summary>
        /// AddTokens and UpdateTokens share the same signature and differ only in operation name.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void AddTokens(long carnetId, CarnetToken[] tokens);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void UpdateTokens(long carnetId, CarnetToken[] tokens);


        #region New
        /// <summary>
        /// Uploads raw attachment bytes keyed by both the carnet id and the attachment id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void UploadPreDeclarationAttachment(long carnetId, long attachmentId, byte[] bytes);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        Apk DownloadApk(long versionCode);

        /// <summary>
        /// PatchSettings and WriteSettings both take a full MercurySettings object; the contract
        /// alone does not tell them apart.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void PatchSettings(MercurySettings settings);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void UpdatePreDeclaration(PreDeclarationPublic preDeclaration);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void WriteSettings(MercurySettings settings);
        #endregion
    }
}
