/*
 * Collection of countries, read in full or as the single country with the given id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataCountry_C : ts_DataBase_C<ts_DataCountry>
    {
        public ts_DataCountry_C(TsDBA connection) : base(connection) { }
        public ts_DataCountry_C(TsDBA connection, int countryId) : base(connection, countryId) { }
    }
}
