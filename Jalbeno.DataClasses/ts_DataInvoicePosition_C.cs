/*
 * Loads invoice positions: all of them, one by key, or those of one invoice through a ByColumn
 * filter on InvoiceId. ts_DataInvoice.InvoicePositions uses the last form and then sorts the
 * result by Position.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataInvoicePosition_C : ts_DataBase_C<ts_DataInvoicePosition>
    {
        public ts_DataInvoicePosition_C(TsDBA connection) : base(connection) { }
        public ts_DataInvoicePosition_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The positions of an invoice.</summary>
        public ts_DataInvoicePosition_C(TsDBA connection, ts_DataInvoice invoice) : base(connection, new ByColumn("InvoiceId", invoice.InvoiceId), null) { }
    }
}
