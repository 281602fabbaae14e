/*
 * Loads category links, either all of them or only the rows whose PersonId matches the given
 * person, which must not be null.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonInCategory_C : ts_DataBase_C<ts_DataPersonInCategory>
    {
        public ts_DataPersonInCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonInCategory_C(TsDBA connection, ts_DataPerson person) : base(connection, new ByColumn("PersonId", person.PersonId), null) { }
    }
}
