/*
 * Reads role bonuses: all of them, one by id, those whose RoleId column matches a role, or any
 * filter from inside this assembly.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataRoleBonus_C : ts_DataBase_C<ts_DataRoleBonus>
    {
        public ts_DataRoleBonus_C(TsDBA connection) : base(connection) { }
        public ts_DataRoleBonus_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>
        /// A null role throws here, because its RoleId is read before the query runs.
        /// </summary>
        public ts_DataRoleBonus_C(TsDBA connection, ts_DataRole role) : base(connection, new ByColumn("RoleId", role.RoleId), null) { }
        internal ts_DataRoleBonus_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }
    }
}
