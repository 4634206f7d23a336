/*
 * Serializable enum of how goods travel: as cargo or hand carried.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum TransportMode
    {
        [EnumMember]
        Cargo = 1,

        [EnumMember]
        HandCarry = 2,
    }
}
