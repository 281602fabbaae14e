/*
 * Reads the ActivityDetails row keyed by an activity id, since ActivityId is the table's key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityDetails_C : ts_DataBase_C<ts_DataActivityDetails>
    {
        public ts_DataActivityDetails_C(TsDBA connection, int activityId) : base(connection, activityId) { }
    }
}
