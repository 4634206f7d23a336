using System.Collections.Generic;

namespace Beldevia.Mercury.Wallet.Impl
{
    /// <summary>
    /// Factory for empty lists of any element type.
    /// </summary>
    public static class EmptyList
    {
        public static IList<T> Create<T>() => new EmptyList<T>();
    }
}
