/*
 * Collection of working time tariffs over a connection; the second constructor hands the base one
 * tariff key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataPersoParameter_C : ts_DataBase_C<ts_DataPersoParameter>
    {
        public ts_DataPersoParameter_C(TsDBA connection) : base(connection) { }
        public ts_DataPersoParameter_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
