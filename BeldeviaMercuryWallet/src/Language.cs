/*
 * Languages the wallet knows; English is the only value.
 */
namespace Beldevia.Mercury.Wallet
{
    public enum Language
    {
        EN
    }
}
