/*
 * A transaction-validation QR code kept on the device, with an id, a validity flag and an error
 * key; StorageCarnet holds a list of these.
 */
using System;
using Beldevia.Mercury.Common.Models;

namespace Beldevia.Mercury.Wallet.Models
{
    public class TransactionValidationQrCode
    {
        public Guid Id { get; set; }
        public bool Valid { get; set; }
        public QrCodeTransactionValidation Content { get; set; }
        public string ErrorKey { get; set; }
    }
}
