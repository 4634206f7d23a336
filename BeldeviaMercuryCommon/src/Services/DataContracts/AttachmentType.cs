/*
 * Serializable enum of the two attachment kinds; no member is 0, so a default value matches
 * neither kind.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum AttachmentType
    {
        [EnumMember]
        PowerOfAttorney = 1,

        [EnumMember]
        ArticleImage = 2,
    }
}
