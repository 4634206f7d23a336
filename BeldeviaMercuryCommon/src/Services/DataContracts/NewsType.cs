/*
 * Serializable enum classifying news entries as bug, release, feature or general news, numbered 1
 * to 4.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum NewsType
    {
        [EnumMember]
        Bug = 1,

        [EnumMember]
        Release = 2,

        [EnumMember]
        Feature = 3,

        [EnumMember]
        News = 4,
    }
}
