/*
 * Carries one carnet's data across the service boundary. The identity, PIN, status and tokens must
 * be present, while transactions, travels and territory lists are optional. The serializer writes
 * members in ascending Order, and incoming XML that lacks a required element fails to deserialize.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts {
    /// <summary>
    /// Contains informations about a carnet
    /// </summary>
    [DataContract(Namespace= "http://www.beldevia.ch/ns/EATA/1.0")]
    public class CarnetInfos : ICarnetTerritoryInfos {
        [DataMember(Order = 1, IsRequired = true)]
        public long CarnetId {get; set;}

        [DataMember(Order = 2, IsRequired = true)]
        public string CarnetNumber {get; set;}

        [DataMember(Order = 3, IsRequired = true)]
        public string Pin {get; set;}

        [DataMember(Order = 4, IsRequired = true)]
        public CarnetStatus Status {get; set;}

        [DataMember(Order = 5, IsRequired = true)]
        public CarnetToken[] Tokens {get; set;}

        [DataMember(Order = 6, IsRequired = false)]
        public Transaction[] Transactions {get; set;}

        [DataMember(Order = 7, IsRequired = false)]
        public Travel[] Travels {get; set;}

        /// <summary>
        /// Marked obsolete, so any use in code raises a compiler warning whose message names
        /// DomesticCustomsTerritories. It is still serialized as element 8.
        /// </summary>
        [DataMember(Order = 8, IsRequired = false)]
        [System.Obsolete("DomesticCustomsTerritories")]
        public Country[] DomesticCountries {get; set;}

        [DataMember(Order = 9, IsRequired = false)]
        [System.Obsolete("ForeignCustomsTerritories")]
        public Country[] ForeignCountries {get; set;}

        /// <summary>
        /// Holds CustomsTerritoryElement entries, each pairing a country code with a territory
        /// code.
        /// </summary>
        [DataMember(Order= 10, IsRequired = false)]
        public CustomsTerritoryElement[] DomesticCustomsTerritories {get; set;}

        [DataMember(Order= 11, IsRequired = false)]
        public CustomsTerritoryElement[] ForeignCustomsTerritories {get; set;}
    }
}
