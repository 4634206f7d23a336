/*
 * One transaction recorded on a carnet, holding customs details, goods descriptions, deadlines and
 * verification marks. Type and Index together identify which transaction a cancellation targets in
 * ConsolidateTransactions. NewsUtility turns each transaction that is not a cancellation into a
 * news entry.
 */
using System;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet.Models
{
    public class WalletTransaction
    {
        public long Id { get; set; }
        public long CarnetId { get; set; }
        public TransactionType Type { get; set; }
        /// <summary>
        /// Not part of the stored type data; ConsolidateTransactions and NewsUtility fill it from
        /// Type and the pre-export flag of the origin country.
        /// </summary>
        public string ComputedType { get; set; }
        public DateTime Time { get; set; }
        public string Country { get; set; }
        public MeanOfTransport? MeanOfTransport { get; set; }
        public string CustomsOffice { get; set; }
        public string CustomsOfficer { get; set; }
        public string CustomsReferenceNumber { get; set; }
        public string DeclaredGoods { get; set; }
        public string DefinitiveImportationGoods { get; set; }
        public string UndergoneProcesAbroadGoods { get; set; }
        public string ValidationGoodsMarkeds { get; set; }
        public string IntendedUsedAt { get; set; }
        public string PackagingDetails { get; set; }
        public string Remarks { get; set; }
        public bool? GoodsExamineds { get; set; }
        /// <summary>
        /// Becomes the Uid of the transaction's news entry, which keeps its read state across
        /// refreshes.
        /// </summary>
        public Guid MercuryProxyId { get; set; }
        public VerificationMark[] VerificationMarks { get; set; }
        public byte Index { get; set; }

        public string DocumentsPresented { get; set; }
        public string CustomsSeals { get; set; }

        public DateTime? FinalDateForReImportation { get; set; }
        public DateTime? FinalDateForReExportation { get; set; }
        public DateTime? FinalDateForTransitReExportation { get; set; }

        public string ActionTakenGoodsProduced { get; set; }
        public string ActionTakenGoodsNotProduced { get; set; }

        /// <summary>
        /// When true, this record cancels the earlier transaction with the same Type and Index; it
        /// produces no news entry and no list item of its own.
        /// </summary>
        public bool Cancelation { get; set; }

        public string CustomsTerritory { get; set; }

        public string RemarksFromHolder { get; set; }
    }
}
