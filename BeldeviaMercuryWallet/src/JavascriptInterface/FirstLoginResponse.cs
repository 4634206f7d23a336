/*
 * First login result: a success flag and a ValidatePhone flag.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class FirstLoginResponse : ISuccess
    {
        public bool Success { get; set; }

        public bool ValidatePhone { get; set; }
    }
}
