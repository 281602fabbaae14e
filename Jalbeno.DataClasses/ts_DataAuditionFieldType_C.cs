/*
 * Loads audition field types, either all of them or the single row with the given key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataAuditionFieldType_C : ts_DataBase_C<ts_DataAuditionFieldType>
    {
        public ts_DataAuditionFieldType_C(TsDBA connection) : base(connection) { }
        public ts_DataAuditionFieldType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
