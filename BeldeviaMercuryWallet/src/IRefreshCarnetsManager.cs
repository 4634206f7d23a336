namespace Beldevia.Mercury.Wallet
{
    /// <summary>
    /// Ids of the carnets to refresh from the server.
    /// </summary>
    public interface IRefreshCarnetsManager : IQueueManager<long>
    {
    }
}
