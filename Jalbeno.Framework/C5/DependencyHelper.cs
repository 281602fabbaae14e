using System;
using Jalbeno.Framework.Composite.Ioc;

namespace Jalbeno.Framework.C5
{
    /// <summary>
    /// Resolves services where no container is handed in, through the application's container provider,
    /// which the host sets at start-up.
    /// </summary>
    public static class DependencyHelper
    {
        public static IContainerProvider ContainerProvider { get; set; }

        public static T Resolve<T>() =>
            (ContainerProvider ?? throw new InvalidOperationException("DependencyHelper.ContainerProvider is not set.")).Resolve<T>();
    }
}
