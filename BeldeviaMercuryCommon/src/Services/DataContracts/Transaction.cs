using System;
using System.Runtime.Serialization;

#pragma warning disable CS0618 // Type or member is obsolete
namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class Transaction : ICustomsTerritoryRelated
    {

        [DataMember(Order = 1, IsRequired = true)]
        public long CarnetId { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public TransactionType Type { get; set; }

        [DataMember(Order = 3, IsRequired = true)]
        // DateTime in UTC
        public DateTime Time { get; set; }

        [DataMember(Order = 4, IsRequired = true)]
        public string Country { get; set; }

        /// <summary>
        /// Nullable, so an unset transport is written as a nil element rather than as a default
        /// enum value.
        /// </summary>
        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = true)]
        public MeanOfTransport? MeanOfTransport { get; set; }

        /// <summary>
        /// Office and officer are both required, so reading fails if either element is missing.
        /// </summary>
        [DataMember(Order = 6, IsRequired = true)]
        public string CustomsOffice { get; set; }

        [DataMember(Order = 7, IsRequired = true)]
        public string CustomsOfficer { get; set; }

        [DataMember(Order = 8, IsRequired = false, EmitDefaultValue = true)]
        public string CustomsReferenceNumber { get; set; }

        /// <summary>
        /// DeclaredGoods is the only required goods field; the other goods texts may be absent.
        /// </summary>
        [DataMember(Order = 9, IsRequired = true)]
        public string DeclaredGoods { get; set; }

        [DataMember(Order = 10, IsRequired = false, EmitDefaultValue = true)]
        public string DefinitiveImportationGoods { get; set; }

        [DataMember(Order = 11, IsRequired = false, EmitDefaultValue = true)]
        public string UndergoneProcesAbroadGoods { get; set; }

        [DataMember(Order = 12, IsRequired = false, EmitDefaultValue = true)]
        public string ValidationGoodsMarkeds { get; set; }

        [DataMember(Order = 13, IsRequired = false, EmitDefaultValue = true)]
        public string IntendedUsedAt { get; set; }

        [DataMember(Order = 14, IsRequired = false, EmitDefaultValue = true)]
        public string PackagingDetails { get; set; }

        [DataMember(Order = 15, IsRequired = false, EmitDefaultValue = true)]
        public string Remarks { get; set; }

        /// <summary>
        /// True if customer confirms that goods are here, otherwise false
        /// </summary>
        [DataMember(Order = 16, IsRequired = false, EmitDefaultValue = true)]
        public bool? GoodsExamineds { get; set; }

        /// <summary>
        /// A plain Guid: when unset it holds Guid.Empty, which is still written.
        /// </summary>
        [DataMember(Order = 17, IsRequired = false, EmitDefaultValue = true)]
        public Guid MercuryProxyId { get; set; }

        /// <summary>
        /// Null is written as nil, and an empty array as an empty element.
        /// </summary>
        [DataMember(Order = 18, IsRequired = false, EmitDefaultValue = true)]
        public VerificationMark[] VerificationMarks { get; set; }

        /// <summary>
        /// Index of the carnet (between 1 and 7)
        /// </summary>
        [DataMember(Order = 19, IsRequired = false, EmitDefaultValue = true)]
        public byte Index { get; set; }

        /// <summary>
        /// Marked obsolete but still a data member, so it stays in the wire format and is still
        /// read and written.
        /// </summary>
        [DataMember(Order = 20, IsRequired = false, EmitDefaultValue = true)]
        [Obsolete("No longer useful")]
        public string WalletId { get; set; }

        [DataMember(Order = 21, IsRequired = false, EmitDefaultValue = true)]
        public string DocumentsPresented { get; set; }

        [DataMember(Order = 22, IsRequired = false, EmitDefaultValue = true)]
        public string CustomsSeals { get; set; }

        /// <summary>
        /// Nullable; a null date is written as nil.
        /// </summary>
        [DataMember(Order = 23, IsRequired = false, EmitDefaultValue = true)]
        public DateTime? FinalDateForReImportation { get; set; }

        [DataMember(Order = 24, IsRequired = false, EmitDefaultValue = true)]
        public DateTime? FinalDateForReExportation { get; set; }

        [DataMember(Order = 25, IsRequired = false, EmitDefaultValue = true)]
        public DateTime? FinalDateForTransitReExportation { get; set; }

        [DataMember(Order = 26, IsRequired = false, EmitDefaultValue = true)]
        public string ActionTakenGoodsProduced { get; set; }

        [DataMember(Order = 27, IsRequired = false, EmitDefaultValue = true)]
        public string ActionTakenGoodsNotProduced { get; set; }

        /// <summary>
        /// Non-nullable, so false cannot be told apart from an unset value; false is written out.
        /// </summary>
        [DataMember(Order = 28, IsRequired = false, EmitDefaultValue = true)]
        public bool Cancelation { get; set; }

        [DataMember(Order = 29, IsRequired = false, EmitDefaultValue = true)]
        public string CustomsTerritory { get; set; }

        [DataMember(Order = 30, IsRequired = false, EmitDefaultValue = true)]
        public string RemarksFromHolder { get; set; }
    }
}
#pragma warning restore CS0618 // Type or member is obsolete
