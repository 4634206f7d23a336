/*
 * A planned travel on a carnet, sent as a data contract. Its route is given both as the obsolete
 * FromCountry and ToCountry strings and as the From and To territory objects, alongside its
 * transits, predeclarations and goods texts. Most text members are required, while the From/To
 * type and index pairs are nullable and optional.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    // Services/Push
    public class Travel
    {
        [DataMember(Order = 1, IsRequired = true)]
        public long CarnetId { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Marked obsolete but still required, so every incoming message must carry FromCountry and
        /// ToCountry or reading fails.
        /// </summary>
        [DataMember(Order = 3, IsRequired = true)]
        [Obsolete("From")]
        public string FromCountry { get; set; }

        [DataMember(Order = 4, IsRequired = true)]
        [Obsolete("To")]
        public string ToCountry { get; set; }

        /// <summary>
        /// Optional; null is written as nil.
        /// </summary>
        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = true)]
        public Transit[] Transits { get; set; }

        /// <summary>
        /// Number is a required int, so 0 counts as present.
        /// </summary>
        [DataMember(Order = 6, IsRequired = true)]
        public int Number { get; set; }

        [DataMember(Order = 7, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Order = 8, IsRequired = true)]
        public string IntendedUsedAt { get; set; }

        [DataMember(Order = 9, IsRequired = true)]
        public MeanOfTransport MeanOfTransport { get; set; }

        [DataMember(Order = 10, IsRequired = true)]
        public string DeclaredGoods { get; set; }

        [DataMember(Order = 11, IsRequired = true)]
        public string DefinitiveImportationGoods { get; set; }

        [DataMember(Order = 12, IsRequired = true)]
        public string UndergoneProcesAbroadGoods { get; set; }

        [DataMember(Order = 13, IsRequired = true)]
        public string PackagingDetails { get; set; }

        [DataMember(Order = 14, IsRequired = true)]
        public string Remarks { get; set; }

        /// <summary>
        /// FromType with FromIndex, and ToType with ToIndex, are nullable pairs; null means no
        /// value was given and is written as nil.
        /// </summary>
        [DataMember(Order = 15, IsRequired = false)]
        public TransactionType? FromType { get; set; }

        [DataMember(Order = 16, IsRequired = false)]
        public byte? FromIndex { get; set; }

        [DataMember(Order = 17, IsRequired = false)]
        public TransactionType? ToType { get; set; }

        [DataMember(Order = 18, IsRequired = false)]
        public byte? ToIndex { get; set; }

        [DataMember(Order = 20, IsRequired = false, EmitDefaultValue = true)]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// DocumentsPresented is optional, unlike the other text members above it.
        /// </summary>
        [DataMember(Order = 21, IsRequired = false)]
        public string DocumentsPresented { get; set; }

        [DataMember(Order = 22, IsRequired = false, EmitDefaultValue = true)]
        public CountryCustomsTerritory From { get; set; }

        [DataMember(Order = 23, IsRequired = false, EmitDefaultValue = true)]
        public CountryCustomsTerritory To { get; set; }

        /// <summary>
        /// Optional; with the default EmitDefaultValue, a null array is still written.
        /// </summary>
        [DataMember(Order = 24, IsRequired = false)]
        public PreDeclaration[] PreDeclarations { get; set; }

    }
}
