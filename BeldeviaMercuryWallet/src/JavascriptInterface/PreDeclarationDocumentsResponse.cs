/*
 * Carries a carnet's id and number with two attachment collections, one for the carnet and one
 * more, plus a success flag and an error message for the call.
 */
using System.Collections.Generic;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class PreDeclarationDocumentsResponse : ISuccessErrorMessage
    {
        public string ErrorMessage { get; set; }

        public bool Success { get; set; }

        public long CarnetId { get; set; }

        public string CarnetNumber { get; set; }

        public ICollection<WalletAttachment> CarnetAttachments { get; set; }

        public ICollection<WalletAttachment> Attachments { get; set; }
    }
}
