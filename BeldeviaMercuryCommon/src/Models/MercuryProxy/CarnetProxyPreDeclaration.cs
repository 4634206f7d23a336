/*
 * Stores a pre-declaration for one carnet, transaction type and index, keyed by a Guid serialised
 * as "id". Type and Status use the model enums that ModelsExtensions converts to and from data
 * contracts.
 */
using System;
using Newtonsoft.Json;

namespace Beldevia.Mercury.Common.Models.MercuryProxy
{
    public class CarnetProxyPreDeclaration
    {
        [JsonProperty( PropertyName = "id" )]
        public Guid Id { get; set; }

        public long CarnetId { get; set; }

        public TransactionType Type { get; set; }

        public byte Index { get; set; }

        public string CustomsCountryId { get; set; }

        public string CustomsOfficeCode { get; set; }

        public PreDeclarationStatus Status { get; set; }

        public string Data { get; set; }

        public string DerivedKey { get; set; }

        public string SessionKey { get; set; }

        public DateTime CreationTime { get; set; }

        public DateTime LastModificationTime { get; set; }
    }
}
