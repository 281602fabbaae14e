using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContract_C : ts_DataBase_C<ts_DataContract>
    {
        public ts_DataContract_C(TsDBA connection) : base(connection) { }
        public ts_DataContract_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataContract_C(TsDBA connection, ContractFilter filter) : base(connection, filter, null) { }
    }
}
