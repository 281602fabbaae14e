/*
 * Typed collection of work version roles. The version constructor loads and sorts the rows itself
 * instead of handing a filter to the base.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataWorkVersionRole_C : ts_DataBase_C<ts_DataWorkVersionRole>
    {
        public ts_DataWorkVersionRole_C(TsDBA connection) : base(connection) { }
        public ts_DataWorkVersionRole_C(TsDBA connection, int workVersionRoleId) : base(connection, workVersionRoleId) { }
        /// <summary>The roles of the work version, by Sort.</summary>
        public ts_DataWorkVersionRole_C(TsDBA connection, ts_DataWorkVersion version) : base(connection, false)
        {
            // With no connection nothing is loaded or sorted here, and the collection stays as the
            // base built it.
            if (connection == null) return;
            Load(new ByColumn("WorkVersionId", version.WorkVersionId));
            // Orders by Sort, then by key, so rows with equal Sort keep a fixed order: Sort 1/id
            // 7, then Sort 1/id 9, then Sort 2/id 3.
            Sort((a, b) => a.Sort != b.Sort ? a.Sort.CompareTo(b.Sort) : a.WorkVersionRoleId.CompareTo(b.WorkVersionRoleId));
        }
    }
}
