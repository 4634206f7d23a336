/*
 * Result of sharing a travel: a success flag, an error message and a URL.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class ShareTravelResponse : ISuccessErrorMessage
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }

        public string Url { get; set; }
    }
}
