/*
 * Data contract for a carnet record as exchanged with callers: identity and issuing data, status,
 * validity dates, value and currency, the holder and optional representatives, the goods list and
 * attachments. Required members must be present when deserializing. Optional members are written
 * even when null. CountryOrigin and AllowedCountries are kept on the wire beside their structured
 * replacements Origin and AllowedCustomsTerritories.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Consts.Ns)]
    public class Carnet
    {
        [DataMember(Order = 1, IsRequired = true)]
        public Int64 Id { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public String Number { get; set; } = null!;

        [DataMember(Order = 3, IsRequired = true)]
        public String IssuingOffice { get; set; } = null!;

        [DataMember(Order = 4, IsRequired = true)]
        public CarnetType Type { get; set; }

        [DataMember(Order = 5, IsRequired = true)]
        public CarnetOrderType OrderType { get; set; }

        [DataMember(Order = 6, IsRequired = true)]
        public CarnetStatus Status { get; set; }

        [DataMember(Order = 7, IsRequired = false, EmitDefaultValue = true)]
        public String? OriginalCarnetNumber { get; set; }

        [DataMember(Order = 8, IsRequired = true)]
        public DateTime IssueDate { get; set; }

        [DataMember(Order = 9, IsRequired = true)]
        public DateTime ExpirationDate { get; set; }

        [DataMember(Order = 10, IsRequired = true)]
        public Decimal TotalValue { get; set; }

        [DataMember(Order = 11, IsRequired = true)]
        public String CurrencyId { get; set; } = null!;

        /// <summary>
        /// Required, unlike Representatives below, which may be null or omitted.
        /// </summary>
        [DataMember(Order = 12, IsRequired = true)]
        public Contact Holder { get; set; } = null!;

        [DataMember(Order = 13, IsRequired = false, EmitDefaultValue = true)]
        public Contact[]? Representatives { get; set; }

        /// <summary>
        /// Free-text companion to the required enum array that follows; both can be sent together.
        /// </summary>
        [DataMember(Order = 14, IsRequired = false, EmitDefaultValue = true)]
        public String? IntendedUseOfGoods { get; set; }

        [DataMember(Order = 15, IsRequired = true)]
        public IntendedUseOfGoods[] IntendedUseOfGoodsEnum { get; set; } = null!;

        [DataMember(Order = 16, IsRequired = true)]
        public Int32 ImportReexport { get; set; }

        [DataMember(Order = 17, IsRequired = true)]
        public Int32 ExportReimport { get; set; }

        [DataMember(Order = 18, IsRequired = true)]
        public Int32 Transit { get; set; }

        /// <summary>
        /// Still serialized and marked required, but flagged obsolete with a message naming Origin,
        /// so any code that reads or writes it gets a compiler warning pointing to that member.
        /// </summary>
        [DataMember(Order = 19, IsRequired = true)]
        [Obsolete(nameof(Origin))]
        public String? CountryOrigin { get; set; }

        /// <summary>
        /// Obsolete in favour of AllowedCustomsTerritories; kept so the wire contract still carries
        /// the plain string array.
        /// </summary>
        [DataMember(Order = 20, IsRequired = true)]
        [Obsolete(nameof(AllowedCustomsTerritories))]
        public String[]? AllowedCountries { get; set; }

        /// <summary>
        /// When this is null, TotalWeightConverter.Load treats it as an empty list, giving no
        /// summed weight.
        /// </summary>
        [DataMember(Order = 21, IsRequired = false, EmitDefaultValue = true)]
        public Item[]? GeneralList { get; set; }

        [DataMember(Order = 22, IsRequired = false, EmitDefaultValue = true)]
        public Attachment[]? Attachments { get; set; }
        
        #region Addedd later, they do not exists on the EATA entity Interface,
        
        /// <summary>
        /// Non-nullable, so with EmitDefaultValue it is always written, as false when unset.
        /// </summary>
        [DataMember(Order = 24, IsRequired = false, EmitDefaultValue = true)]
        public Boolean AllowUseOutOfChain { get; set; }

        /// <summary>
        /// Read with TotalWeightUnit by TotalWeightConverter.Load: both are used only when the unit
        /// is set and this value is above zero; otherwise the weight is summed from GeneralList.
        /// </summary>
        [DataMember(Order = 25, IsRequired = false, EmitDefaultValue = true)]
        public Decimal? TotalWeight { get; set; }

        [DataMember(Order = 25, IsRequired = false, EmitDefaultValue = true)]
        public String? TotalWeightUnit { get; set; }

        /// <summary>
        /// Structured replacement for the obsolete CountryOrigin string.
        /// </summary>
        [DataMember(Order = 26, IsRequired = false, EmitDefaultValue = true)]
        public CountryCustomsTerritory? Origin { get; set; }

        [DataMember(Order = 27, IsRequired = false, EmitDefaultValue = true)]
        public CountryCustomsTerritory[]? AllowedCustomsTerritories { get; set; }
        #endregion
    }
}
