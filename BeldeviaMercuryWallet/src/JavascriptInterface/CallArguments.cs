namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    /// <summary>
    /// Argument of the "login" page call.
    /// </summary>
    public class LoginArguments
    {
        public string PinCode { get; set; }
    }

    /// <summary>
    /// Argument of the "validateSms" page call.
    /// </summary>
    public class ValidateSms
    {
        public string ValidationCode { get; set; }
    }

    /// <summary>
    /// Argument of the "changePhone" page call.
    /// </summary>
    public class ChangePhone
    {
        public string NewNumber { get; set; }
    }
}
