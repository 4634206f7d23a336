/*
 * Orders news newest first by publication date and breaks ties by ascending Uid; a null item sorts
 * before any other item.
 */
using System.Collections.Generic;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.Code
{
    public class WalletNewsComparer : IComparer<WalletNews>
    {
        public static readonly WalletNewsComparer Instance = new WalletNewsComparer();

        private WalletNewsComparer() { }

        public int Compare(WalletNews x, WalletNews y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (ReferenceEquals(y, null)) return 1;
            if (ReferenceEquals(x, null)) return -1;
            var r = x.PublicationDate.CompareTo(y.PublicationDate);
            if (r == 0)
            {
                return x.Uid.CompareTo(y.Uid);
            }
            // Negated so that a later date gives a negative result and sorts first.
            return -r;
        }
    }
}
