/*
 * Collection class for owner group settings, opened on a connection alone or on a connection and a
 * setting's key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo.Layout
{
    public class ts_DataOwnerGroupSettings_C : ts_DataBase_C<ts_DataOwnerGroupSettings>
    {
        public ts_DataOwnerGroupSettings_C(TsDBA connection) : base(connection) { }
        public ts_DataOwnerGroupSettings_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
