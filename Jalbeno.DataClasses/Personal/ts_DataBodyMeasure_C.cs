/*
 * Loads body measures: all of them, or the one with the given key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataBodyMeasure_C : ts_DataBase_C<ts_DataBodyMeasure>
    {
        public ts_DataBodyMeasure_C(TsDBA connection) : base(connection) { }
        public ts_DataBodyMeasure_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
