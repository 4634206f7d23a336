/*
 * Serializable enum of directory states numbered 1 to 4, with Active first and NotStarted last.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum DirectoryStatus
    {
        [EnumMember]
        Active = 1,

        [EnumMember]
        Ready = 2,

        [EnumMember]
        InProgress = 3,

        [EnumMember]
        NotStarted = 4
    }
}
