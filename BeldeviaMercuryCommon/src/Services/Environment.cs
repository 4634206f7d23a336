/*
 * Names the four environments, in order from Dev through Prod.
 */
using System;

namespace Beldevia.Mercury.Common.Services
{
    public enum Environment
    {
        Dev,
        Test,
        PreProd,
        Prod,
    }
}
