using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A production played in a season (table ProductionInSeasons).</summary>
    [ts_Table("ProductionInSeasonId", "ProductionInSeasons", "ProductionInSeason")]
    public class ts_DataProductionInSeason : ts_DataBase
    {
        public int ProductionInSeasonId => Get<int>("ProductionInSeasonId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        /// <summary>The production is only rehearsed in the season; empty (false) where the schema lacks the column.</summary>
        public bool OnlyRehersals => Get<bool>("OnlyRehersals");
        /// <summary>The number of performances expected in the season; 0 (count the activities) where the schema lacks the column.</summary>
        public int ExpectedPerformanceCount => Get<int?>("ExpectedPerformanceCount") ?? 0;
        public int SeasonId { get => Get<int>("SeasonId"); set => Set("SeasonId", value); }
        /// <summary>The price category the production is sold in.</summary>
        public int? PriceId { get => Get<int?>("PriceCategoryId"); set => Set("PriceCategoryId", value); }
        public int? SeatingPlanId { get => Get<int?>("SeatingPlanId"); set => Set("SeatingPlanId", value); }
        public ts_DataSeason Season => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSeason_C, ts_DataSeason>(SeasonId);
        public ts_DataProduction Production => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
        public ts_DataPriceCategory Price { get => PriceId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPriceCategory_C, ts_DataPriceCategory>(PriceId.Value); set => PriceId = value?.PriceCategoryId; }
    }
}
