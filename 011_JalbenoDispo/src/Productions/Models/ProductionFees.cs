/*
 * Builds fee figures for a season, one entry per given role, and sums them across roles. The
 * constructor calls LoadDataByDispo, which reads the basic cast and role-season options through
 * ts_evt.aktConnection and runs a configured CastFeeManager. It groups every result by role id and
 * joins them role by role into ProductionRoleContracts objects. The totals below are recomputed
 * from that list on each read, and RoleCs hands out the same list instance, so edits to it change
 * the totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;

using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Productions.Models
{
    public class ProductionFees
    {
        #region Members
        /// <summary>
        /// Filled once by the constructor and never replaced afterwards.
        /// </summary>
        private readonly List<ProductionRoleContracts> m_roleContracts;
        #endregion

        #region Constructor
        public ProductionFees([NotNull] IList<ts_DataRole> roles, [NotNull] ts_DataSeason season, string feesName, [NotNull] IList<ts_DataActivity> activities, IEnumerable<ts_DataOwnerGroup> groups, bool showNNGuest)
        {
            FeesName = feesName;
            m_roleContracts = LoadDataByDispo(roles, season, activities, groups, showNNGuest);
        }


        /// <summary>
        /// Output keeps the order of roles and holds exactly one entry per element, so a role
        /// listed twice yields two entries built from the same lookups.
        /// </summary>
        public static List<ProductionRoleContracts> LoadDataByDispo([NotNull] IList<ts_DataRole> roles, [NotNull] ts_DataSeason season, [NotNull] IList<ts_DataActivity> activities, IEnumerable<ts_DataOwnerGroup> groups, bool showNNGuest)
        {
            var roleContracts = new List<ProductionRoleContracts>(roles.Count);
            var basicCast = GetDefaultCast(roles, season);
            var roleOptionsDc = GetRoleSeason(roles, season);

            // Loads the complete cast and contract details with calculation items for the season
            // period, leaving out bonus and cover fees.
            var castManager = new CastFeeManager(season.Period, groups)
                              {
                                  LoadCompleteCast = true,
                                  RolesFilter = roles,
                                  MaturityCostTypeFilter = null,
                                  PreLoadContractDetails = true,
                                  WithBonusFees = false,
                                  AddCalculationItems = true,
                                  WithCoverFees = false
                              };

            // Fee items whose Role is null are dropped because they cannot be keyed; the rest are
            // grouped under their role id.
            var bonusDict = castManager.GetCastFees()
                                       .Where(n => n.Role != null)
                                       .GroupBy(c => c.Role.RoleId)
                                       .ToDictionary(n => n.Key, n => n.ToList());

            // Contract rows without a RoleId are skipped, since the dictionary key is the non-null
            // int value.
            var contractsByRoleIds = castManager.ContractRole
                                                .Where(n => n.RoleId != null)
                                                .GroupBy(n => n.RoleId.Value)
                                                .ToDictionary(n => n.Key, n => n.ToList());

            var productionFeeByRoleId = castManager.GetProductionFees()
                                                   .GroupBy(c => c.Role.RoleId)
                                                   .ToDictionary(n => n.Key, n => n.ToList());

            // A single helper instance is passed to every role's contracts.
            var helper = new CastFeeHelper(season.Period, null, showNNGuest);

            var castsByRoleId = castManager.CompleteCast
                                           .GroupBy(n => n.RoleId)
                                           .ToDictionary(n => n.Key, n => n.ToList());

            // Every role gets an entry even when no lookup holds data for it. For roles 1 and 2
            // with fees only for role 1, role 2 receives empty lists and the result still has two
            // entries.
            foreach (var role in roles)
            {
                List<ts_DataBasicCast> actors;
                if (!basicCast.TryGetValue(role.RoleId, out actors))
                {
                    actors = new List<ts_DataBasicCast>(0);
                }

                List<ts_DataContractEngagement> contracts;
                if (!contractsByRoleIds.TryGetValue(role.RoleId, out contracts))
                {
                    contracts = new List<ts_DataContractEngagement>(0);
                }

                ts_DataRole_Season roleOptions;
                // Unlike the other lookups, a missing entry is not replaced, so roleOptions
                // reaches the constructor as null.
                roleOptionsDc.TryGetValue(role.RoleId, out roleOptions);

                List<FeeCastItems> bonusItems;
                if (!bonusDict.TryGetValue(role.RoleId, out bonusItems))
                {
                    bonusItems = new List<FeeCastItems>(0);
                }

                List<FeeProductionItems> prodFeeItems;
                if (!productionFeeByRoleId.TryGetValue(role.RoleId, out prodFeeItems))
                {
                    prodFeeItems = new List<FeeProductionItems>(0);
                }

                List<ts_DataCast> casts;
                if (!castsByRoleId.TryGetValue(role.RoleId, out casts))
                {
                    casts = new List<ts_DataCast>(0);
                }

                // The fee items are converted to ICast into a new list.
                roleContracts.Add(new ProductionRoleContracts(role, season, bonusItems.Cast<ICast>().ToList(), casts, prodFeeItems, activities, actors, contracts, roleOptions, helper));
            }

            return roleContracts;
        }

        /// <summary>
        /// Loads primary, replacement and cover basic cast for the roles and season, grouped so
        /// each role id maps to all of its rows.
        /// </summary>
        private static Dictionary<int, List<ts_DataBasicCast>> GetDefaultCast(IList<ts_DataRole> roles, ts_DataSeason season)
        {
            var filter = new BasicCastFilter
            {
                Roles = roles,
                Season = season,
                BasicCasts = BasicCastSelection.ByRolePriReplCover
            };
            var basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, filter, (ts_DataUser)null)
                             .GroupBy(n => n.RoleId)
                             .ToDictionary(n => n.Key, n => n.ToList());

            return basicCasts;
        }

        /// <summary>
        /// When a role has several season rows, only the first returned is kept.
        /// </summary>
        private static Dictionary<int, ts_DataRole_Season> GetRoleSeason(IList<ts_DataRole> roles, ts_DataSeason season)
        {
            var roleOptionsDc = new ts_DataRole_Season_C(ts_evt.aktConnection, roles, season)
                                .GroupBy(n => n.RoleId)
                                .ToDictionary(n => n.Key, n => n.First());

            return roleOptionsDc;
        }

        #endregion

        #region Owerride
        /// <summary>
        /// Each total is the sum of the matching per-role value and is 0 when there are no roles.
        /// </summary>
        public Double PerformanceTotalFee => m_roleContracts.Sum(rc => rc.PerformanceTotalFee);
        public Double RehearsalTotalFee => m_roleContracts.Sum(rc => rc.RehearsalTotalFee);
        public Double CoverPerformanceTotalFee => m_roleContracts.Sum(rc => rc.CoverPerformanceTotalFee);
        public Double Dues => m_roleContracts.Sum(rc => rc.Dues);
        public Double Agency => m_roleContracts.Sum(rc => rc.Agency);
        public Double Total => m_roleContracts.Sum(rc => rc.Total);
        public Double Plan => m_roleContracts.Sum(rc => rc.Plan);
        public Double Diff => m_roleContracts.Sum(rc => rc.Diff);
        public String FeesName { get; private set; }
        #endregion


        #region Public properties
        public List<ProductionRoleContracts> RoleCs => m_roleContracts;
        #endregion
    }
}
