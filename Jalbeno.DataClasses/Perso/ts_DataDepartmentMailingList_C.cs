/*
 * Collection of department mailing list rows, read either from the connection alone or narrowed by
 * a ByColumn condition on one department's DepartmentId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataDepartmentMailingList_C : ts_DataBase_C<ts_DataDepartmentMailingList>
    {
        public ts_DataDepartmentMailingList_C(TsDBA connection) : base(connection) { }
        public ts_DataDepartmentMailingList_C(TsDBA connection, ts_DataDepartment department) : base(connection, new ByColumn("DepartmentId", department.DepartmentId), null) { }
    }
}
