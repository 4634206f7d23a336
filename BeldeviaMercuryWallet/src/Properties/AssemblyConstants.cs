/*
 * Holds the version string as a compile-time constant, so attributes can use it.
 */
namespace Beldevia.Mercury.Wallet.Properties
{
    public static class AssemblyConstants
    {
        public const string Version = "1.22.3";
    }
}
