/*
 * Categorizes wallet news items, with explicit int values from 1 to 4.
 */
namespace Beldevia.Mercury.Wallet.Models
{
    public enum WalletNewsType : int
    {
        Bug = 1,

        Release = 2,

        Feature = 3,

        Transaction = 4
    }
}
