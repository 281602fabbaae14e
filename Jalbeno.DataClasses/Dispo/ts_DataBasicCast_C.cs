using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataBasicCast_C : ts_DataBase_C<ts_DataBasicCast>
    {
        public ts_DataBasicCast_C(TsDBA connection) : base(connection) { }
        public ts_DataBasicCast_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataBasicCast_C(TsDBA connection, BasicCastFilter filter) : base(connection, filter, null) { }
        public ts_DataBasicCast_C(TsDBA connection, BasicCastFilter filter, ts_DataUser userContext) : base(connection, filter, userContext) { }
    }
}
