using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataDepartment_C : ts_DataBase_C<ts_DataDepartment>
    {
        public ts_DataDepartment_C(TsDBA connection) : base(connection) { }
        public ts_DataDepartment_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
