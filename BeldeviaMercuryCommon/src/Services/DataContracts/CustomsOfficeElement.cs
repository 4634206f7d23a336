/*
 * Identifies a customs office by code and name and links it to a country through CountryId. All
 * three members are required when deserializing.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts {
    [DataContract(Namespace= "http://www.beldevia.ch/ns/EATA/1.0")]
    public class CustomsOfficeElement {
        [DataMember(Order = 1, IsRequired = true)]
        public string Code {get; set;}

        [DataMember(Order = 2, IsRequired = true)]
        public string Name {get; set;}

        [DataMember(Order = 3, IsRequired = true)]
        public string CountryId {get; set;}
    }
}
