/*
 * Collection of work areas read through a connection, either unfiltered or for a single id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataWorkArea_C : ts_DataBase_C<ts_DataWorkArea>
    {
        public ts_DataWorkArea_C(TsDBA connection) : base(connection) { }
        public ts_DataWorkArea_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
