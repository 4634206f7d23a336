/*
 * Queue of carnet ids waiting for refresh, kept in its own durable file by the persistent queue
 * base.
 */
using System.Runtime.CompilerServices;
using Beldevia.Mercury.Wallet.Files;

namespace Beldevia.Mercury.Wallet
{
    internal class RefreshCarnetsManager : PersistentQueueManager<long>, IRefreshCarnetsManager
    {
        protected override string FileName { get; } = "CarnetToUpdate.json";
    }
}
