/*
 * Typed collection of ts_DataBonus rows, loaded over a connection, optionally for one id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataBonus_C : ts_DataBase_C<ts_DataBonus>
    {
        public ts_DataBonus_C(TsDBA connection) : base(connection) { }
        public ts_DataBonus_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
