/*
 * Collection of activity-type resource-type rows: all of them, or those whose ActivityTypeId
 * equals the given type's key, read through a ColumnFilter with a one-value list.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityTypeResourceType_C : ts_DataBase_C<ts_DataActivityTypeResourceType>
    {
        public ts_DataActivityTypeResourceType_C(TsDBA connection) : base(connection) { }

        /// <summary>The resource types of the activity type.</summary>
        public ts_DataActivityTypeResourceType_C(TsDBA connection, ts_DataActivityType activityType)
            : base(connection, new ColumnFilter("ActivityTypeId", new object[] { activityType.ActivityTypeId }), null) { }
    }
}
