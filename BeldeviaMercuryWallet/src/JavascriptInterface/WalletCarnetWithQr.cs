/*
 * Bundles a carnet with its QR code entries and a flag that marks the carnet read-only.
 */
using System.Collections.Generic;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class WalletCarnetWithQr
    {
        public bool IsReadOnly { get; set; }

        public WalletCarnet Carnet { get; set; }

        public ICollection<WalletQrCode> Codes { get; set; }
    }
}
