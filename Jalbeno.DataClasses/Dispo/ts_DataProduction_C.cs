using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataProduction_C : ts_DataBase_C<ts_DataProduction>
    {
        public ts_DataProduction_C(TsDBA connection) : base(connection) { }
        public ts_DataProduction_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
