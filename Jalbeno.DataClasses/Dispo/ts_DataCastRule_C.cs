using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataCastRule_C : ts_DataBase_C<ts_DataCastRule>
    {
        public ts_DataCastRule_C(TsDBA connection) : base(connection) { }
        /// <summary>The cast rules (role groups) of the activity type.</summary>
        public ts_DataCastRule_C(TsDBA connection, ts_DataActivityType activityType) : base(connection, new ByColumn("ActivityTypeId", activityType.ActivityTypeId), null) { }

        /// <summary>The rules by role type (the first where a role type has several).</summary>
        /// <summary>The role types whose roles are cast automatically.</summary>
        public HashSet<int> AutoCastRoleGroupIdHashSet => this.Where(n => n.AutoCast).Select(n => n.RoleTypeId).ToHashSet();
        public Dictionary<int, ts_DataCastRule> RoleGroupDictionary => this.GroupBy(n => n.RoleTypeId).ToDictionary(g => g.Key, g => g.First());
    }
}
