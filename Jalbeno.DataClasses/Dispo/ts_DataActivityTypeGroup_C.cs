using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityTypeGroup_C : ts_DataBase_C<ts_DataActivityTypeGroup>
    {
        public ts_DataActivityTypeGroup_C(TsDBA connection) : base(connection) { }

        /// <summary>The owner groups allowed to write activities of the type.</summary>
        public ts_DataActivityTypeGroup_C(TsDBA connection, ts_DataActivityType activityType)
            : base(connection, new ActivityTypeFilter(activityType.ActivityTypeId), null) { }

        /// <summary>The owner groups of the rows (none: the type is not limited to groups).</summary>
        public IList<ts_DataOwnerGroup> OwnerGroups => this.Select(n => n.OwnerGroup).Where(n => n != null).ToList();

        private sealed class ActivityTypeFilter : ts_DataFilter
        {
            private readonly int m_activityTypeId;
            public ActivityTypeFilter(int activityTypeId) { m_activityTypeId = activityTypeId; }

            protected internal override void Apply(ts_Query q) => q.Equal("ActivityTypeId", m_activityTypeId);
        }
    }
}
