using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts {
    /// <summary>
    /// Represents a country
    /// </summary>
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public class Country {
        /// <summary>
        /// Country iso code
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        public string Id { get; set; }

        /// <summary>
        /// Name of the country
        /// </summary>
        [DataMember(Order = 2, IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Optional and emitted when null, so the receiver may get a nil currency. InChainFrom,
        /// Name, Id and AllowRegistration below are required and must always be sent. The Allow
        /// flags are optional: an absent element leaves them false after deserialization, which a
        /// reader cannot tell apart from a sender that set false. Zone is an enum, so an absent
        /// element leaves its zero value. InChainUntil is nullable; null means no end date is
        /// given.
        /// </summary>
        [DataMember(Order = 3, IsRequired = false, EmitDefaultValue = true)]
        public string DefaultCurrency { get; set; }

        /// <summary>
        /// Country is in the chain starting from
        /// </summary>
        [DataMember(Order = 4, IsRequired = true)]
        public DateTime InChainFrom { get; set; }

        /// <summary>
        /// Future country activation date
        /// </summary>
        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = true)]
        public DateTime? InChainUntil { get; set; }

        /// <summary>
        /// Currently availbale for carnet registration from system
        /// </summary>
        [DataMember(Order = 6, IsRequired = true)]
        public bool AllowRegistration { get; set; }

        /// <summary>
        /// If the transactions ATA are allowed
        /// </summary>
        [DataMember(Order = 7, IsRequired = false, EmitDefaultValue = true)]
        public bool AllowATA { get; set; }

        /// <summary>
        /// If the transactions CPD are allowed
        /// </summary>
        [DataMember(Order = 8, IsRequired = false, EmitDefaultValue = true)]
        public bool AllowCPD { get; set; }

        /// <summary>
        /// Country zone
        /// </summary>
        [DataMember(Order = 9, IsRequired = false, EmitDefaultValue = true)]
        public CountryZone Zone { get; set; }

        /// <summary>
        /// If the transactions PreExport are allowed
        /// </summary>
        [DataMember(Order = 10, IsRequired = false, EmitDefaultValue = true)]
        public bool AllowPreExport { get; set; }
    }
}
