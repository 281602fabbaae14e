using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export
{
    /// <summary>The basic casts of a role in a season, grouped by group position.</summary>
    public class BasicCastsByRole
    {
        public ts_DataRole Role { get; private set; }
        public ts_DataSeason Season { get; private set; }
        public IList<BasicCastsByRoleGroupPosition> BasicCastsByRoleGroupPosition { get; private set; }

        /// <summary>
        /// Per role and season: the basic casts valid in the season (their period overlaps it), one entry per group
        /// position with up to <paramref name="positions"/> understudy ranks.
        /// </summary>
        public static IEnumerable<BasicCastsByRole> GetRoleCasts(IEnumerable<ts_DataBasicCast> basicCasts, IEnumerable<ts_DataSeason> seasons, int positions = 4)
        {
            var casts = basicCasts.ToList();
            var roles = casts.GroupBy(c => c.RoleId).Select(g => g.First().Role).Where(r => r != null).ToList();
            foreach (var season in seasons)
                foreach (var role in roles)
                {
                    var groups = casts.Where(c => c.RoleId == role.RoleId && c.Period.OverlapsWith(season.Period))
                        .GroupBy(c => c.GroupPosition).OrderBy(g => g.Key)
                        .Select(g => new BasicCastsByRoleGroupPosition(role, season, g.OrderBy(c => c.StartDate), positions) { GroupPosition = g.Key })
                        .ToList();
                    if (groups.Count > 0)
                        yield return new BasicCastsByRole { Role = role, Season = season, BasicCastsByRoleGroupPosition = groups };
                }
        }
    }
}
