/*
 * Records one carnet transaction with its customs country, territory and office, its time, XML
 * body, submitting user, hash string and signature. Id is a Guid written as JSON "id" and is
 * separate from the numeric TransactionId.
 */
using System;
using Newtonsoft.Json;

namespace Beldevia.Mercury.Common.Models.MercuryProxy
{
    public class CarnetProxyTransaction
    {
        [JsonProperty( PropertyName = "id" )]
        public Guid Id { get; set; }

        public long TransactionId { get; set; }

        public long CarnetId { get; set; }

        public TransactionType Type { get; set; }

        public string CountryId { get; set; }

        public string CustomsTerritoryId { get; set; }

        public string CustomsOffice { get; set; }

        public DateTime Time { get; set; }

        public bool Imported { get; set; }

        public byte Index { get; set; }

        public string Xml { get; set; }

        public string User { get; set; }

        public DateTime Received { get; set; }

        public bool Cancelation { get; set; }

        public string HashString { get; set; }

        public string Signature { get; set; }
    }
}
