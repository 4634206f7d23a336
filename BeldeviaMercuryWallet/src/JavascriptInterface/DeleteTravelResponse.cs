/*
 * Result of deleting a travel: a success flag, an error message and carnet details.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class DeleteTravelResponse : ISuccessErrorMessage
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }

        public WalletCarnetDetails Carnet { get; set; }
    }
}
