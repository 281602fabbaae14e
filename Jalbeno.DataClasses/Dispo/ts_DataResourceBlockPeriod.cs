using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A resource blocked by a tour for the tour's period (table ResourceBlockPeriods); one unit of it.</summary>
    [ts_Table("ResourceBlockPeriodId", "ResourceBlockPeriods", "ResourceBlockPeriod")]
    public class ts_DataResourceBlockPeriod : ts_DataBase
    {
        public int ResourceBlockPeriodId => Get<int>("ResourceBlockPeriodId");
        public int ResourceId { get => Get<int>("ResourceId"); set => Set("ResourceId", value); }
        public int TourId { get => Get<int>("TourId"); set => Set("TourId", value); }
        public Tours.ts_DataTour Tour => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Tours.ts_DataTour_C, Tours.ts_DataTour>(TourId);
        public Zeitraum DateTimePeriod => Tour?.Period ?? new Zeitraum(System.DateTime.MinValue, System.DateTime.MinValue);
        /// <summary>The units blocked (the table keeps no count: one).</summary>
        public int Count => 1;

        public override string ToString() => $"{Tour} {DateTimePeriod}";
    }
}
