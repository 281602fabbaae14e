/*
 * Loads plan layout permissions into a collection: every row, the one with a given key, or the
 * rows a PlanPermissionSettingsFilter selects.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Plan
{
    public class ts_DataPlanLayoutPermission_C : ts_DataBase_C<ts_DataPlanLayoutPermission>
    {
        public ts_DataPlanLayoutPermission_C(TsDBA connection) : base(connection) { }
        public ts_DataPlanLayoutPermission_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataPlanLayoutPermission_C(TsDBA connection, PlanPermissionSettingsFilter filter) : base(connection, filter, null) { }
    }
}
