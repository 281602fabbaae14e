/*
 * Generic shortcuts over IContainerRegistry that turn type arguments into Type values; the
 * registration methods return the registry so calls can be chained.
 */
namespace Jalbeno.Framework.Composite.Ioc
{
    public static class ContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterInstance<TInterface>(this IContainerRegistry registry, TInterface instance)
        {
            return registry.RegisterInstance(typeof(TInterface), instance);
        }

        /// <summary>
        /// The constraint TTo : TFrom makes the compiler reject a mapping whose target cannot stand
        /// in for the service type.
        /// </summary>
        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom
        {
            return registry.RegisterSingleton(typeof(TFrom), typeof(TTo));
        }

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom
        {
            return registry.Register(typeof(TFrom), typeof(TTo));
        }

        /// <summary>
        /// The name is passed through unchanged as the key of the named registration.
        /// </summary>
        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry, string name) where TTo : TFrom
        {
            return registry.Register(typeof(TFrom), typeof(TTo), name);
        }

        public static bool IsRegistered<T>(this IContainerRegistry registry)
        {
            return registry.IsRegistered(typeof(T));
        }
    }
}
