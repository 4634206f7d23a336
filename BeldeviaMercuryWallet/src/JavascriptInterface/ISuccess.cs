/*
 * Exposes a settable success flag that result types can share.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public interface ISuccess
    {
        bool Success { get; set; }
    }
}
