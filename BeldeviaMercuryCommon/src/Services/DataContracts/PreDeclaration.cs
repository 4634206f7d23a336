/*
 * Describes a pre-declaration for one transaction on a carnet. It holds the carnet and declaration
 * identifiers, transaction type and index, customs office, arrival date, transport mode and means,
 * representative details, status and attachment ids. Most members are required, so a message
 * without them fails to deserialize. Shipment number, identification and attachment ids may be
 * absent.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class PreDeclaration
    {
        [DataMember(Order = 1, IsRequired = true)]
        public long CarnetId { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public System.Guid Id { get; set; }

        [DataMember(Order = 3, IsRequired = true)]
        public TransactionType Type { get; set; }

        /// <summary>
        /// Index is a byte, which limits it to 0 to 255.
        /// </summary>
        [DataMember(Order = 4, IsRequired = true)]
        public byte Index { get; set; }

        [DataMember(Order = 5, IsRequired = true)]
        public string CustomsOfficeCode { get; set; }

        [DataMember(Order = 6, IsRequired = true)]
        public System.DateTime ArrivalDate { get; set; }

        [DataMember(Order = 7, IsRequired = true)]
        public TransportMode TransportMode { get; set; }

        [DataMember(Order = 8, IsRequired = false)]
        public string ShipmentNumber { get; set; }

		[DataMember(Order = 9, IsRequired = true)]
		public MeanOfTransport MeanOfTransport { get; set; }

        [DataMember(Order = 10, IsRequired = false)]
        public string Identification { get; set; }

        [DataMember(Order = 11, IsRequired = true)]
        public string RepresentativeName { get; set; }

        [DataMember(Order = 12, IsRequired = true)]
        public string RepresentativeEORID { get; set; }

		[DataMember(Order = 13, IsRequired = true)]
		public string RepresentativeCity { get; set; }

		[DataMember(Order = 14, IsRequired = true)]
		public string RepresentativeCountryId { get; set; }

		[DataMember(Order = 15, IsRequired = true)]
		public PreDeclarationStatus Status { get; set; }

        /// <summary>
        /// Both obsolete flags are still marked required, so senders must include them. The
        /// Obsolete attribute only warns at build time on code that reads or sets them.
        /// </summary>
        [DataMember(Order = 16, IsRequired = true)]
        [System.Obsolete]
        public bool AllowOnlyPreNotif { get; set; }

        [DataMember(Order = 17, IsRequired = true)]
        [System.Obsolete]
        public bool AllowAutomaticTransaction { get; set; }

		/// <summary>
		/// AttachmentIds is optional. A null array is written as a nil element, and an absent
		/// element leaves the property null after deserialization.
		/// </summary>
		[DataMember(Order = 19, IsRequired = false, EmitDefaultValue = true)]
        public long[] AttachmentIds { get; set; }
	}
}
