/*
 * A collection of invoices over ts_DataBase_C, built from a connection and, optionally, one row's
 * key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataInvoice_C : ts_DataBase_C<ts_DataInvoice>
    {
        public ts_DataInvoice_C(TsDBA connection) : base(connection) { }
        public ts_DataInvoice_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
