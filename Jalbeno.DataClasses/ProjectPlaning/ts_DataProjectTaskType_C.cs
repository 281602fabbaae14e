/*
 * Collection of project task types that loads either every row or the single row with the given
 * primary key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    public class ts_DataProjectTaskType_C : ts_DataBase_C<ts_DataProjectTaskType>
    {
        public ts_DataProjectTaskType_C(TsDBA connection) : base(connection) { }
        public ts_DataProjectTaskType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
