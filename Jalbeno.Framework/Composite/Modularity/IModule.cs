using Jalbeno.Framework.Composite.Ioc;

namespace Jalbeno.Framework.Composite.Modularity
{
    /// <summary>A module registers its services, then is told when the container is ready.</summary>
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }
}
