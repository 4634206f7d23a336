using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts {
    /// <summary>
    /// Represents a country in a given convention
    /// </summary>
    [DataContract(Namespace= "http://www.beldevia.ch/ns/EATA/1.0")]
    public class CountryConvention {
        /// <summary>
        /// Country Id
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        public string CountryId {get; set;}

        /// <summary>
        /// Convention Id
        /// </summary>
        [DataMember(Order = 2, IsRequired = true)]
        public Guid ConventionId {get; set;}
    }
}
