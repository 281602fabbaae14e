using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The sale and publishing details of an activity, one row per activity (table ActivityDetails, keyed by ActivityId).</summary>
    [ts_Table("ActivityId", "ActivityDetails", "ActivityDetail")]
    public class ts_DataActivityDetails : ts_DataBase
    {
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int? SaleStateId { get => Get<int?>("SaleStateId"); set => Set("SaleStateId", value); }
        public int? PriceCategoryId { get => Get<int?>("PriceCategoryId"); set => Set("PriceCategoryId", value); }
        public int? CostUnitId { get => Get<int?>("CostUnitId"); set => Set("CostUnitId", value); }
        public int? TourId { get => Get<int?>("TourId"); set => Set("TourId", value); }
        /// <summary>The activity's id in an external (ticketing) schedule.</summary>
        public string ExterneSpielplanID { get => Get<string>("ExternalAcitivityId"); set => Set("ExternalAcitivityId", value); }
        /// <summary>A note on a change of the activity shown to the public.</summary>
        public string PublicChangeNote { get => Get<string>("PublicChangeNote"); set => Set("PublicChangeNote", value); }

        /// <summary>From when the activity is published on the web (PublishInWebFrom) and sold in advance (SaleStartDate).</summary>
        public System.DateTime? StartWeb { get => Get<System.DateTime?>("PublishInWebFrom"); set => Set("PublishInWebFrom", value.HasValue ? System.DateOnly.FromDateTime(value.Value) : null); }
        public System.DateTime? StartVK { get => Get<System.DateTime?>("SaleStartDate"); set => Set("SaleStartDate", value.HasValue ? System.DateOnly.FromDateTime(value.Value) : null); }

        public ts_DataSaleState SaleState
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSaleState_C, ts_DataSaleState>(SaleStateId);
            set => SaleStateId = value?.SaleStateId;
        }

        /// <summary>A price written out freely for the activity (ActivityDetails.PriceNote); it replaces the season prices.</summary>
        public string SpecialFreePrice { get => Get<string>("PriceNote"); set => Set("PriceNote", value); }
        public string BudgetNote { get => Get<string>("BudgetNote"); set => Set("BudgetNote", value); }
        public int? BudgetItemId { get => Get<int?>("BudgetItemId"); set => Set("BudgetItemId", value); }
        public Budget.ts_DataBudgetItem BudgetItem => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Budget.ts_DataBudgetItem_C, Budget.ts_DataBudgetItem>(BudgetItemId);
        /// <summary>The tour the activity is part of.</summary>
        public Tours.ts_DataTour Tour => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Tours.ts_DataTour_C, Tours.ts_DataTour>(TourId);
        public short? NumberOfSeats { get => Get<short?>("NumberOfSeats"); set => Set("NumberOfSeats", value); }
        public int? SpecialSeatingPlanId { get => Get<int?>("SpecialSeatingPlanId"); set => Set("SpecialSeatingPlanId", value); }
    }
}
