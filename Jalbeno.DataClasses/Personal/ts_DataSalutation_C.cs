/*
 * Binds salutations to the generic base, taking a connection alone or a connection and a key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataSalutation_C : ts_DataBase_C<ts_DataSalutation>
    {
        public ts_DataSalutation_C(TsDBA connection) : base(connection) { }
        public ts_DataSalutation_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
