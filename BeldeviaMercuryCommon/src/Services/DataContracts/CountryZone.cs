/*
 * Serializable enum grouping countries into world zones.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum CountryZone
    {
        /// <summary>
        /// Unknown is 0, so a zone that was never assigned reads as Unknown rather than as a
        /// region.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        [EnumMember]
        EuropeanUnion = 1,

        [EnumMember]
        OtherEuropeanCountries = 2,

        [EnumMember]
        AsiaPacific = 3,

        [EnumMember]
        America = 4,

        [EnumMember]
        MiddleEast = 5,

        [EnumMember]
        Africa = 6
    }
}
