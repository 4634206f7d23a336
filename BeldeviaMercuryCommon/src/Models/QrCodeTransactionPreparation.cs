/*
 * Groups a carnet number and a transaction code with optional transaction details in Infos.
 */
namespace Beldevia.Mercury.Common.Models
{
    public class QrCodeTransactionPreparation
    {
        public string CarnetNumber { get; set; }

        public string TransactionCode { get; set; }

        public QrCodeTransactionPreparationInfos Infos { get; set; }
    }
}
