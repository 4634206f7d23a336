using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// One page of transactions plus the full match count.
    /// </summary>
    [DataContract(Namespace = Constants.SchemaVersion10)]
    // Services/TransactionQueryRequest
    public class TransactionQueryResult : IGenericQueryResult<Transaction>
    {
        [DataMember(Order = 1, IsRequired = true)]
        public Transaction[] Results { get; set; }

        /// <summary>
        /// TotalCount covers the whole query, not just Results; e.g. Skip 20, Take 10 of 45 gives
        /// 10 results and 45.
        /// </summary>
        [DataMember(Order = 2, IsRequired = true)]
        /// Total number of corresponding transactions in query; used when paging
        public int TotalCount { get; set; }
    }
}
