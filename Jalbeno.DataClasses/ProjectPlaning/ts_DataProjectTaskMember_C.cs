using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    public class ts_DataProjectTaskMember_C : ts_DataBase_C<ts_DataProjectTaskMember>
    {
        public ts_DataProjectTaskMember_C(TsDBA connection) : base(connection) { }
        public ts_DataProjectTaskMember_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The members of a task.</summary>
        public ts_DataProjectTaskMember_C(TsDBA connection, ts_DataProjectTask task) : base(connection, new ByColumn("ProjectTaskId", task.ProjectTaskId), null) { }
    }
}
