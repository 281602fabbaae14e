/*
 * Typed shortcuts over IContainerProvider: each passes typeof(T), and optionally a name, then
 * casts the resolved object to T.
 */
namespace Jalbeno.Framework.Composite.Ioc
{
    public static class ContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider)
        {
            return (T)provider.Resolve(typeof(T));
        }

        public static T Resolve<T>(this IContainerProvider provider, string name)
        {
            return (T)provider.Resolve(typeof(T), name);
        }
    }
}
