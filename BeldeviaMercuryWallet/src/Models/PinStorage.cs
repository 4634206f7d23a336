namespace Beldevia.Mercury.Wallet.Models
{
    /// <summary>
    /// The PIN hash, the master key encrypted with the PIN, and the screen status to start on.
    /// </summary>
    public class PinStorage
    {
        public int Status { get; set; }
        public bool AutoLogin { get; set; }
        public string PinHash { get; set; }
        public string Seed { get; set; }
        public string MasterKey { get; set; }
    }
}
