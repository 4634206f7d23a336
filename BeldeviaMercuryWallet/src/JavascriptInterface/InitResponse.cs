/*
 * Initialization reply with a numeric status and a Lang string.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class InitResponse
    {
        public int Status { get; set; }

        public string Lang { get; set; }
    }
}
