/*
 * Holds a carnet's flags, country and territory. The JSON "id" is always MercuryId as a decimal
 * string, and its setter ignores incoming values, so MercuryId alone decides it.
 */
using System;
using Newtonsoft.Json;

namespace Beldevia.Mercury.Common.Models.MercuryProxy
{
    public class CarnetProxy
    {
        [JsonProperty( PropertyName = "id" )]
        public string Id
        {
            get { return MercuryId.ToString(); }
            set { /* NOOP */ }
        }

        public long MercuryId { get; set; }

        public string Number { get; set; }

        public bool Blocked { get; set; }

        public string CountryId { get; set; }

        public string CustomsTerritoryId { get; set; }

        public bool SkipVerification { get; set; }

        public bool BlockCountriesNotInBoxP { get; set; }

        public DateTime? ExpirationDate { get; set; }
    }
}
