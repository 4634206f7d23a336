/*
 * Extends the country-to-territory pairing with the territory's name and two date ranges: when the
 * territory is valid, and when the country is in the chain.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts {
    /// <summary>
    /// Represents an element of a customs territory
    /// </summary>
    [DataContract(Namespace= "http://www.beldevia.ch/ns/EATA/1.0")]
    public class CustomsTerritoryElement : CountryCustomsTerritory {
        [DataMember(Order = 3, IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Not required and not nullable, so if the element is absent the value stays
        /// DateTime.MinValue. The nullable To and Until dates stay null instead.
        /// </summary>
        [DataMember(Order = 4, IsRequired = false, EmitDefaultValue = true)]
        public DateTime CustomsTerritoryFrom { get; set; }

        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = true)]
        public DateTime? CustomsTerritoryTo { get; set; }

        [DataMember(Order = 6, IsRequired = false, EmitDefaultValue = true)]
        public DateTime CountryInChainFrom { get; set; }

        [DataMember(Order = 7, IsRequired = false, EmitDefaultValue = true)]
        public DateTime? CountryInChainUntil { get; set; }
    }
}
