/*
 * Serializable enum of wallet attachment kinds.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum WalletAttachmentType
    {
        /// <summary>
        /// The two logo kinds use negative numbers, set apart from the positive document kinds.
        /// </summary>
        [EnumMember]
        LogoNGO = -2,

        [EnumMember]
        LogoIO = -1,

        /// <summary>
        /// PowerOfAttorney and ArticleImage keep the same numbers, 1 and 2, as in AttachmentType.
        /// </summary>
        [EnumMember]
        PowerOfAttorney = 1,

        [EnumMember]
        ArticleImage = 2,

        [EnumMember]
        PreDeclarationDocument = 3,

        [EnumMember]
        PreDeclarationCarnetA = 4,

        [EnumMember]
        PreDeclarationCarnetOfficial = 5,

        [EnumMember]
        Local = 6,

        [EnumMember]
        Transport = 7,
    }
}
