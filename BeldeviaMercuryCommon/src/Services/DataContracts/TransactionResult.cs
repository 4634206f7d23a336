using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// Classe representant le resultat de l'enregistrement de la transaction
    /// </summary>
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class TransactionResult
    {
        /// <summary>
        /// Code de confirmation de la transaction retourné par le serveur
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        public string ConfirmationCode { get; set; }

        /// <summary>
        /// Id de la transaction côté Mercury
        /// </summary>
        [DataMember(Order = 2, IsRequired = true)]
        public Guid MercuryProxyTransactionId { get; set; }
    }
}
