/*
 * Serializable enum of transport means, ground, air or sea, numbered 1 to 3.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum MeanOfTransport
    {
        [EnumMember]
        Ground = 1,

        [EnumMember]
        Air = 2,

        [EnumMember]
        Sea = 3,
    }
}
