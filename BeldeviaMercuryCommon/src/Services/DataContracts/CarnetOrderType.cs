/*
 * Serializable enum for how a carnet order is made: an original, a duplicate or a replacement,
 * numbered 1 to 3.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum CarnetOrderType
    {
        [EnumMember]
        Original = 1,

        [EnumMember]
        Duplicata = 2,

        [EnumMember]
        Replacement = 3
    }
}
