/*
 * Loads employee data, either every row or the single row whose key is the given PersonId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonEmployee_C : ts_DataBase_C<ts_DataPersonEmployee>
    {
        public ts_DataPersonEmployee_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonEmployee_C(TsDBA connection, int personId) : base(connection, personId) { }
    }
}
