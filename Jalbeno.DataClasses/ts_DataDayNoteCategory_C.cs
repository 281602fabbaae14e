/*
 * A collection of day note categories over ts_DataBase_C, created from a connection and,
 * optionally, one row's key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataDayNoteCategory_C : ts_DataBase_C<ts_DataDayNoteCategory>
    {
        public ts_DataDayNoteCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataDayNoteCategory_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
