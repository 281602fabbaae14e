/*
 * Loads the links between activities and measure types; the activity constructor narrows the rows
 * by the ActivityId column to one activity's links.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Measures
{
    public class ts_DataMeasureTypesInActivity_C : ts_DataBase_C<ts_DataMeasureTypesInActivity>
    {
        public ts_DataMeasureTypesInActivity_C(TsDBA connection) : base(connection) { }
        /// <summary>The measure types of the activity.</summary>
        public ts_DataMeasureTypesInActivity_C(TsDBA connection, Dispo.ts_DataActivity activity) : base(connection, new ByColumn("ActivityId", activity.ActivityId), null) { }
    }
}
