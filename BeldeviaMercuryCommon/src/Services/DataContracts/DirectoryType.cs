/*
 * Serializable enum of directory entry kinds, Nga, Ia, customs, customs office and IT provider,
 * numbered 1 to 5 with no member at 0.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum DirectoryType
    {
        [EnumMember]
        Nga = 1,
        [EnumMember]
        Ia = 2,
        [EnumMember]
        Customs = 3,
        [EnumMember]
        CustomsOffice = 4,
        [EnumMember]
        ItProvider = 5,
    }
}
