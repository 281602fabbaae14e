/*
 * Loads person additional data: all rows, one by primary key, or all rows of one person.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonAdditionalData_C : ts_DataBase_C<ts_DataPersonAdditionalData>
    {
        public ts_DataPersonAdditionalData_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonAdditionalData_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>
        /// Selects rows by the PersonId column. The person must not be null, because its id is read
        /// before the base call.
        /// </summary>
        public ts_DataPersonAdditionalData_C(TsDBA connection, ts_DataPerson person) : base(connection, new ByColumn("PersonId", person.PersonId), null) { }
    }
}
