/*
 * Loads persons: all of them, one by key, or those a PersonFilter selects, optionally for a given
 * user.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPerson_C : ts_DataBase_C<ts_DataPerson>
    {
        public ts_DataPerson_C(TsDBA connection) : base(connection) { }
        public ts_DataPerson_C(TsDBA connection, int personId) : base(connection, personId) { }

        public ts_DataPerson_C(TsDBA connection, PersonFilter filter) : base(connection, filter, null) { }
        /// <summary>
        /// userContext goes straight to the base class, and the constructor above passes null in
        /// its place.
        /// </summary>
        public ts_DataPerson_C(TsDBA connection, PersonFilter filter, Security.ts_DataUser userContext) : base(connection, filter, userContext) { }
    }
}
