using System.Collections.Concurrent;

namespace Beldevia.Mercury.Wallet
{
    public interface IQueueManager<T>
    {
        void Add(T id);

        void Remove(T id);

        /// <summary>
        /// Bool plus out parameter: the return value tells whether item was set.
        /// </summary>
        bool Next(out T item);

        bool Any();
    }
}
