/*
 * Rebuilds a carnet's code list from tokens and then recounts totals and remaining codes; the
 * order matters because the recount reads the list the first step writes.
 */
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.Code
{
    public static class StorageComputer
    {
        public static void Compute(StorageCarnet storage, CarnetToken[] tokens)
        {
            UsedCode.Compute(storage, tokens);
            RemainingCode.Compute(storage);
        }
    }
}
