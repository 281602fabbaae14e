/*
 * Binds salary levels to the generic base, taking a connection alone or a connection and a key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataSalaryLevel_C : ts_DataBase_C<ts_DataSalaryLevel>
    {
        public ts_DataSalaryLevel_C(TsDBA connection) : base(connection) { }
        public ts_DataSalaryLevel_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
