using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    /// <summary>Selects the workflows of a release model, for the given user groups (a step without a group is open to all) and target status.</summary>
    public class DutyRosterReleaseWorkflowFilter : ts_DataFilter
    {
        public ts_DataDutyRosterReleaseModel DataDutyRosterReleaseModel { get; set; }
        public IList<ts_DataUser> UserGroups { get; set; }
        public ts_DataDutyRosterPeriodStatus ToStatus { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            q.Equal("DutyRosterReleaseModelId", DataDutyRosterReleaseModel?.DutyRosterReleaseModelId);
            if (UserGroups != null)
            {
                var ids = UserGroups.Select(n => n.UserID).ToArray();
                q.Where(ids.Length == 0 ? $"{q.C("UserGroupId")} IS NULL"
                    : $"({q.C("UserGroupId")} IS NULL OR {q.C("UserGroupId")} IN ({string.Join(", ", ids.Select(n => q.P(n)))}))");
            }
            if (ToStatus != null) q.Equal("ToStatusId", ToStatus.DutyRosterPeriodStatusId);
            q.OrderBy = q.C("DutyRosterReleaseWorkflowId");
        }
    }
}
