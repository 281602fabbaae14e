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
        /// <summary>Whether costs may be booked on the cost unit on the day (open ends allow every day).</summary>
        public bool IsBookableOn(DateTime date) => (BookableFrom == null || BookableFrom.Value.Date <= date.Date) && (BookableTo == null || date.Date <= BookableTo.Value.Date);
        public CostUnitType CostUnitType { get => Get<CostUnitType>("CostUnitType"); set => Set("CostUnitType", (int)value); }
        private IList<ts_DataCostUnitProduction> m_productions;

        /// <summary>The links to the productions the unit belongs to: the rows of CostUnitProductions where that table
        /// links cost units, otherwise the unit's own production (CostUnits.ProductionId) as its one link.</summary>
        public IList<ts_DataCostUnitProduction> Productions => m_productions ??= LoadProductions();

        private IList<ts_DataCostUnitProduction> LoadProductions()
        {
            var con = Connection ?? ts_evt.aktConnection;
            var table = IsNew ? null : con.FindTable("CostUnitProductions", "CostUnitProduction");
            if (table != null && con.FindColumn(table, "CostUnitId") != null)
                return new ts_DataCostUnitProduction_C(con, this).ToList();
            return ProductionId == 0 ? new List<ts_DataCostUnitProduction>()
                : new List<ts_DataCostUnitProduction> { new ts_DataCostUnitProduction { Connection = con, CostUnitId = CostUnitId, ProductionId = ProductionId } };
        }

        public override string ToString() => Number;

        public int? FixedBudgetItemId { get => Get<int?>("FixedBudgetItemId"); set => Set("FixedBudgetItemId", value); }
        /// <summary>The budget item all costs on the unit go to, when fixed.</summary>
        public Jalbeno.DataClasses.Budget.ts_DataBudgetItem FixedBudgetItem => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Budget.ts_DataBudgetItem_C, Jalbeno.DataClasses.Budget.ts_DataBudgetItem>(FixedBudgetItemId);
    }
}
