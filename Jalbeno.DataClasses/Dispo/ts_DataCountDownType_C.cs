/*
 * Collection of countdown types, built from a connection alone or for one id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataCountDownType_C : ts_DataBase_C<ts_DataCountDownType>
    {
        public ts_DataCountDownType_C(TsDBA connection) : base(connection) { }
        public ts_DataCountDownType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
