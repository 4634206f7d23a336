/*
 * One entry of the stored news list. NewsUtility uses Uid as the merge key, taking it from the
 * remote news item or from a transaction's MercuryProxyId, and carries UnRead across refreshes;
 * Transaction is set only on transaction entries.
 */
using System;

namespace Beldevia.Mercury.Wallet.Models
{
    public class WalletNews
    {
        public Guid Uid { get; set; }
        public WalletNewsType Type { get; set; }
        public DateTime PublicationDate { get; set; }
        public string Title { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public string CarnetNumber { get; set; }
        public bool UnRead { get; set; }
        public WalletTransaction Transaction { get; set; }
    }
}
