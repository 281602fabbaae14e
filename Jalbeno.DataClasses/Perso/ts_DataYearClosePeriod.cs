using System.Linq;
namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A period (months) of a department whose time accounts are closed for the year (table YearClosePeriods).</summary>
    [ts_Table("YearClosePeriodId", "YearClosePeriods", "YearClosePeriod")]
    public class ts_DataYearClosePeriod : ts_DataBase
    {
        public int YearClosePeriodId => Get<int>("YearClosePeriodId");
        public int DepartmentId { get => Get<int>("DepartmentId"); set => Set("DepartmentId", value); }
        /// <summary>The first month as yyyyMM.</summary>
        public int StartYearMonth { get => Get<int>("StartYearMonth"); set => Set("StartYearMonth", value); }
        /// <summary>The last month as yyyyMM.</summary>
        public int EndYearMonth { get => Get<int>("EndYearMonth"); set => Set("EndYearMonth", value); }
        public int YearCloseTypeId { get => Get<int>("YearCloseTypeId"); set => Set("YearCloseTypeId", value); }
        public CloseStateTypes CloseState { get => (CloseStateTypes)Get<byte>("CloseState"); set => Set("CloseState", (byte)value); }

        /// <summary>The state of a year-close period (column CloseState); the values are chosen here.</summary>
        public enum CloseStateTypes : byte
        {
            Open = 0,
            Closing = 1,
            Completed = 2,
        }

        /// <summary>The department's period of the same year-close type that starts the month after this one ends; null when none is.</summary>
        public ts_DataYearClosePeriod NextPeriod => Department?.Periods.FirstOrDefault(n => n.YearCloseTypeId == YearCloseTypeId && n.VonYearMonth == BisYearMonth.AddMonths(1));
        public ts_DataYearCloseType YearCloseType => Jalbeno.DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataYearCloseType_C, ts_DataYearCloseType>(YearCloseTypeId);
        public ts_DataDepartment Department => Jalbeno.DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDepartment_C, ts_DataDepartment>(DepartmentId);
        /// <summary>The first and last month of the period.</summary>
        public Jalbeno.Framework.Tools.YearMonth VonYearMonth => new Jalbeno.Framework.Tools.YearMonth(StartYearMonth / 100, StartYearMonth % 100);
        public Jalbeno.Framework.Tools.YearMonth BisYearMonth => new Jalbeno.Framework.Tools.YearMonth(EndYearMonth / 100, EndYearMonth % 100);
        public Jalbeno.Framework.Tools.PeriodMonth PeriodMonth => new Jalbeno.Framework.Tools.PeriodMonth(VonYearMonth, BisYearMonth);
        /// <summary>The time account budgets of the period.</summary>
        public System.Collections.Generic.IList<ts_DataTimeAccountBudget> TimeAccountBudgets => IsNew ? new System.Collections.Generic.List<ts_DataTimeAccountBudget>()
            : System.Linq.Enumerable.ToList(new ts_DataTimeAccountBudget_C(Connection ?? Jalbeno.DataClasses.Global.ts_evt.aktConnection, this));
    }
}
