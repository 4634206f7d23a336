using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// Territories appear in two forms: the obsolete country arrays at Orders 1–2 and their
    /// replacements at 3–4. All are optional, so any may be null.
    /// </summary>
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class PrepareTravelInfos: ICarnetTerritoryInfos
    {
        /// <summary>
        /// Domestic territories of a carnet.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        [System.Obsolete("DomesticCustomsTerritories")]
        public Country[] DomesticCountries { get; set; }

        /// <summary>
        /// Foreign territories of a carnet.
        /// </summary>
        [DataMember(Order = 2, IsRequired = false)]
        [System.Obsolete("ForeignCustomsTerritories")]
        public Country[] ForeignCountries { get; set; }

        /// <summary>
        /// Identification of the territories the customs are located on.
        /// </summary>
        [DataMember(Order = 3, IsRequired = false)]
        public CustomsTerritoryElement[] DomesticCustomsTerritories { get; set; }

        /// <summary>
        /// Identification of the countries the customs offices should be accessed from.
        /// </summary>
        [DataMember(Order = 4, IsRequired = false)]
        public CustomsTerritoryElement[] ForeignCustomsTerritories { get; set; }
    }
}
