/*
 * Collection of ActivityCosts rows: all of them, or only one activity's costs through a ByColumn
 * filter on the ActivityId column.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityCosts_C : ts_DataBase_C<ts_DataActivityCosts>
    {
        public ts_DataActivityCosts_C(TsDBA connection) : base(connection) { }
        /// <summary>The costs of the activity.</summary>
        public ts_DataActivityCosts_C(TsDBA connection, ts_DataActivity activity) : base(connection, new ByColumn("ActivityId", activity.ActivityId), null) { }
    }
}
