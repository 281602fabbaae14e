using System.Collections.Generic;

namespace Jalbeno.Framework.Composite.Regions
{
    /// <summary>A named place where views are shown.</summary>
    public interface IRegion
    {
        string Name { get; }

        IEnumerable<IView> Views { get; }

        /// <summary>Shows the view in the region under the name (null for an unnamed view), handing it the parameter.</summary>
        void Add(IView view, string viewName, object parameter);

        /// <summary>Brings the view, shown in the region, to the front.</summary>
        void Activate(IView view);

        /// <summary>Takes the view out of the region.</summary>
        void Remove(IView view);
    }
}
