/*
 * Loads measure types as a collection over ts_DataBase_C, built either from a connection alone or
 * from a connection and an id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Measures
{
    public class ts_DataMeasureType_C : ts_DataBase_C<ts_DataMeasureType>
    {
        public ts_DataMeasureType_C(TsDBA connection) : base(connection) { }
        public ts_DataMeasureType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
