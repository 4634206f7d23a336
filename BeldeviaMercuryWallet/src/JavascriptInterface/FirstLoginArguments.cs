namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    /// <summary>
    /// First login input from the web interface: the account's country, user name and password,
    /// and the PIN code chosen for this device.
    /// </summary>
    public class FirstLoginArguments
    {
        public string Country { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string PinCode { get; set; }
    }
}
