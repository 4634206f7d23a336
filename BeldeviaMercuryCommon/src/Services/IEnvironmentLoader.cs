/*
 * Exposes the current Environment value as a read-only property.
 */
using System;

namespace Beldevia.Mercury.Common.Services
{
    public interface IEnvironmentLoader
    {
        Environment Current { get; }
    }
}
