using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Production;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>Selects plan permissions: published ones only, or those of the given users (plus the published ones).</summary>
    public class PlanPermissionSettingsFilter : ts_DataFilter
    {
        public bool OnlyPublicUsers { get; set; }
        public IEnumerable<ts_DataUser> Users { get; set; }
        /// <summary>Only the permissions of this layout, when set.</summary>
        public ts_DataPlanLayout Plan { get; set; }
        public bool FilterByUserOrAllPublic { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            var isPublic = $"{q.C("PublishInWeb")} = {q.P(SharingStatus.Public)}";
            if (Plan != null) q.Equal("PlanLayoutId", Plan.PlanLayoutId);
            if (OnlyPublicUsers) q.Where(isPublic);
            else if (Users != null)
            {
                var users = Users.Select(u => u.UserID).ToList();
                var byUser = users.Count == 0 ? "FALSE" : $"{q.C("UserId")} IN ({string.Join(", ", users.Select(u => q.P(u)))})";
                q.Where(FilterByUserOrAllPublic ? $"{byUser} OR {isPublic}" : byUser);
            }
        }
    }
}
