/*
 * Collection of department collective rows, read either from the connection alone or narrowed by a
 * ByColumn condition on one department's DepartmentId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataDepartmentCollective_C : ts_DataBase_C<ts_DataDepartmentCollective>
    {
        public ts_DataDepartmentCollective_C(TsDBA connection) : base(connection) { }
        public ts_DataDepartmentCollective_C(TsDBA connection, ts_DataDepartment department) : base(connection, new ByColumn("DepartmentId", department.DepartmentId), null) { }
    }
}
