using System.Collections.Generic;

namespace Jalbeno.Framework.Composite.Regions
{
    /// <summary>A named place where views are shown.</summary>
    public interface IRegion
    {
        string Name { get; }

        IEnumerable<IView> Views { get; }
    }
}
