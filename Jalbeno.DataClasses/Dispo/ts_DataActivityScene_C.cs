/*
 * Collection of ActivityScenes rows: either all of them, or only those whose ActivityId column
 * equals the given activity's id, through a ByColumn filter.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityScene_C : ts_DataBase_C<ts_DataActivityScene>
    {
        public ts_DataActivityScene_C(TsDBA connection) : base(connection) { }
        /// <summary>The casted scenes of the activity.</summary>
        public ts_DataActivityScene_C(TsDBA connection, ts_DataActivity activity) : base(connection, new ByColumn("ActivityId", activity.ActivityId), null) { }
    }
}
