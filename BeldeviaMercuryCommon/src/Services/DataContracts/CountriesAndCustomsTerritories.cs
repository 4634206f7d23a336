using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts {
    /// <summary>
    /// Contains a list of countries and a list of customs territories
    /// </summary>
    [DataContract(Namespace= "http://www.beldevia.ch/ns/EATA/1.0")]
    public class CountriesAndCustomsTerritories {
        /// <summary>
        /// Both lists are required elements; an empty list satisfies this, a missing one fails
        /// deserialization.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        public IList<Country> Countries { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public IList<CustomsTerritoryElement> CustomsTerritories { get; set; }
    }
}
