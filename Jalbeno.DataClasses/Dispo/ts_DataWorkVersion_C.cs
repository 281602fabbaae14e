/*
 * Typed collection of work versions. The work constructor filters by the work's WorkId, which
 * ts_DataWork.Versions uses for saved works.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataWorkVersion_C : ts_DataBase_C<ts_DataWorkVersion>
    {
        public ts_DataWorkVersion_C(TsDBA connection) : base(connection) { }
        public ts_DataWorkVersion_C(TsDBA connection, int workVersionId) : base(connection, workVersionId) { }
        /// <summary>The versions of the work.</summary>
        public ts_DataWorkVersion_C(TsDBA connection, ts_DataWork work) : base(connection, new ByColumn("WorkId", work.WorkId), null) { }
    }
}
