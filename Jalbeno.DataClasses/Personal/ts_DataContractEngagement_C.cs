using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractEngagement_C : ts_DataBase_C<ts_DataContractEngagement>
    {
        public ts_DataContractEngagement_C(TsDBA connection) : base(connection) { }
        public ts_DataContractEngagement_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataContractEngagement_C(TsDBA connection, PersContractRolleFilter filter) : base(connection, filter, null) { }
    }
}
