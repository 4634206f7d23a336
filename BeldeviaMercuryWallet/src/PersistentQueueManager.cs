/*
 * Base for file-backed queues. Each call reads the whole set from a durable file whose name the
 * subclass supplies; Add and Remove write it back only when the set actually changed. Nothing is
 * kept in memory between calls. Next only peeks, so a caller must Remove an item after handling
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Beldevia.Mercury.Wallet.Api;
using Beldevia.Mercury.Wallet.Files;

namespace Beldevia.Mercury.Wallet
{
    internal abstract class PersistentQueueManager<T>: IQueueManager<T>
    {
        protected abstract string FileName { get; }

        /// <summary>
        /// A new file object is created from FileFactory on each access.
        /// </summary>
        private IFile<ISet<T>> File => FileFactory.Create<ISet<T>>(RootFolderType.Durable, FileName);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private ISet<T> Read()
        {
            // A missing file gives an empty SortedSet, whose order follows the default comparer of
            // T; for long ids, Next returns the smallest.
            return File.Read() ?? new SortedSet<T>();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void Write(ISet<T> data)
        {
            File.Write(data);
        }

        public void Add(T item)
        {
            var list = Read();
            // A duplicate item leaves the set unchanged, and the file is not rewritten.
            if (!list.Add(item))
            {
                return;
            }

            Write(list);
        }

        public void Remove(T item)
        {
            var list = Read();
            if (!list.Remove(item))
            {
                return;
            }

            Write(list);
        }

        public bool Next(out T item)
        {
            var list = Read();
            if (list.Count > 0)
            {
                // Peek only: the item stays in the file until Remove is called.
                item = list.First();
                return true;
            }

            item = default;
            return false;
        }

        public bool Any()
        {
            return Read().Count > 0;
        }
    }
}
