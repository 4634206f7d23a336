/*
 * Pairs a wallet carnet with a transaction validation QR code for confirmation.
 */
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class QrCodeConfirmationResponse
    {
        public WalletCarnet Carnet { get; set; }

        public TransactionValidationQrCode Code { get; set; }
    }
}
