/*
 * Describes a customs territory by its code, name and type, together with its member countries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts {
    /// <summary>
    /// Represents a customs territory
    /// </summary>
    [DataContract(Namespace= "http://www.beldevia.ch/ns/EATA/1.0")]
    public class CustomsTerritory {
        [DataMember(Order = 1, IsRequired = true)]
        public string Code { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Order = 3, IsRequired = true)]
        public CustomsTerritoryType Type { get; set; }

        /// <summary>
        /// Required, so the Members element must be present, but an empty list still satisfies that
        /// rule. Each member carries its own validity period.
        /// </summary>
        [DataMember(Order = 4, IsRequired = true)]
        public IList<CustomsTerritoryMember> Members { get; set; }
    }
}
