/*
 * Typed collection of works; ts_DataWorkVersion.Work names it as the collection type for its cache
 * lookup.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataWork_C : ts_DataBase_C<ts_DataWork>
    {
        public ts_DataWork_C(TsDBA connection) : base(connection) { }
        public ts_DataWork_C(TsDBA connection, int workId) : base(connection, workId) { }
    }
}
