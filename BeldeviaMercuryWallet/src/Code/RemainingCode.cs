/*
 * Recounts, for six transaction types, how many codes the carnet holds and how many are still
 * free, and writes the twelve counters onto storage.Carnet. It reads storage.Codes, which
 * UsedCode.Compute fills when both run through StorageComputer. All counters are zeroed first, so
 * it can run again after the codes change.
 */
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet.Code
{
    public static class RemainingCode
    {
        public static void Compute(StorageCarnet storage)
        {
            // Zeroing first keeps a second run from adding to the previous counts.
            storage.Carnet.TotalExport = 0;
            storage.Carnet.RemainingExport = 0;

            storage.Carnet.TotalImport = 0;
            storage.Carnet.RemainingImport = 0;

            storage.Carnet.TotalReExport = 0;
            storage.Carnet.RemainingReExport = 0;

            storage.Carnet.TotalReImport = 0;
            storage.Carnet.RemainingReImport = 0;

            storage.Carnet.TotalTransitIn = 0;
            storage.Carnet.RemainingTransitIn = 0;

            storage.Carnet.TotalTransitOut = 0;
            storage.Carnet.RemainingTransitOut = 0;

            // Codes must not be null; a code whose type matches none of the cases below is not
            // counted anywhere.
            foreach (var code in storage.Codes)
            {
                switch (code.Type)
                {
                    case TransactionType.Export:
                        storage.Carnet.TotalExport++;
                        // A code counts as remaining only when it is neither used nor reserved;
                        // three export codes with one used and one reserved give TotalExport 3 and
                        // RemainingExport 1.
                        if (!code.Used && !code.Reserved)
                        {
                            storage.Carnet.RemainingExport++;
                        }

                        break;

                    case TransactionType.Import:
                        storage.Carnet.TotalImport++;
                        if (!code.Used && !code.Reserved)
                        {
                            storage.Carnet.RemainingImport++;
                        }

                        break;

                    case TransactionType.ReExport:
                        storage.Carnet.TotalReExport++;
                        if (!code.Used && !code.Reserved)
                        {
                            storage.Carnet.RemainingReExport++;
                        }

                        break;

                    case TransactionType.ReImport:
                        storage.Carnet.TotalReImport++;
                        if (!code.Used && !code.Reserved)
                        {
                            storage.Carnet.RemainingReImport++;
                        }

                        break;

                    case TransactionType.TransitIn:
                        storage.Carnet.TotalTransitIn++;
                        if (!code.Used && !code.Reserved)
                        {
                            storage.Carnet.RemainingTransitIn++;
                        }

                        break;

                    case TransactionType.TransitOut:
                        storage.Carnet.TotalTransitOut++;
                        if (!code.Used && !code.Reserved)
                        {
                            storage.Carnet.RemainingTransitOut++;
                        }

                        break;
                }
            }
        }
    }
}
