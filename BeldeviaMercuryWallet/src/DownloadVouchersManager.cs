/*
 * A file-backed queue of vouchers waiting to be downloaded, each item identified by country and
 * voucher id and kept in its own durable file.
 */
using System.Runtime.CompilerServices;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Wallet.Files;

namespace Beldevia.Mercury.Wallet
{
    internal class DownloadVouchersManager : PersistentQueueManager<DownloadVoucherItem>, IDownloadVouchersManager
    {
        protected override string FileName { get; } = "VoucherToDownload.json";
    }

    public class DownloadVoucherItem
    {
        public DownloadVoucherItem(string country, string voucherId)
        {
            Country = country;
            VoucherId = voucherId;
        }

        /// <summary>
        /// Value equality on Country and VoucherId (ordinal string comparison), so two items built
        /// from the same pair count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not DownloadVoucherItem other)
            {
                return false;
            }

            return Country == other.Country && VoucherId == other.VoucherId;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 mixes the two field hashes, and a null field contributes 0.
                // Equal items always hash alike, matching Equals.
                return ((Country != null ? Country.GetHashCode() : 0) * 397) ^ (VoucherId != null ? VoucherId.GetHashCode() : 0);
            }
        }

        public string Country { get; }
        public string VoucherId { get; }
    }
}
