/*
 * Collection of payroll wage types, built from a connection alone or for one wage type id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataWageType_C : ts_DataBase_C<ts_DataWageType>
    {
        public ts_DataWageType_C(TsDBA connection) : base(connection) { }
        public ts_DataWageType_C(TsDBA connection, int wageTypeId) : base(connection, wageTypeId) { }
    }
}
