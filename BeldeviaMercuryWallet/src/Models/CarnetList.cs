namespace Beldevia.Mercury.Wallet.Models
{
    /// <summary>
    /// Entry of the index of the carnets stored on the device; the carnet's own file is named
    /// after its id.
    /// </summary>
    public class CarnetList
    {
        public long Id { get; set; }
    }
}
