using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    public class ts_DataProjectTask_C : ts_DataBase_C<ts_DataProjectTask>
    {
        public ts_DataProjectTask_C(TsDBA connection) : base(connection) { }
        public ts_DataProjectTask_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The tasks of a production.</summary>
        public ts_DataProjectTask_C(TsDBA connection, ProjectTaskFilter filter) : base(connection, filter, null) { }
        internal ts_DataProjectTask_C(TsDBA connection, ByColumn filter) : base(connection, filter, null) { }
        /// <summary>Preload hint for the members of the tasks; they are read on first use anyway.</summary>
        public void LoadMembers() { }
        public ts_DataProjectTask_C(TsDBA connection, ts_DataProduction production) : base(connection, new ByColumn("ProductionId", production.ProductionId), null) { }
    }
}
