using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Export
{
    /// <summary>
    /// A person in a role of an activity as exports write it: a cast of the activity, or, for a production-team role
    /// the activity has no cast for, the role's first basic cast valid on the activity's day.
    /// </summary>
    public class CastOrProductionTeamExportModel
    {
        private CastOrProductionTeamExportModel(ts_DataActivity activity, ts_DataRole role, ts_DataPerson person, int castOrderIndex, ts_DataBase row)
        {
            Activity = activity;
            Role = role;
            Person = person;
            CastOrderIndex = castOrderIndex;
            LastModified = row.LastModified;
            UserModified = row.GetValue("UM") is { } userId ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(Convert.ToInt32(userId)) : null;
        }

        public ts_DataActivity Activity { get; }
        public ts_DataRole Role { get; }
        public ts_DataPerson Person { get; }
        public int CastOrderIndex { get; }
        public DateTime LastModified { get; }
        public ts_DataUser UserModified { get; }

        /// <summary>The roles of the productions; with owner groups given, only the roles of those groups.</summary>
        public static IList<ts_DataRole> GetRoles(TsDBA connection, IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataOwnerGroup> ownerGroups = null)
        {
            var groups = ownerGroups?.Select(g => g.OwnerGroupId).ToHashSet();
            return productions.Distinct()
                .SelectMany(p => new ts_DataRole_C(connection, new RoleFilter { Production = p }))
                .Where(r => groups == null || groups.Contains(r.OwnerGroupId))
                .ToList();
        }

        /// <summary>
        /// The casts of the activities (of the given roles only, when roles are given; canceled casts left out); for
        /// production-team roles without a cast, the first basic casts of the seasons (all seasons when none are given).
        /// </summary>
        public static IList<CastOrProductionTeamExportModel> GetCast(TsDBA connection, IList<ts_DataActivity> activities, IEnumerable<ts_DataRole> roles = null, IEnumerable<ts_DataSeason> seasons = null)
        {
            var result = new List<CastOrProductionTeamExportModel>();
            if (activities.Count == 0) return result;
            var roleList = roles?.ToList() ?? GetRoles(connection, activities.Select(a => a.Production).Where(p => p != null));
            var roleById = roleList.GroupBy(r => r.RoleId).ToDictionary(g => g.Key, g => g.First());
            var team = roleList.Where(r => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleType_C, ts_DataRoleType>(r.RoleTypeId)?.IsProductionTeam == true).ToList();
            var basicCasts = team.Count == 0 ? new List<ts_DataBasicCast>()
                : new ts_DataBasicCast_C(connection, new BasicCastFilter { Roles = team, Seasons = seasons?.ToList(), FromUnderstudyPosition = 1, UpToUnderstudyPosition = 1 }).ToList();

            foreach (var activity in activities)
            {
                var casts = new ts_DataCast_C(connection, new CastFilter(activity)).Where(c => roleById.ContainsKey(c.RoleId)).ToList();
                result.AddRange(casts.Select(c => new CastOrProductionTeamExportModel(activity, roleById[c.RoleId], c.Person, c.CastOrderIndex, c)));
                foreach (var role in team.Where(r => r.ProductionId == activity.ProductionId && casts.All(c => c.RoleId != r.RoleId)))
                    result.AddRange(basicCasts.Where(b => b.RoleId == role.RoleId && b.Period.ContainsDate(activity.Date))
                        .Select(b => new CastOrProductionTeamExportModel(activity, role, b.Person, b.GroupPosition, b)));
            }
            return result;
        }
    }
}
