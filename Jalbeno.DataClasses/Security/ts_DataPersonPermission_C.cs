/*
 * Loads person-permission rows: all of them, one by key, or every row of one person, matched on
 * PersonId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataPersonPermission_C : ts_DataBase_C<ts_DataPersonPermission>
    {
        public ts_DataPersonPermission_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonPermission_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>
        /// The person must not be null, because its id is read while the collection is being
        /// constructed.
        /// </summary>
        public ts_DataPersonPermission_C(TsDBA connection, Personal.ts_DataPerson person) : base(connection, new ByColumn("PersonId", person.PersonId), null) { }
    }
}
