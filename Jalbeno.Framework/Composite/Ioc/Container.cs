using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Composite.Ioc
{
    /// <summary>
    /// A small container: registrations by type and optional name; a type is built through its
    /// constructor with the most parameters that can all be resolved (given parameters first).
    /// Singletons and instances are kept; unregistered concrete types are built on request.
    /// </summary>
    public class Container : IContainerRegistry, IContainerProvider
    {
        private sealed class Registration
        {
            public Type To;
            public bool Singleton;
            public object Instance;
        }

        private readonly Dictionary<(Type, string), Registration> m_registrations = new Dictionary<(Type, string), Registration>();
        private readonly object m_lock = new object();

        public Container()
        {
            // The container resolves itself for both interfaces, so constructors asking for either
            // get this instance.
            RegisterInstance(typeof(IContainerProvider), this);
            RegisterInstance(typeof(IContainerRegistry), this);
        }

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            // A null instance registers the type itself, which is built on first resolve and then
            // kept.
            return Add(type, null, new Registration { To = instance?.GetType() ?? type, Singleton = true, Instance = instance });
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            return Add(from, null, new Registration { To = to, Singleton = true });
        }

        public IContainerRegistry Register(Type from, Type to)
        {
            return Add(from, null, new Registration { To = to });
        }

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            return Add(from, name, new Registration { To = to });
        }

        public bool IsRegistered(Type type)
        {
            lock (m_lock)
            {
                // Named registrations are not seen here.
                return m_registrations.ContainsKey((type, null));
            }
        }

        private IContainerRegistry Add(Type from, string name, Registration registration)
        {
            lock (m_lock)
            {
                // A later registration for the same type and name replaces the earlier one.
                m_registrations[(from, name)] = registration;
            }

            return this;
        }

        public object Resolve(Type type) => Resolve(type, null, Array.Empty<(Type, object)>());

        public object Resolve(Type type, params (Type, object)[] parameters) => Resolve(type, null, parameters);

        public object Resolve(Type type, string name) => Resolve(type, name, Array.Empty<(Type, object)>());

        public object Resolve(Type type, string name, params (Type, object)[] parameters)
        {
            Registration registration;
            lock (m_lock)
            {
                m_registrations.TryGetValue((type, name), out registration);
            }

            if (registration == null)
            {
                // An unregistered concrete type is built anew on each call and is not kept. Named
                // lookups and abstract types need a registration.
                if (name != null || type.IsAbstract || type.IsInterface)
                    throw new InvalidOperationException($"No registration for {type.FullName}{(name == null ? string.Empty : " named '" + name + "'")}.");
                return Create(type, parameters);
            }

            if (!registration.Singleton) return Create(registration.To, parameters);
            lock (registration)
            {
                // Locking the registration builds a singleton at most once; the parameters only
                // apply to that first build.
                return registration.Instance ??= Create(registration.To, parameters);
            }
        }

        private object Create(Type type, (Type, object)[] parameters)
        {
            // Constructors with the most parameters come first. The first one whose parameters can
            // all be supplied is used.
            foreach (var constructor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameterInfos = constructor.GetParameters();
                if (!parameterInfos.All(p => parameters.Any(g => p.ParameterType.IsAssignableFrom(g.Item1)) || CanResolve(p.ParameterType)))
                    continue;
                // A given value of assignable type wins over the container; if several fit, the
                // first given one is used. Other parameters are resolved without the given values.
                var arguments = parameterInfos
                    .Select(p => parameters.Any(g => p.ParameterType.IsAssignableFrom(g.Item1))
                        ? parameters.First(g => p.ParameterType.IsAssignableFrom(g.Item1)).Item2
                        : Resolve(p.ParameterType))
                    .ToArray();
                return constructor.Invoke(arguments);
            }

            throw new InvalidOperationException($"{type.FullName} has no constructor whose parameters can be resolved.");
        }

        private bool CanResolve(Type type)
        {
            lock (m_lock)
            {
                if (m_registrations.ContainsKey((type, null))) return true;
            }

            // Only the parameter type itself is checked; its own dependencies are checked when it
            // is built.
            return !type.IsAbstract && !type.IsInterface && !type.IsPrimitive && type != typeof(string);
        }
    }
}
