/*
 * Registration input: contact data plus a password and a PIN code.
 */
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class RegisterArguments
    {
        public Contact Contact { get; set; }

        public string Password { get; set; }

        public string PinCode { get; set; }
    }
}
