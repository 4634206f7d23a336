using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Beldevia.Mercury.Wallet.Impl
{
    /// <summary>
    /// Factory for empty lists of any element type.
    /// </summary>
    public static class EmptyList
    {
        public static IList<T> Create<T>() => new EmptyList<T>();
    }

    /// <summary>
    /// A list with no items; adding to it is refused.
    /// </summary>
    public class EmptyList<T> : ReadOnlyCollection<T>
    {
        public EmptyList() : base(Array.Empty<T>())
        {
        }
    }
}
