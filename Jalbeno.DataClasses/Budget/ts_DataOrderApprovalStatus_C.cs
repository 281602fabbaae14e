/*
 * Collection of order approval status records, by connection or by connection and id; the data
 * cache resolves statuses through it.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataOrderApprovalStatus_C : ts_DataBase_C<ts_DataOrderApprovalStatus>
    {
        public ts_DataOrderApprovalStatus_C(TsDBA connection) : base(connection) { }
        public ts_DataOrderApprovalStatus_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
