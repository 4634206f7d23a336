/*
 * Holds a password reset result with a success flag and an error message, a user name and country
 * pair for the SMS sending step, and the same pair with a password, SMS code and PIN code for
 * validation.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class ResetPasswordResult : ISuccessErrorMessage
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }
    }

    public class ResetPasswordSendSms
    {
        public string UserName { get; set; }
        public string Country { get; set; }
    }

    public class ResetPasswordValidateSms
    {
        public string UserName { get; set; }
        public string Country { get; set; }
        public string Password { get; set; }
        public string Sms { get; set; }
        public string PinCode { get; set; }
    }
}
