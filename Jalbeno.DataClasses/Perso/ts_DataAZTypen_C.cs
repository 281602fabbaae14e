/*
 * Typed collection of ts_DataAZTypen rows, loaded over a TsDBA connection, optionally for one
 * shift type id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataAZTypen_C : ts_DataBase_C<ts_DataAZTypen>
    {
        public ts_DataAZTypen_C(TsDBA connection) : base(connection) { }
        public ts_DataAZTypen_C(TsDBA connection, int shiftTypeId) : base(connection, shiftTypeId) { }
    }
}
