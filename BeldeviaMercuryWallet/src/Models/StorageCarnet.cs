using System.Collections.Generic;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet.Models
{
    /// <summary>
    /// Everything kept on the device for one carnet; the lists are filled and recomputed by the
    /// code in Beldevia.Mercury.Wallet.Code.
    /// </summary>
    public class StorageCarnet
    {
        public string MasterKey { get; set; }
        public bool ValidationApproved { get; set; }

        /// <summary>
        /// Its total and remaining counters are overwritten by RemainingCode.Compute from Codes.
        /// </summary>
        public WalletCarnet Carnet { get; set; }
        public IList<WalletTravelStorage> Travels { get; set; }
        public IList<WalletTransactionCode> Codes { get; set; }
        public IList<WalletTransaction> Transactions { get; set; }
        public IList<TransactionValidationQrCode> QrCodes { get; set; }
        public IList<ShareVoucherStorage> Shares { get; set; }

        public bool IsReadOnly { get; set; }
    }
}
