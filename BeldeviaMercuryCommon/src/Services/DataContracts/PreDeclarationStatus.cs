/*
 * Serializable enum of pre-declaration states.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum PreDeclarationStatus
    {
        [EnumMember]
        Sent = 1,

        [EnumMember]
        SentWaitingConfirmation = 2,

        [EnumMember]
        SentConfirmed = 3,

        /// <summary>
        /// The numbering jumps from 3 to 5; 4 is not a member.
        /// </summary>
        [EnumMember]
        Cancelled = 5,
    }
}
