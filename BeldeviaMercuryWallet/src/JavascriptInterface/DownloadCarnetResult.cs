/*
 * Outcome of a carnet download: a success flag, an error message and a canceled flag.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class DownloadCarnetResult : ISuccessErrorMessage, ICanceled
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }

        public bool Canceled { get; set; }
    }
}
