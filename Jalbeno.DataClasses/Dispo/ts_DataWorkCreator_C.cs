/*
 * Typed collection of work creators. The work constructor filters rows by the work's WorkId
 * through a ByColumn filter, which ts_DataWork.Creators uses for saved works.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataWorkCreator_C : ts_DataBase_C<ts_DataWorkCreator>
    {
        public ts_DataWorkCreator_C(TsDBA connection) : base(connection) { }
        /// <summary>The creators of the work.</summary>
        public ts_DataWorkCreator_C(TsDBA connection, ts_DataWork work) : base(connection, new ByColumn("WorkId", work.WorkId), null) { }
    }
}
