/*
 * A small dependency container. The single Instance maps interface types to implementation types,
 * starting from CommonDependencyType.All(). Every Resolve builds a new object graph by recursively
 * resolving each constructor parameter, with no caching. Register adds further mappings;
 * registering the same interface twice throws from Dictionary.Add.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Beldevia.Mercury.Common.Application;

namespace Beldevia.Mercury.Wallet
{
    public class NanoDept : INanoDept
    {
        public static INanoDept Instance { get; } = new NanoDept();

        private readonly IDictionary<Type, Type> _types;

        /// <summary>
        /// A duplicate interface in All() throws here, while the static Instance is being created.
        /// </summary>
        private NanoDept()
        {
            _types = new Dictionary<Type, Type>();

            foreach (var type in CommonDependencyType.All())
            {
                _types.Add(type.Interface, type.Class);
            }
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T), 0);
        }

        public object Resolve(Type t)
        {
            return Resolve(t, 0);
        }

        private object Resolve(Type t, byte level)
        {
            // Depth guard: level starts at 0, so the 22nd nested resolve throws. This turns a
            // constructor cycle such as A needing B needing A into an exception instead of endless
            // recursion.
            if (level > 20)
            {
                throw new ArgumentException($"{t.FullName} too many loop");
            }

            // Every constructor parameter type must itself be a registered key. An unregistered
            // type, even a plain class, throws here.
            if (!_types.TryGetValue(t, out var classType))
            {
                throw new ArgumentOutOfRangeException(nameof(t), t, null);
            }

            // Only public instance constructors are returned, and the implementation must have
            // exactly one.
            var constructors = classType.GetConstructors();
            switch (constructors.Length)
            {
                case 0:
                    throw new ArgumentException($"{t.FullName} has no constructors");
                default:
                    throw new ArgumentException($"{t.FullName} has to many constructors");
                case 1:
                    var constructor = constructors[0];
                    var parameters = constructor.GetParameters();
                    var arguments = new object[parameters.Length];
                    for (var i = 0; i < parameters.Length; i++)
                    {
                        // The byte cast cannot overflow, because the guard stops at level 21.
                        arguments[i] = Resolve(parameters[i].ParameterType, (byte)(level + 1));
                    }

                    return constructor.Invoke(arguments);
            }
        }

        public void Register(Type @interface, Type @class)
        {
            _types.Add(@interface, @class);
        }

        public void Register<TInterface, TClass>() where TClass : TInterface
        {
            _types.Add(typeof(TInterface), typeof(TClass));
        }
    }
}
