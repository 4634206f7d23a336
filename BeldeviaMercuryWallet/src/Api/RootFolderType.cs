/*
 * Selects the storage area a file name is resolved against: durable or cache.
 */
namespace Beldevia.Mercury.Wallet.Api
{
    public enum RootFolderType
    {
        Durable,
        Cache
    }
}
