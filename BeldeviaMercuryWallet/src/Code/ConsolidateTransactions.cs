/*
 * Pairs each ordinary transaction of a carnet with the cancellation that targets it, building the
 * list of transactions with their cancellations. Transactions are read in stored order, and each
 * ordinary one gets its ComputedType set as a side effect from the pre-export flag of the carnet's
 * country of origin. A cancellation attaches to the most recent earlier transaction that has the
 * same Type and Index and is not yet cancelled.
 */
using System.Collections.Generic;
using System.Linq;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.Code
{
    public static class ConsolidateTransactions
    {
        public static IList<TransactionConsolidated> Compute(StorageCarnet storage, IList<Country> countries)
        {
            if (storage?.Transactions == null)
            {
                return new List<TransactionConsolidated>(0);
            }

            var res = new List<TransactionConsolidated>(storage.Transactions.Count);
            // An origin country that is not found in countries counts as not allowing pre-export.
            var preExport = countries.FirstOrDefault(c => c.Id == storage.Carnet.CountryOrigin)?.AllowPreExport ?? false;

            foreach (var transaction in storage.Transactions)
            {
                // A cancellation that finds no uncancelled match with the same Type and Index is
                // dropped.
                if (transaction.Cancelation)
                {
                    var original = res.FirstOrDefault(r =>
                        r.Original.Type == transaction.Type && r.Original.Index == transaction.Index &&
                        r.Cancellation == null);
                    if (original != null)
                    {
                        original.Cancellation = transaction;
                    }
                }
                else
                {
                    transaction.ComputedType =
                        WalletExtensions.ComputeTransactionType(transaction.Type, preExport);
                    // Inserting at the front makes the search above scan newest first, which is
                    // why a cancellation attaches to the latest matching transaction.
                    res.Insert(0, new TransactionConsolidated {Original = transaction});
                }
            }

            // Undoes the front insertions so the result follows stored order, e.g. stored A then B
            // gives [A, B].
            res.Reverse();

            return res;
        }
    }
}
