using System;

namespace Beldevia.Mercury.Common
{
    public static class CommonExtensions
    {
        /// <summary>
        /// Case-insensitive ordinal equality; two nulls are equal.
        /// </summary>
        public static bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }
}
