/*
 * A pre-declaration plus what editing it needs: the owning carnet and travel, a flag for a new
 * entry, the date and time as separate strings, and a string dictionary named Customs.
 */
using System;
using System.Collections.Generic;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet.Models
{
    public class WalletPreDeclarationEdit : WalletPreDeclaration
    {
        public long CarnetId { get; set; }
        public Guid TravelGuid { get; set; }

        public bool IsNew { get; set; }

        public string FormDate { get; set; }
        public string FormTime { get; set; }

        public IDictionary<string, string> Customs { get; set; }
    }
}
