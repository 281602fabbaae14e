/*
 * Loads loan header rows, either all of them for a connection or the one whose key equals the
 * given id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceObjectBorrowSet_C : ts_DataBase_C<ts_DataResourceObjectBorrowSet>
    {
        public ts_DataResourceObjectBorrowSet_C(TsDBA connection) : base(connection) { }
        public ts_DataResourceObjectBorrowSet_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
