/*
 * Bundles a carnet with its travels, consolidated transactions and allowed customs territories,
 * plus a read-only flag, as one object for the JavaScript interface.
 */
using System.Collections.Generic;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class WalletCarnetDetails
    {
        public bool IsReadOnly { get; set; }

        public WalletCarnet Carnet { get; set; }

        public ICollection<WalletTravel> Travels { get; set; }

        public IList<TransactionConsolidated> Transactions { get; set; }
              
        public ICollection<WalletCountry> AllowedCustomsTerritories { get; set; }
    }
}
