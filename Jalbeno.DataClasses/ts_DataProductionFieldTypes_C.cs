/*
 * A collection of production field types over ts_DataBase_C, built from a connection and,
 * optionally, a key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataProductionFieldTypes_C : ts_DataBase_C<ts_DataProductionFieldTypes>
    {
        public ts_DataProductionFieldTypes_C(TsDBA connection) : base(connection) { }
        public ts_DataProductionFieldTypes_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
