/*
 * Extends the success flag with one settable error message string.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public interface ISuccessErrorMessage : ISuccess
    {
        string ErrorMessage { get; set; }
    }
}
