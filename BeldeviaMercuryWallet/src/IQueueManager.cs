/*
 * Queue contract; Next hands out an item through its out value and reports through its bool
 * whether it did.
 */
using System.Collections.Concurrent;

namespace Beldevia.Mercury.Wallet
{
    public interface IQueueManager<T>
    {
        void Add(T item);

        void Remove(T item);

        bool Next(out T item);

        bool Any();
    }
}
