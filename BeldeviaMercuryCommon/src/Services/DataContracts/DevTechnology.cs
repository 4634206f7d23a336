/*
 * Serializable enum of the programming platforms a client may be built with, numbered 1 to 4 with
 * no member at 0.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum DevTechnology
    {
        [EnumMember]
        DotNet = 1,

        [EnumMember]
        Java = 2,

        [EnumMember]
        Php = 3,

        [EnumMember]
        Python = 4
    }
}
