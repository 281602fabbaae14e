/*
 * Collection of ts_DataTaxes rows, built from a connection alone or from a connection and an id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataTaxes_C : ts_DataBase_C<ts_DataTaxes>
    {
        public ts_DataTaxes_C(TsDBA connection) : base(connection) { }
        public ts_DataTaxes_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
