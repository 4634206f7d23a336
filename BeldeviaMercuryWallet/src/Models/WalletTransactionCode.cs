/*
 * One code of a carnet, built from a token by UsedCode; RemainingCode counts it as remaining only
 * while neither Used nor Reserved is set.
 */
using Beldevia.Mercury.Common.Models;

namespace Beldevia.Mercury.Wallet.Models
{
    public class WalletTransactionCode
    {
        public byte Index { get; set; }
        public byte Version { get; set; }
        public TransactionType Type { get; set; }
        public string TransactionCode { get; set; }
        public string CancellationCode { get; set; }
        public bool Used { get; set; }
        public bool Reserved { get; set; }
    }
}
