/*
 * Arranges basic cast entries into a grid for each role: each role gets rows grouped by season and
 * group position, and each row holds at most one cast per understudy rank. The Get methods first
 * drop casts ranked above the limit, then either split casts by season or ignore seasons.
 * CreateRoleCastPositions then fills the rows greedily. BasicCastsByRoleGroupPosition is the row
 * type, and it also finds the role's position info for its group position on first use. The Get
 * methods yield results lazily, so their input lists are read only when the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.ApiServer.Productions
{
    public class BasicCastsByRole(Role role)
    {
        public static IEnumerable<BasicCastsByRole> GetRoleCasts(List<Role> roles, List<BasicCast> basicCastList, List<Season> seasons, int understudyPositions = 4)
        {
            // Casts ranked above understudyPositions are dropped. A role with no remaining casts
            // still yields an object with an empty row list, because a lookup returns an empty
            // sequence for a missing key.
            var dic = basicCastList.Where(n => n.UnderstudyPosition <= understudyPositions).ToLookup(n => n.RoleId);
            foreach (var role in roles)
            {
                yield return CreateBasicCastsByRole(role, dic[role.RoleId], seasons, understudyPositions);
            }
        }

        public static IEnumerable<BasicCastsByRole> GetRoleCastIgnoreSeason(List<Role> roles, List<BasicCast> basicCastList, int understudyPositions = 4)
        {
            var dic = basicCastList.Where(n => n.UnderstudyPosition <= understudyPositions).ToLookup(n => n.RoleId);
            foreach (var role in roles)
            {
                yield return CreateBasicCastsByRoleIgnoreSeason(role, dic[role.RoleId], understudyPositions);
            }
        }

        public static IEnumerable<BasicCastsByRole> GetRoleCasts(List<BasicCast> basicCastList, List<Season> seasons, int understudyPositions = 4)
        {
            // Unlike the overload that takes roles, this yields only roles that keep at least one
            // cast, grouped by the Role instance itself.
            foreach (var roleCasts in basicCastList.Where(n => n.UnderstudyPosition <= understudyPositions).GroupBy(n => n.Role))
            {
                yield return CreateBasicCastsByRole(roleCasts.Key, roleCasts, seasons, understudyPositions);
            }
        }


        public static BasicCastsByRole CreateBasicCastsByRole(Role role, IEnumerable<BasicCast> roleCast, List<Season> seasons, int understudyPositions)
        {
            BasicCastsByRole basicCastsByRole = new(role);
            // A cast whose period overlaps several seasons is paired with each of them, so it can
            // appear in more than one season's rows. Casts not tied to a season are grouped under
            // a null key.
            foreach (var group in BasicCastInSeasons(roleCast, seasons).GroupBy(n => n.Item1))
            {
                CreateRoleCastPositions(role, understudyPositions, group.Select(n => n.Item2), group.Key, basicCastsByRole);
            }
            return basicCastsByRole;
        }

        private static IEnumerable<Tuple<Season, BasicCast>> BasicCastInSeasons(IEnumerable<BasicCast> roleCasts, List<Season> seasons)
        {
            List<Tuple<Season, BasicCast>> list = [];
            foreach (var roleCast in roleCasts)
            {
                // An empty period, or one equal to the base period, means the cast is not tied to
                // a season, so it is paired once with a null season.
                if (roleCast.Period.IsEmpty || (roleCast.Period.Start == DateOnlyPeriod.BaseDatePeriod.Start && roleCast.Period.End == DateOnlyPeriod.BaseDatePeriod.End))
                {
                    list.Add(Tuple.Create<Season, BasicCast>(null, roleCast));
                    continue;
                }
                // Only seasons that are linked to the role's production and also appear in the
                // caller's list are considered. A cast whose period overlaps none of them is left
                // out entirely.
                var seasonInProduction = roleCast.Role.Production.ProductionInSeasons.Select(v => v.Season).Intersect(seasons).ToList();
                if (seasonInProduction.Count > 0)
                {
                    list.AddRange(seasonInProduction.Where(nn => nn.Period.OverlapsWith(roleCast.Period)).Select(n => Tuple.Create(n, roleCast)));
                }
            }
            return list;
        }

        public static BasicCastsByRole CreateBasicCastsByRoleIgnoreSeason(Role role, IEnumerable<BasicCast> roleCast, int understudyPositions)
        {
            BasicCastsByRole basicCastsByRole = new(role);
            CreateRoleCastPositions(role, understudyPositions, roleCast, null, basicCastsByRole);
            return basicCastsByRole;
        }

        private static void CreateRoleCastPositions(Role role, int understudyPositions, IEnumerable<BasicCast> bySeason, Season season, BasicCastsByRole basicCastsByRole)
        {
            // Groups are handled in ascending group position, so rows are appended to the role in
            // that order.
            foreach (var castsByGroupPosition in bySeason.GroupBy(n => n.GroupPosition).OrderBy(n => n.Key))
            {
                List<BasicCastsByRoleGroupPosition> positions = [new BasicCastsByRoleGroupPosition(role, season, castsByGroupPosition.Key, understudyPositions)];
                // Sorting by rank, then start date, then id decides which cast takes the first
                // free row. Example: A and B at rank 1 and C at rank 2 in one group. A fills row 1
                // at rank 1. B finds that slot taken and opens row 2. C fills row 1 at rank 2.
                foreach (var basicCast in castsByGroupPosition.OrderBy(n => n.UnderstudyPosition).ThenBy(n => n.StartDate).ThenBy(n => n.BasicCastId))
                {
                    bool placed = false;
                    foreach (BasicCastsByRoleGroupPosition position in positions)
                    {
                        // Ranks are 1-based, so rank r reads CastByPosition[r - 1]. A rank below 1
                        // or past the array's length throws.
                        if (position.GetCastByUnderstudyRank(basicCast.UnderstudyPosition) is null)
                        {
                            position.SetCastByUnderstudyRank(basicCast.UnderstudyPosition, basicCast);
                            placed = true;
                            break;
                        }
                    }
                    if (!placed)
                    {
                        BasicCastsByRoleGroupPosition newPosition = new BasicCastsByRoleGroupPosition(role, season, castsByGroupPosition.Key, understudyPositions);
                        newPosition.SetCastByUnderstudyRank(basicCast.UnderstudyPosition, basicCast);
                        positions.Add(newPosition);
                    }
                }
                // The rows are added only after every cast in the group has been placed, because
                // later casts can still fill gaps in earlier rows.
                basicCastsByRole.BasicCastsByRoleGroupPosition.AddRange(positions);
            }
        }

        public Role Role { get; } = role;
        public List<BasicCastsByRoleGroupPosition> BasicCastsByRoleGroupPosition { get; } = [];
    }

    public partial class BasicCastsByRoleGroupPosition
    {
        private int m_groupPosition = default;
        private bool m_groupPositionIsInit = false;
        private RolePositionInfo m_positionInfo;

        public RolePositionInfo PositionInfo
        {
            get
            {
                if (!m_groupPositionIsInit)
                {
                    // The search runs only once, and a null result is cached as well. Changing
                    // GroupPosition afterwards does not repeat the search.
                    m_positionInfo = Role.RolePositionInfoRoles.FirstOrDefault(v => v.GroupPosition == m_groupPosition);
                    m_groupPositionIsInit = true;
                }
                return m_positionInfo;
            }
            private set
            {
                m_positionInfo = value;
                m_groupPositionIsInit = true;
            }
        }

        public void CreatePositionInfo()
        {
            PositionInfo = new()
            {
                Role = Role,
                GroupPosition = (short)m_groupPosition
            };
            // Adding the new entry to the role's collection lets later rows with the same group
            // position find it through PositionInfo.
            Role.RolePositionInfoRoles.Add(PositionInfo);
        }

        [Display(ResourceType = typeof(DataClasses.Properties.Resources), Name = nameof(DataClasses.Properties.Resources.BasicCastsByRoleGroupPosition_Role))]
        public Role Role { get; }

        [CanBeNull, Display(ResourceType = typeof(DataClasses.Properties.Resources), Name = nameof(DataClasses.Properties.Resources.BasicCastsByRoleGroupPosition_Season))]
        public Season Season { get; }

        [Display(ResourceType = typeof(DataClasses.Properties.Resources), Name = nameof(DataClasses.Properties.Resources.BasicCastsByRoleGroupPosition_GroupPosition))]
        public int GroupPosition
        {
            get => m_groupPosition;
            set
            {
                m_groupPosition = value;
                // Keeps each placed cast's GroupPosition in step with the row's value, narrowed to
                // short.
                foreach (var it in CastByPosition.Where(n => n is not null))
                {
                    it.GroupPosition = (short)value;
                }
            }
        }

        [CanBeNull]
        public BasicCast GetCastByUnderstudyRank(int understudyRank)
        {
            return CastByPosition[understudyRank - 1];
        }

        public void SetCastByUnderstudyRank(int understudyRank, BasicCast bc)
        {
            CastByPosition[understudyRank - 1] = bc;
        }

        public BasicCast[] CastByPosition { get; }

        /// <summary>
        /// Returns the filled slots in rank order and skips empty ranks.
        /// </summary>
        public IEnumerable<BasicCast> CastList => CastByPosition.Where(n => n is not null);
    }
}
