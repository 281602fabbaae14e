/*
 * Loads ts_DataBonusInDepartment rows, either unrestricted or those whose DepartmentId matches the
 * given department; the department must not be null.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataBonusInDepartment_C : ts_DataBase_C<ts_DataBonusInDepartment>
    {
        public ts_DataBonusInDepartment_C(TsDBA connection) : base(connection) { }
        public ts_DataBonusInDepartment_C(TsDBA connection, ts_DataDepartment department) : base(connection, new ByColumn("DepartmentId", department.DepartmentId), null) { }
    }
}
