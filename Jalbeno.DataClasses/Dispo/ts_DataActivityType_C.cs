using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityType_C : ts_DataBase_C<ts_DataActivityType>
    {
        public ts_DataActivityType_C(TsDBA connection) : base(connection) { }
        public ts_DataActivityType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
