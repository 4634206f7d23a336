/*
 * Minimal container that maps interface types to classes and resolves instances by type.
 */
using System;

namespace Beldevia.Mercury.Wallet
{
    public interface INanoDept
    {
        T Resolve<T>();

        object Resolve(Type t);

        void Register(Type @interface, Type @class);

        void Register<TInterface, TClass>() where TClass : TInterface;
    }
}
