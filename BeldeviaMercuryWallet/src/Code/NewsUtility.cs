/*
 * Keeps the stored news list, which mixes remote news (bug, feature, release) with entries built
 * from each carnet's transactions that are not cancellations. AppendRemoteNews and
 * AppendTransactionNews each replace one category and keep the stored entries of other categories,
 * while Sync rebuilds the whole list from both sources. In all three paths an entry whose Uid is
 * already stored keeps its stored UnRead flag, so read state survives refreshes. The result is
 * then sorted with WalletNewsComparer and written back through the IFile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Wallet.Files;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.Code
{
    public static class NewsUtility
    {
        /// <summary>
        /// The types that remote news maps to; when remote news is appended, stored entries of
        /// these types that are missing from the new batch are removed.
        /// </summary>
        private static readonly WalletNewsType[] RemoteNewsTypes =
        {
            WalletNewsType.Bug,
            WalletNewsType.Feature,
            WalletNewsType.Release
        };

        private static readonly WalletNewsType[] TransactionNewsType =
        {
            WalletNewsType.Transaction
        };

        /// <summary>
        /// Lazy projection in which every item starts unread; the callers then overwrite UnRead for
        /// Uids already stored.
        /// </summary>
        private static IEnumerable<WalletNews> RemoteNews(IEnumerable<News> news)
        {
            return news.Select(i => new WalletNews
            {
                Uid = i.Uid,
                Type = Map(i.Type),
                PublicationDate = i.PublicationDate,
                Title = i.Title,
                ShortDescription = i.ShortDescription,
                LongDescription = i.LongDescription,
                UnRead = true
            });
        }

        public static void AppendRemoteNews(IFile<ICollection<WalletNews>> newsStorage, IEnumerable<News> news)
        {
            AppendNews(newsStorage, RemoteNews(news), RemoteNewsTypes);
        }

        /// <summary>
        /// Any value other than the three listed throws, which aborts the whole append or sync
        /// while it is enumerating.
        /// </summary>
        private static WalletNewsType Map(NewsType value)
        {
            switch (value)
            {
                case NewsType.Bug:
                    return WalletNewsType.Bug;
                case NewsType.Release:
                    return WalletNewsType.Release;
                case NewsType.Feature:
                    return WalletNewsType.Feature;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Skips null carnets and carnets with no transactions, and a null carnets sequence gives
        /// no news. The Uid is the transaction's MercuryProxyId, so the same transaction keeps its
        /// read state across refreshes. Like ConsolidateTransactions, it sets ComputedType on each
        /// transaction as a side effect.
        /// </summary>
        private static IEnumerable<WalletNews> TransactionNews(IEnumerable<StorageCarnet> carnets,
            IList<Country> countries)
        {
            return (carnets?.Where(c => c?.Transactions != null && c.Transactions.Count > 0) ??
                    Enumerable.Empty<StorageCarnet>()).SelectMany(carnet =>
                carnet.Transactions.Where(t => !t.Cancelation).Select(t =>
                {
                    // Depends only on the carnet but is looked up again for each transaction.
                    var preExport =
                        countries.FirstOrDefault(c => c.Id == carnet.Carnet.CountryOrigin)?.AllowPreExport ??
                        false;
                    t.ComputedType = WalletExtensions.ComputeTransactionType(t.Type, preExport);

                    return new WalletNews
                    {
                        Uid = t.MercuryProxyId,
                        LongDescription = null,
                        ShortDescription = carnet.Carnet.Number,
                        Transaction = t,
                        PublicationDate = t.Time,
                        Title = carnet.Carnet.Number,
                        Type = WalletNewsType.Transaction,
                        UnRead = true
                    };
                }));
        }

        public static void AppendTransactionNews(IFile<ICollection<WalletNews>> storage,
            IEnumerable<StorageCarnet> carnets, IList<Country> countries)
        {
            AppendNews(storage, TransactionNews(carnets, countries), TransactionNewsType);
        }

        /// <summary>
        /// Maps each stored Uid to its UnRead flag; if a Uid repeats, the later entry wins, and
        /// null or empty storage gives an empty map.
        /// </summary>
        private static IDictionary<Guid, bool> ExistingUnRead(IFile<ICollection<WalletNews>> newsStorage)
        {
            var existings = newsStorage.Read();
            if (existings == null || existings.Count <= 0)
            {
                return new Dictionary<Guid, bool>(0);
            }

            var res = new Dictionary<Guid, bool>(existings.Count);

            foreach (var existing in existings)
            {
                res[existing.Uid] = existing.UnRead;
            }

            return res;
        }

        public static void Sync(this IFile<ICollection<WalletNews>> newsStorage, IEnumerable<News> remotes,
            IEnumerable<StorageCarnet> carnets, IList<Country> countries)
        {
            var existingUnRead = ExistingUnRead(newsStorage);

            // Unlike AppendNews, stored entries that neither source produces again are dropped
            // here.
            var news = RemoteNews(remotes).Concat(TransactionNews(carnets, countries)).Select(n =>
            {
                if (existingUnRead.TryGetValue(n.Uid, out var unread))
                {
                    n.UnRead = unread;
                }

                return n;
            }).ToList();

            news.Sort(WalletNewsComparer.Instance);

            newsStorage.Write(news);
        }

        private static Dictionary<Guid, WalletNews> NewsToDictionary(ICollection<WalletNews> collection)
        {
            var res = new Dictionary<Guid, WalletNews>(collection?.Count ?? 20);
            if (collection != null)
            {
                foreach (var value in collection)
                {
                    res[value.Uid] = value;
                }
            }

            return res;
        }

        private static void AppendNews(IFile<ICollection<WalletNews>> newsStorage,
            IEnumerable<WalletNews> items, ICollection<WalletNewsType> types)
        {
            // Stored entries keyed by Uid; they are used both to carry over UnRead and to keep the
            // entries of other categories.
            var byUid = NewsToDictionary(newsStorage.Read());
            var merged = new List<WalletNews>();

            foreach (var item in items)
            {
                // The fresh item replaces the stored one but takes its UnRead flag, so an entry
                // read earlier stays read even though the fresh copy starts unread.
                if (byUid.TryGetValue(item.Uid, out var existing))
                {
                    item.UnRead = existing.UnRead;
                    byUid[item.Uid] = item;
                }
                else
                {
                    byUid.Add(item.Uid, item);
                }

                // Each item is added once per occurrence, so a Uid that repeats within items
                // appears more than once.
                merged.Add(item);
            }

            // Adds the stored entries of other categories. The new items are already in merged,
            // and the type filter keeps them from being added again only because every item passed
            // in has a type listed in types.
            merged.AddRange(byUid.Values.Where(r => !types.Contains(r.Type)));
            merged.Sort(WalletNewsComparer.Instance);

            newsStorage.Write(merged);
        }
    }
}
