/*
 * Pre-declaration data for one travel of one carnet: a success flag and an error message, the
 * carnet id and number, the travel's Guid, the countries, the attachments and the editable
 * pre-declaration entries, in list order.
 */
using System;
using System.Collections.Generic;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class WalletPreDeclarationsResponse : ISuccessErrorMessage
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }

        public long CarnetId { get; set; }

        public string CarnetNumber { get; set; }

        public Guid TravelId { get; set; }

        public ICollection<WalletCountry> Countries { get; set; }

        public IList<WalletAttachment> Attachments { get; set; }

        public IList<WalletPreDeclarationEdit> PreDeclarations { get; set; }
    }
}
