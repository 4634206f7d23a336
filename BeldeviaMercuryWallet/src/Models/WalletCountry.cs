/*
 * A country id with its name, used in the country lists of WalletCarnetPrepareTravel.
 */
namespace Beldevia.Mercury.Wallet.Models
{
    public class WalletCountry
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
