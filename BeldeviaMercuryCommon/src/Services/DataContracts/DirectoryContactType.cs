/*
 * Serializable enum of directory contact roles whose values 1, 2 and 4 are distinct bits, so
 * AtaManager|Technical gives 5.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum DirectoryContactType
    {
        [EnumMember]
        AtaManager = 1,

        [EnumMember]
        ClaimsManager = 2,

        [EnumMember]
        Technical = 4
    }
}
