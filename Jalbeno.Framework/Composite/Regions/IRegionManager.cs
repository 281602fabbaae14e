/*
 * Gives access to the regions that views can be shown in.
 */
using System.Collections.Generic;

namespace Jalbeno.Framework.Composite.Regions
{
    public interface IRegionManager
    {
        IEnumerable<IRegion> Regions { get; }
    }
}
