/*
 * Replaces storage.Codes with a new list that holds one code per token, in token order. It copies
 * the index, version, both codes and the used and reserved flags, and converts the type with
 * ToModel. Any previous codes are discarded, and RemainingCode reads the new list afterwards.
 */
using System.Linq;
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.Code
{
    public static class UsedCode
    {
        public static void Compute(StorageCarnet storage, CarnetToken[] tokens)
        {
            storage.Codes = tokens.Select(t => new WalletTransactionCode
            {
                Index = t.Index,
                Type = t.Type.ToModel(),
                Version = t.Version,
                CancellationCode = t.CancelationCode,
                TransactionCode = t.Code,
                Used = t.Used,
                Reserved = t.Reserved
            }).ToList();
        }
    }
}
