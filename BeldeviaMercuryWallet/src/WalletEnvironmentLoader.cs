/*
 * Reports the production environment as current, with no lookup or configuration.
 */
using Beldevia.Mercury.Common.Services;

namespace Beldevia.Mercury.Wallet
{
    public class WalletEnvironmentLoader : IEnvironmentLoader
    {
        public Common.Services.Environment Current => Common.Services.Environment.Prod;
    }
}
