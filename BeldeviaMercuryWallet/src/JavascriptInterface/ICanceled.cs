/*
 * Exposes a settable cancellation flag.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
	public interface ICanceled
	{
		bool Canceled { get; set; }
	}
}
