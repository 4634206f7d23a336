/*
 * One QR code entry: the transaction code, country id, optional travel number, QR string, an
 * approval flag, the share voucher code type and an optional transit index.
 */
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class WalletQrCode
    {
        public WalletTransactionCode Code { get; set; }

        public string CountryId { get; set; }

        public int? TravelNumber { get; set; }

        public string Qr { get; set; }

        public bool HasBeenApproved { get; set; }

        public ShareVoucherCodeType CodeType { get; set; }

        public byte? TransitIndex { get; set; }
    }
}
