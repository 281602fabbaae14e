/*
 * Loads person details, either all rows or the single row of one person, because the key of
 * PersonDetails is PersonId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonDetail_C : ts_DataBase_C<ts_DataPersonDetail>
    {
        public ts_DataPersonDetail_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonDetail_C(TsDBA connection, int personId) : base(connection, personId) { }
    }
}
