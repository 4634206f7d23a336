/*
 * Data for one pre-declaration. It holds the targeted transaction as a type and index, the customs
 * office and arrival details, the representative, two permission flags, a status and attachment
 * ids. WalletTravel holds a list of these, and WalletPreDeclarationEdit extends it with fields for
 * editing.
 */
using System;
using Beldevia.Mercury.Common.Models;

namespace Beldevia.Mercury.Wallet.Models
{
    public class WalletPreDeclaration
    {
        public Guid Id { get; set; }

        public TransactionType Type { get; set; }
        /// <summary>
        /// A byte like the Index on transactions and codes, so it ranges from 0 to 255.
        /// </summary>
        public byte Index { get; set; }
        public string UniqueCode { get; set; }

        public string CustomsOfficeCode { get; set; }
        public string CustomsOfficeName { get; set; }
        public DateTime ArrivalDate { get; set; }
        public TransportMode TransportMode { get; set; }
        public string ShipmentNumber { get; set; }
        public MeanOfTransport MeanOfTransport { get; set; }
        public string Identification { get; set; }

        public string RepresentativeName { get; set; }
        public string RepresentativeEORID { get; set; }
        public string RepresentativeCity { get; set; }
        public string RepresentativeCountryId { get; set; }

        public bool AllowOnlyPreNotif { get; set; }
        public bool AllowAutomaticTransaction { get; set; }

        public PreDeclarationStatus Status { get; set; }

        public long[] AttachmentIds { get; set; }
    }
}
