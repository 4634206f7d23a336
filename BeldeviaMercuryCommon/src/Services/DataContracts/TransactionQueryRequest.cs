/*
 * Query filter for transactions: paging counts, a From–To date range, transaction types and carnet
 * ids. All of them are optional, so a request may carry any subset.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    // Services/TransactionQueryRequest
    public class TransactionQueryRequest : IGenericQueryRequest
    {
        /// <summary>
        /// Skip and Take are nullable ints; null ones are written as nil.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public int? Skip { get; set; }

        [DataMember(Order = 2, IsRequired = false)]
        public int? Take { get; set; }

        [DataMember(Order = 3, IsRequired = false)]
        // Servery date
        public DateTime? From { get; set; }

        [DataMember(Order = 4, IsRequired = false)]
        // Server date
        public DateTime? To { get; set; }

        [DataMember(Order = 5, IsRequired = false)]
        public TransactionType[] Types { get; set; }

        [DataMember(Order = 6, IsRequired = false)]
        public long[] CarnetIds { get; set; }
    }
}
