/*
 * Pairs a WalletTravel with a WalletCarnet in two settable properties, with no logic.
 */
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class NextTravel
    {
        public WalletTravel Travel { get; set; }

        public WalletCarnet Carnet { get; set; }

    }
}
