/*
 * Result of deleting an account: a success flag and an error message.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class DeleteAccountResponse : ISuccessErrorMessage
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }
    }
}
