using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A set of productions sold together (table ProductionSets).</summary>
    [ts_Table("ProductionSetId", "ProductionSets", "ProductionSet")]
    public class ts_DataProductionSet : ts_DataBase
    {
        public int ProductionSetId => Get<int>("ProductionSetId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public DateTime? StartDate { get => Get<DateTime?>("StartDate"); set => Set("StartDate", value); }
        public DateTime? EndDate { get => Get<DateTime?>("EndDate"); set => Set("EndDate", value); }
        /// <summary>From start to end date; an empty date leaves it open.</summary>
        public Zeitraum Period => GetPeriod("StartDate", "EndDate");

        public override string ToString() => Name;
    }
}
