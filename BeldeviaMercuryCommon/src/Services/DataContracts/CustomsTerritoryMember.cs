/*
 * Records a country's membership in a customs territory from a start date. To is optional and
 * stays null when the element is absent, leaving no end date.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts {
    /// <summary>
    /// A member of a customs territory
    /// </summary>
    [DataContract(Namespace= "http://www.beldevia.ch/ns/EATA/1.0")]
    public class CustomsTerritoryMember {
        [DataMember(Order = 1, IsRequired = true)]
        public string Country {get; set;}

        [DataMember(Order = 2, IsRequired = true)]
        public DateTime From {get; set;}

        [DataMember(Order = 3, IsRequired = false, EmitDefaultValue = true)]
        public DateTime? To {get; set;}

        /// <summary>
        /// Required even though false is the default, so every incoming member must state it
        /// explicitly.
        /// </summary>
        [DataMember(Order = 4, IsRequired = true)]
        public bool Default {get; set;}
    }
}
