/*
 * Loads values of configurable person fields: all of them, one by its key, or those matching a
 * single column. That column is PersonId for one person's values or PersonFieldId for one field's
 * values.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonFieldData_C : ts_DataBase_C<ts_DataPersonFieldData>
    {
        public ts_DataPersonFieldData_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonFieldData_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>
        /// person must not be null, because its PersonId is read while the filter is built.
        /// </summary>
        public ts_DataPersonFieldData_C(TsDBA connection, ts_DataPerson person) : base(connection, new ByColumn("PersonId", person.PersonId), null) { }
        /// <summary>The values of the field; none when no field is given.</summary>
        public ts_DataPersonFieldData_C(TsDBA connection, ts_DataPersonField field) : base(connection, new ByColumn("PersonFieldId", field?.PersonFieldId ?? -1), null) { }
    }
}
