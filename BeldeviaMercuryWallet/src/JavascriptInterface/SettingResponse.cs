/*
 * Result of a settings call: a success flag and an error message.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class SettingResponse : ISuccessErrorMessage
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }
    }
}
