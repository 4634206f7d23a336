/*
 * Carries a validation code with the carnet id, transaction type, index, time and goods fields,
 * most of which ConfirmationCodeComputer.Compute also takes as inputs.
 */
using System;

namespace Beldevia.Mercury.Common.Models
{
    public class QrCodeTransactionValidation
    {
        public long CarnetId { get; set; }

        public string ValidationCode { get; set; }

        public string DeclaredGoods { get; set; }        

        public string DefinitiveImportationGoods { get; set; }

        public string UndergoneProcesAbroadGoods { get; set; }

        public TransactionType TransactionType { get; set; }

        public byte Index { get; set; }

        public DateTime Time { get; set; }
    }
}
