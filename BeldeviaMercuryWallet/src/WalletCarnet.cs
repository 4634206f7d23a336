using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet
{
    /// <summary>
    /// A carnet as the wallet keeps and shows it: the server's carnet, copied by WalletExtensions.ToWallet,
    /// with the total and remaining count of each code type, which RemainingCode.Compute sets.
    /// </summary>
    public class WalletCarnet
    {
        public long Id { get; set; }
        public string Number { get; set; }
        public CarnetStatus Status { get; set; }
        public string CountryOrigin { get; set; }
        public CountryCustomsTerritory Origin { get; set; }
        public bool AllowUseOutOfChain { get; set; }
        public int Transit { get; set; }
        public Item[] GeneralList { get; set; }
        public CountryCustomsTerritory[] AllowedCustomsTerritories { get; set; }
        public WalletAttachment[] Attachments { get; set; }

        public int TotalExport { get; set; }
        public int RemainingExport { get; set; }
        public int TotalImport { get; set; }
        public int RemainingImport { get; set; }
        public int TotalReExport { get; set; }
        public int RemainingReExport { get; set; }
        public int TotalReImport { get; set; }
        public int RemainingReImport { get; set; }
        public int TotalTransitIn { get; set; }
        public int RemainingTransitIn { get; set; }
        public int TotalTransitOut { get; set; }
        public int RemainingTransitOut { get; set; }
    }
}
