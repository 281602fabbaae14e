/*
 * Loads engagement sets by key or by a PersContractRolleFilter, and can fetch the roles of the
 * loaded engagements in one pass.
 */
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractEngagement_C : ts_DataBase_C<ts_DataContractEngagement>
    {
        public ts_DataContractEngagement_C(TsDBA connection) : base(connection) { }
        public ts_DataContractEngagement_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataContractEngagement_C(TsDBA connection, PersContractRolleFilter filter) : base(connection, filter, null) { }

        /// <summary>Reads the roles of all the engagements at once into the data cache.</summary>
        public System.Collections.Generic.IList<Jalbeno.DataClasses.Dispo.ts_DataRole> LoadRollen()
        {
            // Engagements without a role are skipped, and a role id that repeats is asked for
            // once.
            var ids = this.Where(n => n.RoleId.HasValue).Select(n => n.RoleId.Value).Distinct().ToList();
            // Null entries from the cache lookup are dropped, so the list can be shorter than ids.
            var roles = Global.ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<Jalbeno.DataClasses.Dispo.ts_DataRole_C, Jalbeno.DataClasses.Dispo.ts_DataRole>(ids).Where(n => n != null).ToList();
            return roles;
        }
    }
}
