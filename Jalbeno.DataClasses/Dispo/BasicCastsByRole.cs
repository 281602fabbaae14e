using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The basic casts of a role, in rows by season and group position.</summary>
    public class BasicCastsByRole
    {
        public BasicCastsByRole(ts_DataRole role) { Role = role; }

        public ts_DataRole Role { get; }
        public List<BasicCastsByRoleGroupPosition> BasicCastsByRoleGroupPosition { get; } = new List<BasicCastsByRoleGroupPosition>();

        /// <summary>Per role (every role of the list, also one without casts), its basic casts in rows by season.</summary>
        public static IEnumerable<BasicCastsByRole> GetRoleCasts(IEnumerable<ts_DataRole> roles, IEnumerable<ts_DataBasicCast> basicCasts, IList<ts_DataSeason> seasons, int understudyPositions = 4)
        {
            var byRole = basicCasts.Where(n => n.UnderstudyPosition <= understudyPositions).ToLookup(n => n.RoleId);
            foreach (var role in roles)
                yield return CreateBasicCastsByRole(role, byRole[role.RoleId], seasons, understudyPositions);
        }

        /// <summary>Per role that has basic casts within the ranks, its basic casts in rows by season.</summary>
        public static IEnumerable<BasicCastsByRole> GetRoleCasts(IEnumerable<ts_DataBasicCast> basicCasts, IList<ts_DataSeason> seasons, int understudyPositions = 4)
        {
            foreach (var roleCasts in basicCasts.Where(n => n.UnderstudyPosition <= understudyPositions).GroupBy(n => n.RoleId))
                yield return CreateBasicCastsByRole(roleCasts.First().Role, roleCasts, seasons, understudyPositions);
        }

        /// <summary>Per role of the list, its basic casts in rows regardless of season.</summary>
        public static IEnumerable<BasicCastsByRole> GetRoleCastIgnoreSeason(IEnumerable<ts_DataRole> roles, IEnumerable<ts_DataBasicCast> basicCasts, int understudyPositions = 4)
        {
            var byRole = basicCasts.Where(n => n.UnderstudyPosition <= understudyPositions).ToLookup(n => n.RoleId);
            foreach (var role in roles)
                yield return CreateBasicCastsByRoleIgnoreSeason(role, byRole[role.RoleId], understudyPositions);
        }

        /// <summary>
        /// A cast without a period (or with the base period) is in no season's row but in the row of season null;
        /// a dated cast is in the row of each of the production's seasons of the list it overlaps, else in none.
        /// </summary>
        public static BasicCastsByRole CreateBasicCastsByRole(ts_DataRole role, IEnumerable<ts_DataBasicCast> roleCasts, IList<ts_DataSeason> seasons, int understudyPositions)
        {
            var result = new BasicCastsByRole(role);
            var inSeasons = new List<(ts_DataSeason Season, ts_DataBasicCast Cast)>();
            foreach (var cast in roleCasts)
            {
                if (cast.Period.IsEmpty || cast.Period == ts_DateTime.BaseDatePeriod)
                    inSeasons.Add((null, cast));
                else
                    inSeasons.AddRange(role.Production.Seasons.Where(s => seasons.Contains(s) && s.Period.OverlapsWith(cast.Period)).Select(s => (s, cast)));
            }
            foreach (var group in inSeasons.GroupBy(n => n.Season))
                AddRows(result, group.Select(n => n.Cast), group.Key, understudyPositions);
            return result;
        }

        /// <summary>The role's basic casts in rows regardless of season; understudyPositions 0: as many ranks as the casts use.</summary>
        public static BasicCastsByRole CreateBasicCastsByRoleIgnoreSeason(ts_DataRole role, IEnumerable<ts_DataBasicCast> roleCasts, int understudyPositions = 4)
        {
            var result = new BasicCastsByRole(role);
            AddRows(result, roleCasts, null, understudyPositions);
            return result;
        }

        /// <summary>
        /// Per group position (ascending), each cast takes the first row whose slot for its rank is free, a new row
        /// when none is: ranks 1, 1, 2 give rows [A, C] and [B, empty].
        /// </summary>
        private static void AddRows(BasicCastsByRole result, IEnumerable<ts_DataBasicCast> casts, ts_DataSeason season, int understudyPositions)
        {
            var list = casts.ToList();
            if (understudyPositions <= 0)
                understudyPositions = list.Count == 0 ? 0 : list.Max(n => (int)n.UnderstudyPosition);
            foreach (var group in list.Where(n => n.UnderstudyPosition >= 1 && n.UnderstudyPosition <= understudyPositions)
                         .GroupBy(n => n.GroupPosition).OrderBy(n => n.Key))
            {
                var rows = new List<BasicCastsByRoleGroupPosition>();
                foreach (var cast in group.OrderBy(n => n.UnderstudyPosition).ThenBy(n => n.StartDate).ThenBy(n => n.BasicCastId))
                {
                    var row = rows.FirstOrDefault(r => r.GetCastByUnderstudyRank(cast.UnderstudyPosition) == null);
                    if (row == null)
                        rows.Add(row = new BasicCastsByRoleGroupPosition(result.Role, season, group.Key, understudyPositions));
                    row.SetCastByUnderstudyRank(cast.UnderstudyPosition, cast);
                }
                result.BasicCastsByRoleGroupPosition.AddRange(rows);
            }
        }
    }
}
