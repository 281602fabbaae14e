/*
 * Collection of order workflow records, by connection or by connection and id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataOrderValidationType_C : ts_DataBase_C<ts_DataOrderValidationType>
    {
        public ts_DataOrderValidationType_C(TsDBA connection) : base(connection) { }
        public ts_DataOrderValidationType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
