/*
 * Serializable enum of content recipients.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum ContentRecipient
    {
        /// <summary>
        /// Values are distinct bits, 1, 2, 4 and 8, so an OR of recipients gives a unique number,
        /// such as Holder|Customs = 3.
        /// </summary>
        [EnumMember]
        Holder = 1,

        [EnumMember]
        Customs = 2,

        [EnumMember]
        Nga = 4,

        [EnumMember]
        Ia = 8
    }
}
