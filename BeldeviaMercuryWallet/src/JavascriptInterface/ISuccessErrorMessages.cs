/*
 * Extends the success flag with a settable collection of error messages.
 */
using System.Collections.Generic;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public interface ISuccessErrorMessages : ISuccess
    {
        ICollection<string> ErrorMessages { get; set; }
    }
}
