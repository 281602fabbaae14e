using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>Filter settings by activity types: the names saved with the plan and the types chosen.</summary>
    public interface IActivityTypeFilter
    {
        List<string> SavedActivityTypes { get; }
        IEnumerable<ts_DataActivityType> ActivityTypes { get; set; }
        string ActivityTypesCaption { get; set; }
        /// <summary>The chosen types that count as stage rehearsals.</summary>
        IList<ts_DataActivityType> StageReheasalTypes { get; set; }
    }
}
