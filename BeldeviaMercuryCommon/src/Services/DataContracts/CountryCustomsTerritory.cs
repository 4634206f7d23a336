using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts {
    /// <summary>
    /// Used to relate a customs territory to a country
    /// </summary>
    [DataContract(Namespace= "http://www.beldevia.ch/ns/EATA/1.0")]
    public class CountryCustomsTerritory : ICustomsTerritoryRelated {
        /// <summary>
        /// Orders 1 and 2 here come before the members CustomsTerritoryElement adds, which continue
        /// at Order 3.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        public string Country {get; set;}

        [DataMember(Order = 2, IsRequired = true)]
        public string CustomsTerritory {get; set;}
    }
}
