using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractDate_C : ts_DataBase_C<ts_DataContractDate>
    {
        public ts_DataContractDate_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataContractDate_C(TsDBA connection, ContractDateFilter filter) : base(connection, filter, null) { }
    }
}
