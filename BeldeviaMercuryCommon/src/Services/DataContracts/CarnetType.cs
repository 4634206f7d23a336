/*
 * Serializable enum of carnet kinds, ATA as 1 and CPD as 2, with no member at 0.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum CarnetType
    {
        [EnumMember]
        ATA = 1,

        [EnumMember]
        CPD = 2
    }
}
