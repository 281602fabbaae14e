/*
 * Collection of year-close types read through a connection, either unfiltered or for a single type
 * key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataYearCloseType_C : ts_DataBase_C<ts_DataYearCloseType>
    {
        public ts_DataYearCloseType_C(TsDBA connection) : base(connection) { }
        public ts_DataYearCloseType_C(TsDBA connection, int yearCloseTypeId) : base(connection, yearCloseTypeId) { }
    }
}
