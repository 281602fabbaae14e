/*
 * Hosts a single view, which can be attached and detached.
 */
using Jalbeno.Framework.Composite.Regions;

namespace Jalbeno.Core.Regions
{
    public interface IViewHost
    {
        IView HostedView { get; }
        void AttachView(IView view);
        void DetachView();
    }
}
