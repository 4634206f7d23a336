/*
 * An exception that carries a typed fault detail alongside its message.
 */
using System;

namespace Beldevia.Mercury.Wallet
{
    public class FaultException<TDetail>: Exception
    {
        public TDetail Detail { get; }

        public FaultException(TDetail detail, string reason): base(reason) {
            Detail = detail;
        }
    }
}
