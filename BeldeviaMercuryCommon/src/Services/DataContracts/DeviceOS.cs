/*
 * Serializable enum of mobile device operating systems, Android as 1 and iOS as 2.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum DeviceOS
    {
        [EnumMember]
        Android = 1,

        [EnumMember]
        iOS = 2
    }
}
