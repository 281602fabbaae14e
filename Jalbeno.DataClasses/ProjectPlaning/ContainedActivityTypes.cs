using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    /// <summary>The activity types a project task type takes in, from their keys joined by ',' (ProjectTaskTypes.ContainsActivityTypes).</summary>
    public class ContainedActivityTypes
    {
        public ContainedActivityTypes(string ids)
        {
            var keys = (ids ?? string.Empty).Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries)
                .Select(int.Parse).ToList();
            ActivityTypes = keys.Count == 0 ? null
                : ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(n => keys.Contains(n.ActivityTypeId)).ToList();
        }

        /// <summary>The types; null when none is named.</summary>
        public IList<ts_DataActivityType> ActivityTypes { get; }
    }
}
