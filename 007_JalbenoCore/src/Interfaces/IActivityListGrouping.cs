/*
 * Declares a grouping strategy that buckets activities under object keys using report settings,
 * and returns an IConverter for a given key.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.Interfaces
{
    public interface IActivityListGrouping
    {
        ActivityGrouping Grouping { get; }

        [NotNull]
        Dictionary<object, List<ts_DataActivity>> GetGroupedActivities([NotNull] IEnumerable<ts_DataActivity> activities, [NotNull] ActivityListReportSettings settings);

        IConverter GetKeyConverter(object key);
    }
}
