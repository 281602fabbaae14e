/*
 * Maps one SeasonOwnerGroupSettings row as read-only cost figures. The money columns are read as
 * decimal and converted to double, while the two percent columns are read as double directly.
 * OwnerGroup looks up OwnerGroupId in the shared data cache.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The cost figures of one owner group in one season (table SeasonOwnerGroupSettings).</summary>
    [ts_Table("SeasonOwnerGroupSettingId", "SeasonOwnerGroupSettings", "SeasonOwnerGroupSetting")]
    public class ts_DataSeasonOwnerGroupSetting : ts_DataBase
    {
        public int SeasonOwnerGroupSettingId => Get<int>("SeasonOwnerGroupSettingId");
        public int SeasonId { get => Get<int>("SeasonId"); set => Set("SeasonId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public double RehearsalFlatFee => (double)Get<decimal>("RehearsalFlatFee");
        /// <summary>The flat travel costs (column TravelCosts).</summary>
        public double TravelCostsFlat => (double)Get<decimal>("TravelCosts");
        public double TravelCostsPerformance => (double)Get<decimal>("TravelCostsPerformance");
        public double OvernightCostsFlat => (double)Get<decimal>("OvernightCostsFlat");
        public double OvernightCostsPerformance => (double)Get<decimal>("OvernightCostsPerformance");
        public double AgencyPercent => Get<double>("AgencyPercent");
        public double SocialCostsPercent => Get<double>("SocialCostsPercent");
        /// <summary>
        /// ts_DataSeason leaves out of its settings dictionary every setting for which this gives
        /// null.
        /// </summary>
        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);
    }
}
