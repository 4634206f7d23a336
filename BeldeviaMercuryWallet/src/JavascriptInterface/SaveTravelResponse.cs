/*
 * Result of saving a travel: a success flag and a collection of error messages.
 */
using System.Collections.Generic;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class SaveTravelResponse :ISuccessErrorMessages
    {
        public bool Success { get; set; }

        public ICollection<string> ErrorMessages { get; set; }
    }
}
