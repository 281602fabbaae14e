using System;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Tours
{
    /// <summary>A cost entry on a cost unit and date (table ToursCosts); a tour's costs are those on its cost unit within its dates.</summary>
    [ts_Table("Id", "ToursCosts", "ToursCost")]
    public class ts_DataTourCost : ts_DataBase
    {
        public int TourCostId => Get<int>("Id");
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int CostUnitId { get => Get<int>("CostUnitId"); set => Set("CostUnitId", value); }
        public ts_DataCostUnit CostUnit => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(CostUnitId);
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", value.Date); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>The projected (estimated) costs.</summary>
        public double EstimatedCostValue { get => Get<double?>("ProjectedCosts") ?? 0; set => Set("ProjectedCosts", (decimal)value); }
        public double? ActualCosts { get => Get<double?>("ActualCosts"); set => Set("ActualCosts", (decimal?)value); }
        /// <summary>The kind of cost or income (legacy column CostTypeId).</summary>
        public int? CostTypeId { get => Get<int?>("CostTypeId"); set => Set("CostTypeId", value); }
        public ts_DataProductionCostType CostType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProductionCostType_C, ts_DataProductionCostType>(CostTypeId);
        public override string ToString() => Description;
    }
}
