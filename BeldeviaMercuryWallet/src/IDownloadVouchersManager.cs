namespace Beldevia.Mercury.Wallet
{
    /// <summary>
    /// Voucher links waiting for their carnet to be downloaded.
    /// </summary>
    public interface IDownloadVouchersManager : IQueueManager<DownloadVoucherItem>
    {
    }
}
