/*
 * Registration result: a success flag, a server-fault flag and a collection of error messages.
 */
using System.Collections.Generic;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class RegisterResponse : ISuccess
    {
        public bool Success { get; set; }

        public bool IsServerFault { get; set; }

        public ICollection<string> ErrorMessages { get; set; }
    }
}
