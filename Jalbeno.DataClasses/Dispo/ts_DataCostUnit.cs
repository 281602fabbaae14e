using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A cost unit of a production that costs are booked on (table CostUnits).</summary>
    [ts_Table("CostUnitId", "CostUnits", "CostUnit")]
    public class ts_DataCostUnit : ts_DataBase
    {
        public int CostUnitId => Get<int>("CostUnitId");
        public string Number { get => Get<string>("Number"); set => Set("Number", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public DateTime? BookableFrom { get => Get<DateTime?>("BookableFrom"); set => Set("BookableFrom", value); }
        public DateTime? BookableTo { get => Get<DateTime?>("BookableTo"); set => Set("BookableTo", value); }
        /// <summary>When costs may be booked on the unit; an empty end leaves it open.</summary>
        public Zeitraum BookablePeriod => GetPeriod("BookableFrom", "BookableTo");
        /// <summary>The productions the unit belongs to.</summary>
        public IList<ts_DataProduction> Productions => ProductionId == 0 ? new List<ts_DataProduction>()
            : new[] { ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId) }.Where(p => p != null).ToList();

        public override string ToString() => Number;
    }
}
