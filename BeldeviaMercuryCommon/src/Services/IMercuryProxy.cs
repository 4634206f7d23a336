/*
 * Declares a WCF contract to fetch a carnet by number, transaction code and customs territory,
 * submit signed transactions, read history, and list and open pre-declarations with their
 * attachments. It also inherits IMonitorable, and each operation declares ServiceOperationFault as
 * its fault.
 */
using System;
using System.ServiceModel;
using Beldevia.Mercury.Common.Services.Errors;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Common.Services
{
    [ServiceContract(Namespace = "http://www.beldevia.example/ns/EATA/1.0")]
    public interface IMercuryProxy : IMonitorable
    {
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        bool Reload();

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        CarnetBundle GetCarnet(string carnetNumber, string transactionCode, string customsTerritory);

        /// <summary>
        /// Takes the transaction code alongside the signed transaction and returns a
        /// TransactionResult.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        TransactionResult SetSignedTransaction(SignedTransaction transaction, string transactionCode);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        Transaction[] GetTransactionsHistory(long carnetId);

        #region New

        /// <summary>
        /// lastModification is nullable, so the filter argument may be omitted.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        PreDeclarationPublic[] GetPreDeclarations(DateTime? lastModification);

        /// <summary>
        /// The session key travels as a string here, whereas the crypto helpers take session keys
        /// as byte arrays.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        PreDeclarationBundle GetPreDeclaration(Guid preDeclarationId, string sessionKey);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        Attachment GetPreDeclarationAttachment(Guid preDeclarationId, string sessionKey, long attachmentId);

        /// <summary>
        /// Any caller of this operation compiles with an obsolete warning carrying the attribute's
        /// message.
        /// </summary>
        [Obsolete("Customs cannot change status")]
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void SetPreDeclarationStatus(Guid preDeclarationId, PreDeclarationStatus status);
        #endregion
    }
}
