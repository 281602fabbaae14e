using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataTimeAccount_C : ts_DataBase_C<ts_DataTimeAccount>
    {
        public ts_DataTimeAccount_C(TsDBA connection) : base(connection) { }
        public ts_DataTimeAccount_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
