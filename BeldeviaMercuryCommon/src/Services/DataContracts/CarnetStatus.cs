/*
 * Serializable enum of carnet lifecycle states, numbered 0 to 8.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum CarnetStatus
    {
        /// <summary>
        /// Draft is 0, so a CarnetStatus field that was never set reads as Draft.
        /// </summary>
        [EnumMember]
        Draft = 0,

        [EnumMember]
        Issued = 1,

        [EnumMember]
        Activated = 2,

        [EnumMember]
        Returned = 3,

        [EnumMember]
        Canceled = 4,

        [EnumMember]
        Blocked = 5,

        [EnumMember]
        Expired = 6,

        [EnumMember]
        Claims = 7,

        [EnumMember]
        Archived = 8
    }
}
