/*
 * Pre-declaration result with a success flag and several error messages, not one.
 */
using System.Collections.Generic;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class PreDeclarationResponse : ISuccessErrorMessages
    {
        public bool Success { get; set; }

        public ICollection<string> ErrorMessages { get; set; }
    }
}
