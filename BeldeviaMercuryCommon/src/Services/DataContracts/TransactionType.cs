using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// The numbers are stored and sent, so new types must take new values rather than reuse old
    /// ones.
    /// </summary>
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum TransactionType
    {
        #region Serveur Nics

        [EnumMember]
        Validation = 1,

        /// <summary>
        /// Sortie de l'original hors volet export
        /// </summary>
        [EnumMember]
        Export = 2,

        /// <summary>
        /// Entrée de l'original hors volet import
        /// </summary>
        [EnumMember]
        Import = 3,

        /// <summary>
        /// Entrée de l'original hors volet export
        /// </summary>
        [EnumMember]
        ReExport = 4,

        /// <summary>
        /// Sortie de l'original hors volet import
        /// </summary>
        [EnumMember]
        ReImport = 5,

        /// <summary>
        /// TransitIn and TransitOut match ShareVoucherCodeType values 4 and 5, which have the same
        /// names.
        /// </summary>
        [EnumMember]
        TransitIn = 6,

        [EnumMember]
        TransitOut = 7,

        /// <summary>
        /// Pré-déclaration
        /// </summary>
        [EnumMember]
        PreExport = 8,

        #endregion
    }
}
