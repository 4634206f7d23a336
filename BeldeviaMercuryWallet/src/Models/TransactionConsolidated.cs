/*
 * One transaction paired with the cancellation matched to it, or null when none was.
 */
namespace Beldevia.Mercury.Wallet.Models
{
    public class TransactionConsolidated
    {
        public WalletTransaction Original { get; set; }
        public WalletTransaction Cancellation { get; set; }
    }
}
