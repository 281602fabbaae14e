/*
 * Loads saved plan exports into a collection: all of them, the one with a given id, or those whose
 * PlanExportBez column equals a name.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Plan
{
    public class ts_DataPlanExport_C : ts_DataBase_C<ts_DataPlanExport>
    {
        public ts_DataPlanExport_C(TsDBA connection) : base(connection) { }
        public ts_DataPlanExport_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The exports of the name.</summary>
        public ts_DataPlanExport_C(TsDBA connection, string name) : base(connection, new ColumnFilter("PlanExportBez", new object[] { name }), null) { }
    }
}
