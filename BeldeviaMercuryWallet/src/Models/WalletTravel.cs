/*
 * A planned travel of a carnet. It holds the start and end countries by id and name, transport and
 * goods details, the transits between them and the pre-declarations. It implements
 * ITransactionInfos<MeanOfTransport>, and WalletTravelStorage wraps it for storage.
 */
using System;
using System.Collections.Generic;
using Beldevia.Mercury.Common.Models;

namespace Beldevia.Mercury.Wallet.Models
{
    public class WalletTravel : ITransactionInfos<MeanOfTransport>
    {
        public Guid Id { get; set; }
        public int Number { get; set; }
        public long CarnetId { get; set; }
        public string Name { get; set; }

        public WalletCarnetPrepareTravel Carnet { get; set; }

        public string FromId { get; set; }
        public string ToId { get; set; }

        public string FromName { get; set; }
        public string ToName { get; set; }

        public string IntendedUsedAt { get; set; }

        public MeanOfTransport MeanOfTransport { get; set; }

        public IList<WalletTransit> Transits { get; set; }

        public string DeclaredGoods { get; set; }
        public string DefinitiveImportationGoods { get; set; }
        public string UndergoneProcesAbroadGoods { get; set; }
        public string DocumentsPresented { get; set; }
        public string PackagingDetails { get; set; }
        public string Remarks { get; set; }

        /// <summary>
        /// FromType with FromIndex and ToType with ToIndex each pair a transaction type with a byte
        /// index, the same pair that identifies transactions and codes; all four are nullable.
        /// </summary>
        public TransactionType? FromType { get; set; }
        public byte? FromIndex { get; set; }

        public TransactionType? ToType { get; set; }
        public byte? ToIndex { get; set; }

        public bool AllowTravelPartialEdit { get; set; }
        public bool AllowTravelFullEdit { get; set; }
        public IList<WalletPreDeclaration> PreDeclarations { get; set; }
    }
}
