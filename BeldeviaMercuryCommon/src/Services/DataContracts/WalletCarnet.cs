/*
 * Bundles everything delivered for one carnet. The carnet, its issuing office and its tokens are
 * required. The key, transactions, attachments, forward signature, return date, read-only flag and
 * travels are optional. Optional members keep the default EmitDefaultValue, so nulls are written
 * as nil.
 */
using System;
using System.Runtime.Serialization;

#pragma warning disable CS0618 // Type or member is obsolete
namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    // Services/Down
    public class WalletCarnet
    {
        [DataMember(Order = 1, IsRequired = true)]
        public Carnet Carnet { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public Contact IssuingOffice { get; set; }

        [DataMember(Order = 3, IsRequired = true)]
        // Carnet tokens
        public CarnetToken[] Tokens { get; set; }

        [DataMember(Order = 4, IsRequired = false)]
        // Carnet keys (Base64)
        public string MasterKey { get; set; }

        [DataMember(Order = 5, IsRequired = false)]
        public Transaction[] Transactions { get; set; }

        [DataMember(Order = 6, IsRequired = false)]
        // Files
        public WalletAttachment[] Attachments { get; set; }

        [DataMember(Order = 7, IsRequired = false)]
        public ForwardSignature ForwardSignature { get; set; }

        /// <summary>
        /// Nullable; null means no return date.
        /// </summary>
        [DataMember(Order = 8, IsRequired = false)]
        public DateTime? ReturnDate { get; set; }

        /// <summary>
        /// Non-nullable, so an absent element reads back as false.
        /// </summary>
        [DataMember(Order = 9, IsRequired = false)]
        public bool IsReadOnly { get; set; }

        [DataMember(Order = 10, IsRequired = false)]
        public Travel[] Travels { get; set; }
    }
}
#pragma warning restore CS0618 // Type or member is obsolete
