/*
 * Wraps one RoleSeasons row. Each property reads or writes its column through the base Get and
 * Set, and the money columns pass through the private Money pair. Role and Season look up the
 * stored ids in the shared data cache. IsRoleLocked loads the role's rows for every season through
 * ts_DataRole_Season_C and is true as soon as any of them is locked.
 */
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// What a role holds for one season (table RoleSeasons): fees and flat rates, secret and not-needed flags,
    /// ensemble count, notes; a locked row's fees are no longer changed or copied.
    /// </summary>
    [ts_Table("RoleSeasonId", "RoleSeasons", "RoleSeason")]
    public class ts_DataRole_Season : ts_DataBase
    {
        /// <summary>
        /// The primary key has no setter; only the stored row supplies it.
        /// </summary>
        public int RoleSeasonId => Get<int>("RoleSeasonId");
        public int RoleId { get => Get<int>("RoleId"); set => Set("RoleId", value); }
        public int SeasonId { get => Get<int>("SeasonId"); set => Set("SeasonId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public string FeeNote { get => Get<string>("FeeNote"); set => Set("FeeNote", value); }
        public bool IsSecret { get => Get<bool>("IsSecret"); set => Set("IsSecret", value); }
        public bool RoleNotNeeded { get => Get<bool>("RoleNotNeeded"); set => Set("RoleNotNeeded", value); }
        public bool IsLocked { get => Get<bool>("IsLocked"); set => Set("IsLocked", value); }
        /// <summary>
        /// A null column reads as 0, so callers cannot tell a stored null from a stored 0.
        /// </summary>
        public int EnsembleCount { get => Get<int?>("EnsembleCount") ?? 0; set => Set("EnsembleCount", value); }
        /// <summary>
        /// The columns hold decimal values, and these properties expose them as double?; a null
        /// column stays null instead of turning into 0.
        /// </summary>
        public double? Fee { get => Money("Fee"); set => Money("Fee", value); }
        public double? TravelFeeFlat { get => Money("TravelFeeFlat"); set => Money("TravelFeeFlat", value); }
        public double? TravelFeePerformance { get => Money("TravelFeePerformance"); set => Money("TravelFeePerformance", value); }
        public double? OvernightFeeFlat { get => Money("OvernightFeeFlat"); set => Money("OvernightFeeFlat", value); }
        public double? OvernightFeePerformance { get => Money("OvernightFeePerformance"); set => Money("OvernightFeePerformance", value); }
        public double? RehearsalFeeFlat { get => Money("RehearsalFeeFlat"); set => Money("RehearsalFeeFlat", value); }
        public bool AddDues { get => Get<bool>("AddDues"); set => Set("AddDues", value); }
        public bool AddAgencyPercent { get => Get<bool>("AddAgencyPercent"); set => Set("AddAgencyPercent", value); }

        public ts_DataRole Role
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRole_C, ts_DataRole>(RoleId);
            // Only RoleId is copied; assigning null throws when value.RoleId is read.
            set => RoleId = value.RoleId;
        }

        public ts_DataSeason Season
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSeason_C, ts_DataSeason>(SeasonId);
            set => SeasonId = value.SeasonId;
        }

        /// <summary>True when a season row of the role is locked (false for a role without season rows).</summary>
        public static bool IsRoleLocked(ts_DataRole role)
            => role != null && !role.IsNew && new ts_DataRole_Season_C(role.Connection ?? ts_evt.aktConnection, new[] { role }, null).Any(n => n.IsLocked);

        /// <summary>
        /// The cast from decimal? to double? keeps null; for example, a stored 1250.50 reads as
        /// 1250.5, and writing 1250.5 stores the decimal 1250.5.
        /// </summary>
        private double? Money(string column) => (double?)Get<decimal?>(column);
        private void Money(string column, double? value) => Set(column, (decimal?)value);
    }
}
