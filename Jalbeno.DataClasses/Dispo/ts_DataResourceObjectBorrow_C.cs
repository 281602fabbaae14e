/*
 * Loads loan position rows: all of them, one by id, or those of one set filtered on its
 * ResourceObjectBorrowSetId. BorrowSetPositions uses the set form and then sorts the rows by
 * Position.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceObjectBorrow_C : ts_DataBase_C<ts_DataResourceObjectBorrow>
    {
        public ts_DataResourceObjectBorrow_C(TsDBA connection) : base(connection) { }
        public ts_DataResourceObjectBorrow_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The positions of a loan.</summary>
        public ts_DataResourceObjectBorrow_C(TsDBA connection, ts_DataResourceObjectBorrowSet set) : base(connection, new ByColumn("ResourceObjectBorrowSetId", set.ResourceObjectBorrowSetId), null) { }
    }
}
